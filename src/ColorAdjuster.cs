using UnityEngine;

public abstract class ColorAdjuster : MonoBehaviour
{
	int tweenId = -1;

	protected abstract float getAlpha();

	public abstract void adjustColor(float value);

	public LTDescr show(float duration, float delay)
	{
		return showWithValue(1f, duration, delay);
	}

	public LTDescr hide(float duration, float delay)
	{
		return showWithValue(0f, duration, delay);
	}

	public LTDescr showWithValue(float value, float duration, float delay = 0f)
	{
		cancelFade();
		LTDescr descr = LeanTween.value(gameObject, adjustColor, getAlpha(), value, duration).setDelay(delay).setUseEstimatedTime(true);
		tweenId = descr.uniqueId;
		return descr;
	}

	public void showInstant()
	{
		cancelFade();
		adjustColor(1f);
	}

	public void hideInstant()
	{
		cancelFade();
		adjustColor(0f);
	}

	void cancelFade()
	{
		if (tweenId >= 0)
			LeanTween.cancel(gameObject, tweenId);
		tweenId = -1;
	}
}
