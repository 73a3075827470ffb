/*
 * Maps a value from 0 to 1 onto the knob's local x between minDistance and maxDistance. The value
 * can come from drags, step calls or direct sets, and each change is reported through
 * callbackAction.
 */
using UnityEngine;

public class SettingsSlider : MonoBehaviour {

	private const float MAX_VALUE = 1;
	private const float MIN_VALUE = 0;

    public float stepSize = 0.1f;
    public float minDistance = -3;
	public float maxDistance = 3;

	[SerializeField]
	private Transform knob;

    private SliderDragHandler dragHandler;
    private float value = 0.5f;
	public System.Action<float> callbackAction;

	private void Start()
	{
		// The drag handler exists only after Start; getDragHandler returns null before then.
		dragHandler = gameObject.AddComponent<SliderDragHandler>();
		dragHandler.knob = knob;
		dragHandler.performDraggingAction = performDragging;
	}

	private void performDragging(Vector3 pos)
	{
		if(pos.x < minDistance) pos.x = minDistance;
		if(pos.x > maxDistance) pos.x = maxDistance;

		// Drag x is clamped, then turned into a fraction: with range -3 to 3, x 1.5 gives 0.75.
		float newValue = Mathf.InverseLerp(minDistance, maxDistance, pos.x);
		setValue(newValue);
	}

    public void increaseByStep()
    {
        setValue(value + stepSize);
    }

    public void decreaseByStep()
    {
        setValue(value - stepSize);
    }

    public void setValue(float newValue)
    {
        // This also catches step overshoot: 0.95 plus 0.1 stays at 1.
        if (newValue > MAX_VALUE) newValue = MAX_VALUE;
        if (newValue < MIN_VALUE) newValue = MIN_VALUE;

        value = newValue;

		Vector3 pos = knob.localPosition;
        pos.x = Mathf.Lerp(minDistance, maxDistance, value);
		knob.localPosition = pos;

		// The callback fires on every set, even when the value is unchanged.
		if(callbackAction != null)
		{
			callbackAction(value);
		}
    }

	public SliderDragHandler getDragHandler()
	{
		return dragHandler;
	}
}
