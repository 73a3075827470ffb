using UnityEngine;

public class SpriteColorAdjuster : ColorAdjuster
{
	public tk2dSprite getSprite()
	{
		return GetComponent<tk2dSprite>();
	}

	protected override float getAlpha()
	{
		return getSprite().color.a;
	}

	public override void adjustColor(float value)
	{
		Color color = getSprite().color;
		color.a = value;
		getSprite().color = color;
	}
}
