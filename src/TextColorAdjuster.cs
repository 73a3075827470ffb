using UnityEngine;

public class TextColorAdjuster : ColorAdjuster
{
	public tk2dTextMesh getTextMesh()
	{
		return GetComponent<tk2dTextMesh>();
	}

	protected override float getAlpha()
	{
		return getTextMesh().color.a;
	}

	public override void adjustColor(float value)
	{
		Color color = getTextMesh().color;
		color.a = value;
		getTextMesh().color = color;
	}
}
