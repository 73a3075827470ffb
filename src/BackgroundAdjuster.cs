/*
 * Each physics step, even in edit mode, scales the object by 1/zoom of the 2D camera, or by the
 * zoom when reversed: zoom 2 gives 0.5.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BackgroundAdjuster : MonoBehaviour {
    
    [SerializeField]
    protected tk2dCamera camera2d;

    public bool reversed = false;

    public BackgroundAdjuster(){}

    void FixedUpdate() {
        float scaleFactor = 1 / camera2d.ZoomFactor;
        if (reversed) {
            scaleFactor = 1 / scaleFactor;
        }
        gameObject.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
    }
}
