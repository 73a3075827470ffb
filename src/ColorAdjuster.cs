using UnityEngine;

public abstract class ColorAdjuster : MonoBehaviour
{
	int tweenId = -1;

	// the colour whose alpha this adjuster fades
	protected abstract Color color { get; set; }

	public void adjustColor(float value)
	{
		Color c = color;
		c.a = value;
		color = c;
	}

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
		LTDescr descr = LeanTween.value(gameObject, adjustColor, color.a, value, duration).setDelay(delay).setUseEstimatedTime(true);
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
