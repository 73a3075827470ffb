/*
 * Keeps a set of registered transforms and a focus target in view. Each physics step it eases the
 * camera toward the centre of their bounding box and eases the tk2d zoom toward a value that fits
 * that box. Transforms are added through addObject, and refocus sets the target. Nothing moves
 * until a target is set and at least one object is registered, and stop empties the list, which
 * halts following.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraFollow : MonoBehaviour
{
	
	public Vector3 offset = new Vector3 (0, 0, 0);
	[SerializeField]protected float maxZoom = 2.0f;
	[SerializeField]protected float minZoom = 1.0f;
	public float padding = 4.0f;
	
	protected List<Transform> objects;
	protected float minX;
	protected float minY; 
	protected float maxX;
	protected float maxY;
	protected float aspectRatio;
	protected tk2dCamera camera2d;
	protected Transform target;
	
	void Awake ()
	{
		objects = new List<Transform> ();
		camera2d = GetComponent<tk2dCamera> ();
		aspectRatio = camera.aspect;
	}

	public virtual void addObject (Transform obj)
	{
		objects.Add (obj);
	}
	
	public virtual void refocus (Transform target)
	{
		this.target = target;
		calculateExtremePositions ();
	}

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
	
	void FixedUpdate ()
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
		// Width divided by aspect ratio is the height that width needs, so the larger of the two
		// governs. With width 16, aspect 1.6 and height 6 that gives 10, and halved plus padding 4
		// it gives 9.
		float objectSize = objectSizeX / aspectRatio;

		if (objectSize < objectSizeY)
			objectSize = objectSizeY;
		objectSize = objectSize / 2.0f + padding;

		Vector3 centerPoint = new Vector3 ((minXLocal + maxXLocal) / 2, (minYLocal + maxYLocal) / 2, 0);
		// Moves a tenth of the way toward orthographicSize over the half-extent each step, then
		// clamps the result to minZoom..maxZoom.
		float zoom = Mathf.Lerp (camera2d.ZoomFactor, (camera.orthographicSize / objectSize), 0.1f);
		if (zoom > maxZoom)
			zoom = maxZoom;
		if (zoom < minZoom)
			zoom = minZoom;

		camera2d.ZoomFactor = zoom;
		transform.position = Vector3.Lerp (transform.position, centerPoint + offset, 0.1f);
	}

	public void stop ()
	{
		objects = new List<Transform> ();
	}
}
