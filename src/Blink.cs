/*
 * Loops a blink: the eye reopens after a 0.1 s delay, stays open three seconds, then closes and
 * reopens again.
 */
using UnityEngine;

public class Blink : MonoBehaviour {

	private bool eyeOpen; 
	private float eyeOpenDuration= 0.07f;
	private float eyeCloseDuration = 0.05f;

	void Start () {
		gameObject.transform.localScale = new Vector2(1,0);
		openEye();
	}
	
	void OnDestroy() {
		LeanTween.cancel(gameObject);
	}
	/// <summary>
	/// Calls made while the eye is shut or closing are ignored, and cancelling the pending Invoke
	/// prevents a second close.
	/// </summary>
	public void closeEye()
	{	if(!eyeOpen)
			return;
		eyeOpen = false;
		CancelInvoke("closeEye");
		LeanTween.cancel(gameObject);
		LeanTween.scaleY(gameObject, 0, eyeCloseDuration).setEase(LeanTweenType.easeInSine).setOnComplete(openEye);
	}

	private void openEye()
	{
		
		LeanTween.scaleY(gameObject, 1, eyeOpenDuration).setEase(LeanTweenType.easeOutSine).setOnComplete(eyeOpened).setDelay(0.1f);
	}

	private void eyeOpened() {
		
		eyeOpen = true;			
		Invoke("closeEye", 3f);
	}
	
}
