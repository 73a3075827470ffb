/*
 * Scales the object endlessly between full size and 90 percent: 0.4 s in, then a 0.2 s pause and
 * 0.6 s out, each tween's completion starting the next.
 */
using UnityEngine;

public class Breathe : MonoBehaviour
{
	void Start() {
		breatheIn();
	}

	void OnDestroy() {
		LeanTween.cancel(gameObject);
	}

	void breatheIn()
	{ 
		float breatheInDuration = 0.4f;

		LeanTween.scale(gameObject, new Vector2(1,1), breatheInDuration ).
			setEase(LeanTweenType.easeInOutSine).
				setOnComplete( breatheOut );
					
	}

	void breatheOut()
	{
		float breatheOutDuration = 0.6f;
		float breatheOutDelay = 0.2f;
		LeanTween.scale(gameObject, new Vector2(0.9f,0.9f), breatheOutDuration).
			setDelay(breatheOutDelay).
				setEase(LeanTweenType.easeOutSine).
					setOnComplete( breatheIn);
	}
}
