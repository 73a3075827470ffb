/*
 * Endlessly eases local Y between its start and amout over duration seconds, ping-pong.
 */
using UnityEngine;

public class Hover : MonoBehaviour {

    public float amout = -0.04f;
    public float duration = 5f;

    public Hover(){}

	void Start() {
        LeanTween.moveLocalY(gameObject, amout, duration).setEase(LeanTweenType.easeInOutSine)
            .setRepeat(-1).setLoopPingPong();
	}
}
