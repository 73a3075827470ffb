using UnityEngine;

public class TextureColorAdjuster : ColorAdjuster
{
	protected override float getAlpha()
	{
		return renderer.material.color.a;
	}

	public override void adjustColor(float value)
	{
		Color color = renderer.material.color;
		color.a = value;
		renderer.material.color = color;
	}
}
