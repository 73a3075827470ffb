/*
 * Pulses scale between minValue and maxValue forever; breatheIn and breatheOut chain each other
 * through tween completion.
 */
using UnityEngine;

public class ItemBreathe : MonoBehaviour {

    public float maxValue = 1.1f;
    public float minValue = 1.0f;

    public ItemBreathe(){}

    void Start () {
        // A random start delay of up to 0.4 s keeps several items out of step.
        LeanTween.delayedCall(Random.Range(0f, 0.4f), breatheIn);
    }

    void OnDestroy() {
        // Stops the tween chain so no completion callback runs on a destroyed object.
        LeanTween.cancel(gameObject);
    }

    private void breatheIn() {  
        float duration = Random.Range(3f, 4f); 
        LeanTween.scale(gameObject, new Vector2(maxValue, maxValue), duration)
                        .setEase(LeanTweenType.easeInOutSine)
                        .setOnComplete(breatheOut);
    }

    private void breatheOut() {
        float duration = Random.Range(3f, 4f); 
        float delay = 0.2f;
        LeanTween.scale(gameObject, new Vector2(minValue, minValue), duration).setDelay(delay)
                        .setEase(LeanTweenType.easeInOutSine)
                        .setOnComplete(breatheIn);
    }
}
