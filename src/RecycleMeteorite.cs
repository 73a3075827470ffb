/*
 * Shrinks a meteorite to nothing over 0.2 s, then asks a parent to take it back instead of
 * destroying it.
 */
using UnityEngine;

public class RecycleMeteorite : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		handleVanish();
	}

	void OnDestroy()
	{
		LeanTween.cancel(gameObject);
	}

	private void handleVanish () 
	{
		Collider collider = transform.collider;

		if (collider != null)
		{
			collider.enabled = false;
		}
		
		LeanTween.scale(gameObject, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInOutSine).setOnComplete(done);
	}

	private void done()
	{
		// Without a "readyToRecycle" receiver up the hierarchy, Unity logs an error.
		SendMessageUpwards("readyToRecycle", gameObject);
	}
}
