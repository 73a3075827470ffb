using UnityEngine;

public class TextureColorAdjuster : ColorAdjuster
{
	protected override Color color
	{
		get { return renderer.material.color; }
		set { renderer.material.color = value; }
	}
}
