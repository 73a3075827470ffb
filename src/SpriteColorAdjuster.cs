using UnityEngine;

public class SpriteColorAdjuster : ColorAdjuster
{
	public tk2dSprite getSprite()
	{
		return GetComponent<tk2dSprite>();
	}

	protected override Color color
	{
		get { return getSprite().color; }
		set { getSprite().color = value; }
	}
}
