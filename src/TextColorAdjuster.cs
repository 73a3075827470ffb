using UnityEngine;

public class TextColorAdjuster : ColorAdjuster
{
	public tk2dTextMesh getTextMesh()
	{
		return GetComponent<tk2dTextMesh>();
	}

	protected override Color color
	{
		get { return getTextMesh().color; }
		set { getTextMesh().color = value; }
	}
}
