/*
 * Keeps a flat background sized to the visible area, in edit mode too. It caches the 2D camera's
 * zoom and the camera aspect at Start and resizes in FixedUpdate when either differs from the
 * cached values.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BackgroundPlaneSize : MonoBehaviour
{
	[SerializeField]
	private Camera cam;

	[SerializeField]
	private tk2dCamera camera2d;

	[SerializeField]
	private bool fixedAspect = false;

	private float _oldZoomFactor;
	private float _oldAspect;

	void Start ()
	{		
		_oldZoomFactor = camera2d.ZoomFactor;
		_oldAspect = cam.aspect;

		resizeBackground();
	}

	void FixedUpdate ()
	{
		if(_oldZoomFactor != camera2d.ZoomFactor || _oldAspect != cam.aspect)
		{
			resizeBackground();
			_oldZoomFactor = camera2d.ZoomFactor;
		}
	}

	public void resizeBackground()
	{
		
		// The gap between the screen's left-middle point and its bottom-left point is half the
		// visible world height.
		Vector3 centerY = cam.ScreenToWorldPoint(new Vector3(0, Screen.height/2, 0));
		Vector3 bottomLeft = cam.ScreenToWorldPoint(new Vector3(0, 0, 0));
		
		Vector3 distance = bottomLeft-centerY;
		
		float cameraHeight = Mathf.Abs(distance.y);
		float nativeAspectRatio = (float)Screen.width / (float)Screen.height;
		
		float currentCameraWidth;
		// With fixedAspect the width equals the height, which makes the background square.
		if(fixedAspect)
		{
			currentCameraWidth = (cameraHeight);
		}
		else
		{
			currentCameraWidth = (cameraHeight * nativeAspectRatio);
		}
		
		// A half-height of 5 at aspect 1.5 gives a width of 7.5, so the scale is 1.5 on x and 1 on
		// z.
		float height = (cameraHeight) / 5.0f;
		float width = currentCameraWidth / 5.0f;

		Vector2 d = new Vector2(width, height);

		transform.localScale = new Vector3(d.x, 1, d.y);
	}
}
