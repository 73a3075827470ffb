/*
 * Scales this object to cover the camera view, in edit mode as well as play mode. The height is
 * the absolute world y of the screen's bottom-left corner, and the width is that height times the
 * screen aspect.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BackgroundGradient : MonoBehaviour
{
	[SerializeField]
	private Camera cam;

	void Start ()
	{
		resizeBackgroundNonSprite();
	}

	public void resizeBackgroundNonSprite()
	{
		Vector3 centerY = cam.ScreenToWorldPoint(new Vector3(0, 0, 0));
        float cameraHeight = Mathf.Abs(centerY.y);
        float nativeAspectRatio = (float)Screen.width / (float)Screen.height;
        float currentCameraWidth = cameraHeight * nativeAspectRatio;
        // 1/(10/w) is w/10, so a height of 5 on a 16:9 screen gives a width of 8.89 and a scale of
        // 0.889 by 0.5.
        float width = 1.0f / ((10.0f)/currentCameraWidth);
        float height = 1.0f / ((10.0f)/cameraHeight);
        Vector2 d = new Vector2(width, height);
        transform.localScale = new Vector3(d.x, d.y, 1);
	}
}
