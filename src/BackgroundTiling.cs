/*
 * Sets the star texture's tiling to a fixed horizontal count, with a vertical count scaled by
 * screen height over width.
 */
using UnityEngine;

public class BackgroundTiling : MonoBehaviour {

	#region Unity State

	[SerializeField]
	private float _horizontalTiles;
	
	void Start ()
	{
		scaleTextureTiling();
	}

	#endregion

	#region Unity Methods

	private void scaleTextureTiling()
	{
		float ratio = (float)Screen.currentResolution.height / (float)Screen.currentResolution.width;
		// Ten tiles at 1920×1080 gives 5.625 vertical tiles; writing to sharedMaterial changes
		// every renderer that uses it.
		renderer.sharedMaterial.SetTextureScale("_StarsTex", new Vector2(_horizontalTiles, _horizontalTiles * ratio));
	}

	#endregion
}
