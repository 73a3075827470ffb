/*
 * On start, disables any collider and shrinks the object to zero over 0.1 seconds, then sends
 * levelFailed up the hierarchy.
 */
using UnityEngine;

public class BlackHoleVanish : MonoBehaviour
{
	// Use this for initialization
	void Start() {
		handleVanish();
	}

	void OnDestroy() {
		LeanTween.cancel(gameObject);
	}

	public void handleVanish()
	{
		var col = transform.collider;
		if(col != null)
			col.enabled = false;

		LeanTween.scale( gameObject, Vector3.zero, .1f).setEase( LeanTweenType.easeInQuad).setOnComplete( delete);
	}

	void delete()
	{
		SendMessageUpwards("levelFailed");
	}
}
