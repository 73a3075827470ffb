/*
 * Sizes a background to the camera's view from its orthographic size and the screen aspect. Start
 * only uses the plane-style variant, which scales x and z.
 */
using UnityEngine;

public class BackgroundPause : MonoBehaviour {

	#region Private Variables

	private float _nativeRatio;
	
	[SerializeField]
	private Camera _camera;

	#endregion

	#region Unity Methods

	void Start ()
	{
		resizeBackgroundNonSprite();
	}

	#endregion

	#region Utility Methods
	
	public void resizeBackgroundNonSprite()
	{
		float currentRatio = (float)Screen.width / (float)Screen.height;
		// An orthographic size of 5 at aspect 1.6 gives a width of 16, so the scale is 1.6 by 1.
		float currentCameraWidth = ((_camera.orthographicSize * 2.0f) * currentRatio);
		float width = 1.0f / ((10.0f)/currentCameraWidth);
		float height = 1.0f / ((10.0f)/(_camera.orthographicSize*2));
		Vector2 d = new Vector2(width, height);
		transform.localScale = new Vector3(d.x, 1, d.y);
	}
	
	public void resizeBackground()
	{
		float currentRatio = (float)Screen.width / (float)Screen.height;
		float currentCameraWidth = (Camera.main.orthographicSize * 2.0f) * currentRatio;
		
		// This reduces to ratio × 640 / 1280, or half the screen ratio, so 1.6 gives 0.8.
		float width = 1.0f/(128.0f*10.0f/(640.0f*currentCameraWidth/(Camera.main.orthographicSize*2)) );		
		float height = 0.8f;
		
		Vector2 scaleFactor = new Vector2(width, height);
		
		// Both branches make the scale uniform: 0.8 when the screen ratio is at most _nativeRatio,
		// otherwise the ratio-derived width.
		if(currentRatio <= _nativeRatio)
		{
			scaleFactor.x = height;
		}
		else
		{
			scaleFactor.y = width;
		}

		transform.localScale = scaleFactor;
	}
	
	#endregion
}
