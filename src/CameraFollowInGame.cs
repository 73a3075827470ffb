/*
 * Frames a level for a 2D camera and then tracks a flying target within it. refocus is the entry
 * point: it sets the target, fits zoom to the registered objects, builds level and camera bounds
 * from the current level items, switches dragging on or off, and snaps the camera to the level
 * centre. Each Update, followTarget picks a destination and eases toward it. The destination is
 * the level centre while the target is inside the camera bounds, or a clamped point otherwise.
 * While the drag handler is dragging, performDragging moves the main camera instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraFollowInGame : MonoBehaviour
{
	[SerializeField]protected Vector3 offset = new Vector3 (0, 0, 0);
	[SerializeField]private Camera interfaceCamera;
	[SerializeField] protected float maxZoom = 2.0f;
	[SerializeField] protected float minZoom = 1.0f;
	[SerializeField] protected float padding = 4.0f;
		
	protected float minX;
	protected float minY; 
	protected float maxX;
	protected float maxY;
	/// <summary>
	/// Holds the zoom from the last handleBounds call as it was before the min/max clamp.
	/// </summary>
	protected float targetZoom = 0.0f;
	protected float aspectRatio;
	protected tk2dCamera camera2d;
	protected Transform target;
	protected List<Transform> objects;
	
	private float radiusOfInterest = 0.0f;
	
	private DragHandler dragHandler;
	private Vector3 containerPosition;
	private Vector3 cameraDst;
	private Vector3 lastCameraDst;

	private Bounds levelBounds;
	private Bounds cameraBounds;
	/// <summary>
	/// Half the camera bounds size on each axis. This is how far the target may sit from the camera
	/// or the level centre before the destination is shifted.
	/// </summary>
	private float maxDistanceX;
	private float maxDistanceY;
	/// <summary>
	/// Fraction of the remaining gap covered per frame, scaled by Time.timeScale, so a slowed game
	/// slows the camera and a paused one stops it.
	/// </summary>
	private float currentCameraLerp = 0.04f;
	/// <summary>
	/// Margin trimmed from each side of the level bounds to form the camera bounds.
	/// </summary>
	private float cameraPadding = 2.0f;
	private LevelItems levelItems;
	
	
	/// <summary>
	/// Must run before refocus or addObject, which use objects, dragHandler, aspectRatio and
	/// camera2d. Drags are limited to one orthographic half-height, and drag positions go to
	/// performDragging.
	/// </summary>
	void Start ()
	{
		objects = new List<Transform> ();
		camera2d = GetComponent<tk2dCamera> ();
		aspectRatio = camera.aspect;
		dragHandler = GetComponent<DragHandler>();
		dragHandler.maxDragDistance = camera.orthographicSize;
		dragHandler.performDraggingAction = performDragging;
		radiusOfInterest = camera.orthographicSize;
	}

	void Update()
	{
		followTarget();
	}
	public Bounds getLevelBounds()
	{
		return levelBounds;
	}

	/// <summary>
	/// handleBounds needs the new target, and any position it sets is later replaced by the level
	/// centre, so only its zoom survives.
	/// </summary>
	public void refocus (Transform target)
	{
		this.target = target;
		calculateExtremePositions ();
		handleBounds();
		levelItems = GameModel.Instance.currentLevelItems;		

		// Dragging is off in a level with at most two planets and no black holes, and on
		// otherwise.
		if(levelItems.planets.Count <= 2 && levelItems.blackHoles.Count == 0)
		{
			dragHandler.setDraggingEnabled(false);
		}
		else
		{
			dragHandler.setDraggingEnabled(true);
		}
		//camera bounds are calculated with all the items of the level
		float radiusOffset = 0.5f;

		float startPadding = 1.0f;
		// Starts as a 2 by 2 square around the target, then grows to hold each planet padded by
		// its size plus radiusOffset and each non-null coin's position.
		levelBounds = new Bounds(target.transform.position, Vector3.zero);
		levelBounds.Encapsulate(target.transform.position.translateBy(-startPadding,-startPadding));
		levelBounds.Encapsulate(target.transform.position.translateBy(startPadding,startPadding));
		levelBounds.Encapsulate(target.transform.position.translateBy(startPadding,-startPadding));
		levelBounds.Encapsulate(target.transform.position.translateBy(-startPadding,startPadding));


		foreach(Planet planet in levelItems.planets)
		{
			levelBounds.Encapsulate(planet.transform.position.translateBy((-planet.size - radiusOffset),(-planet.size - radiusOffset)));
			levelBounds.Encapsulate(planet.transform.position.translateBy((planet.size + radiusOffset),(planet.size + radiusOffset)));
			levelBounds.Encapsulate(planet.transform.position.translateBy((planet.size + radiusOffset),(-planet.size - radiusOffset)));
			levelBounds.Encapsulate(planet.transform.position.translateBy((-planet.size - radiusOffset),(planet.size + radiusOffset)));
		}

		foreach(GameObject coin in levelItems.coins )
		{
			if(coin == null)
				continue;
			levelBounds.Encapsulate(coin.transform.position);
		}


		// Shrinks the bounds by cameraPadding on each side, but if that leaves 4 or less the full
		// size is kept. E.g. width 20 gives 16, while width 7 would give 3, so 7 is kept.
		float cameraBoundsSizeX = levelBounds.size.x - (2*cameraPadding);
		float cameraBoundsSizeY = levelBounds.size.y - (2*cameraPadding);

		if(cameraBoundsSizeX <= (2*cameraPadding))
		{
			cameraBoundsSizeX = levelBounds.size.x;
		}
		if(cameraBoundsSizeY <= (2*cameraPadding))
		{
			cameraBoundsSizeY = levelBounds.size.y;
		}

		cameraBounds = new Bounds(levelBounds.center,new Vector3(cameraBoundsSizeX,cameraBoundsSizeY));

		maxDistanceX = cameraBounds.size.x / 2;
		maxDistanceY = cameraBounds.size.y / 2;

		//position the camera
		lastCameraDst = levelBounds.center; 
		// The camera starts at the level centre but keeps its own z.
		cameraDst = lastCameraDst;
		cameraDst.z = transform.position.z;
		transform.position = cameraDst;	
	}
	
	/// <summary>
	/// Each added object refits zoom and snaps the position at once through handleBounds, which
	/// does nothing until refocus has set a target.
	/// </summary>
	public void addObject (Transform obj)
	{
		objects.Add (obj);
		handleBounds();
	}
		
	private void followTarget()
	{
		// While dragging, the drag handler owns the camera position, and following resumes from
		// wherever the drag left it.
		if(dragHandler.isDragging() || target == null)
			return;

		if(cameraBounds.Contains(target.position))
		{
			cameraFollowInLevelBounds();
		}
		else
		{
			cameraFollowOutsideLevelBounds();
		}


		cameraFollowUpdateCamera();
	}

	private void cameraFollowUpdateCamera()
	{
		// cameraDst may carry a z taken from the level centre or the target, so it is replaced by
		// the camera's own z before lerping.
		cameraDst.z = transform.position.z;
		transform.position = Vector3.Lerp(transform.position, cameraDst, (currentCameraLerp*Time.timeScale));
	}
	private void cameraFollowInLevelBounds()
	{
		cameraDst = levelBounds.center;
	}

	private void cameraFollowOutsideLevelBounds()
	{
		// Compares the target's distance to the level centre now with its distance one second of
		// velocity ahead; a larger future distance means it is heading outward. The target needs a
		// Rigidbody here.
		float dista = Vector3.Distance(target.position, levelBounds.center);
		float distb = Vector3.Distance(target.position+target.rigidbody.velocity, levelBounds.center);
		
		bool wantsToLeaveLevelBounds = distb > dista;
		
		//if projectile is flying towards the edge of the camera bounds, we need to keep it inside
		//otherwise, restore normal camera position
		
		if(wantsToLeaveLevelBounds)
		{	
			// Moving outward, the destination shifts only on an axis where the target is more than
			// maxDistance from the current camera position, and it places the target exactly at
			// that distance. E.g. camera x 0, maxDistanceX 8 and target x 10 give destination x 2.
			var distanceFromCamX = target.position.x- transform.position.x;
			var distanceFromCamY = target.position.y- transform.position.y;
			
			if(distanceFromCamX < -maxDistanceX)
			{
				
				cameraDst = cameraDst.setX(target.position.x + maxDistanceX);
			}
			if(distanceFromCamX > maxDistanceX)
			{
				cameraDst = cameraDst.setX(target.position.x - maxDistanceX);
			}
			
			if(distanceFromCamY < -maxDistanceY)
			{	
				cameraDst = cameraDst.setY(target.position.y + maxDistanceY);
			}
			if(distanceFromCamY > maxDistanceY)
			{
				cameraDst = cameraDst.setY(target.position.y - maxDistanceY);
			}
		}
		else // keep camera pos as near to level center as posible but still keeping the projectil inside the cam bounds
		{
			// Moving inward, distance is measured from the level centre instead, which pulls the
			// destination back toward the centre. An axis within range keeps its previous
			// destination value.
			var distanceFromCenterX = target.position.x - levelBounds.center.x;
			var distanceFromCenterY = target.position.y - levelBounds.center.y;
			
			
			if(distanceFromCenterX < -maxDistanceX)
			{
				
				cameraDst = cameraDst.setX(target.position.x + maxDistanceX);
			}
			if(distanceFromCenterX > maxDistanceX)
			{
				cameraDst = cameraDst.setX(target.position.x - maxDistanceX);
			}
			
			if(distanceFromCenterY < -maxDistanceY)
			{	
				cameraDst = cameraDst.setY(target.position.y + maxDistanceY);
			}
			if(distanceFromCenterY > maxDistanceY)
			{
				cameraDst = cameraDst.setY(target.position.y - maxDistanceY);
			}
		}
	}

	private void OLDcameraFollowOutsideLevelBounds()
	{
		Bounds bounds = new Bounds(target.transform.position, Vector3.zero);


		foreach(Planet planet in levelItems.planets)
		{
			if(Vector3.Distance(target.transform.position, planet.transform.position) < radiusOfInterest )
			{
				bounds.Encapsulate(planet.transform.position.translateBy((-planet.size),(-planet.size)));
				bounds.Encapsulate(planet.transform.position.translateBy((planet.size),(planet.size)));
				bounds.Encapsulate(planet.transform.position.translateBy((planet.size),(-planet.size)));
				bounds.Encapsulate(planet.transform.position.translateBy((-planet.size),(planet.size)));
			}
		}

		foreach(GameObject coin in levelItems.coins )
		{
			if(coin == null)
				continue;
			if(Vector3.Distance(target.transform.position, coin.transform.position) < radiusOfInterest )
			{
				bounds.Encapsulate(coin.transform.position);
			}
		}

		cameraDst = bounds.center;
	}

	/// <summary>
	/// Same fit as CameraFollow's per-step one, but applied at once: zoom is set directly rather
	/// than eased, and the camera jumps to the centre of the objects and target plus offset.
	/// </summary>
	private void handleBounds()
	{
		if (target == null)
			return;
		if (objects == null || objects.Count == 0)
			return;
		
		calculateExtremePositions ();
		
		var minXLocal = minX;
		var minYLocal = minY;
		var maxXLocal = maxX;
		var maxYLocal = maxY;

		if (target.position.x < minX)
			minXLocal = target.position.x;
		if (target.position.y < minY)
			minYLocal = target.position.y;
		if (target.position.x > maxX)
			maxXLocal = target.position.x;
		if (target.position.y > maxY)
			maxYLocal = target.position.y;

		var objectSizeX = maxXLocal - minXLocal;
		var objectSizeY = maxYLocal - minYLocal;
		// Width over aspect ratio is the height that width needs, and the larger of the two,
		// halved and padded, is the half-extent to fit.
		float objectSize = objectSizeX / aspectRatio;
		
		if (objectSize < objectSizeY)
			objectSize = objectSizeY;
		objectSize = objectSize / 2.0f + padding;
		
		Vector3 centerPoint = new Vector3 ((minXLocal + maxXLocal) / 2, (minYLocal + maxYLocal) / 2, 0);
		// E.g. orthographic size 5 and half-extent 2.5 give zoom 2. The value is stored in
		// targetZoom before clamping to minZoom..maxZoom.
		float zoom = camera.orthographicSize / objectSize;
		targetZoom = zoom;
		if (zoom > maxZoom)
			zoom = maxZoom;
		if (zoom < minZoom)
			zoom = minZoom;

		camera2d.ZoomFactor = zoom;
		transform.position = centerPoint + offset;
	}

	/// <summary>
	/// Starting at infinity lets any real position replace each extreme. Null entries are skipped,
	/// so a list holding only nulls leaves the extremes infinite.
	/// </summary>
	protected void calculateExtremePositions ()
	{
		minX = Mathf.Infinity;
		minY = Mathf.Infinity;
		maxX = Mathf.NegativeInfinity;
		maxY = Mathf.NegativeInfinity;
		foreach (Transform obj in objects) {
			if( obj == null) continue;
			var pos = obj.position;
			minX = pos.x < minX ? pos.x : minX;
			minY = pos.y < minY ? pos.y : minY;
			maxX = pos.x > maxX ? pos.x : maxX;
			maxY = pos.y > maxY ? pos.y : maxY;
		}
	}

	/// <summary>
	/// Replacing the list makes later handleBounds calls return early until objects are added
	/// again.
	/// </summary>
	public void stop ()
	{
		objects = new List<Transform> ();
	}

	/// <summary>
	/// Called by the drag handler with the dragged position, and it moves Camera.main rather than
	/// this transform.
	/// </summary>
	private void performDragging(Vector3 dst)
	{
		Camera.main.transform.position = dst;
	}
}
