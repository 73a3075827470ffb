using UnityEngine;

public class InterfaceManager : MonoBehaviour
{
	protected Vector3 buttonHiddenScale = Vector3.zero;

	protected virtual LTDescr showButton(GameObject button)
	{
		return scaleButton(button, Vector3.one, 0.3f, LeanTweenType.easeOutBack);
	}

	protected virtual LTDescr hideButton(GameObject button)
	{
		return scaleButton(button, buttonHiddenScale, 0.2f, LeanTweenType.easeInBack);
	}

	protected virtual LTDescr scaleInButton(GameObject button)
	{
		return scaleButton(button, Vector3.one, 0.3f, LeanTweenType.easeOutBack);
	}

	protected virtual LTDescr scaleOutButton(GameObject button)
	{
		return scaleButton(button, buttonHiddenScale, 0.2f, LeanTweenType.easeInBack);
	}

	LTDescr scaleButton(GameObject button, Vector3 scale, float duration, LeanTweenType ease)
	{
		LeanTween.cancel(button);
		return LeanTween.scale(button, scale, duration).setEase(ease).setUseEstimatedTime(true);
	}
}
