/*
 * Grows the object from zero to its editor scale after a delay, then removes this script from the
 * object.
 */
using UnityEngine;

public class ObjectAppear : MonoBehaviour 
{
	public float delay = 0f;

	private Vector3 targetScale;

	// Use this for initialization
	void Start () 
	{
		targetScale = transform.localScale;

		handleAppear();
	}

	private void handleAppear()
	{
		gameObject.transform.localScale = Vector3.zero;
		// Over 0.2 s with easeOutBack, the object overshoots slightly before it settles.
		LeanTween.scale(gameObject, targetScale, 0.2f).setDelay(delay).setEase(LeanTweenType.easeOutBack).setOnComplete(appeared);
	}

	private void appeared()
	{
		// Destroys only this component; the game object stays.
		Destroy(this);
	}
	
}
