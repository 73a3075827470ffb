/*
 * Fills a 64×64 texture with random grey noise and puts it on this object's own copy of its
 * material. It then passes the screen-to-texture size ratio to the shader. Start generates the
 * noise before scaling, so the scale values land on the copy and not on the shared original.
 */
using UnityEngine;

public class BackgroundNoise : MonoBehaviour
{
	private float _noiseStart;
	private float _noiseIntensity = 1.0f;
	
	private int _height = 64;
	private int _width = 64;

	void Start ()
	{
		generateNoise();
		scaleTextureCoords();
	}

	void Update ()
	{
	}

	private void generateNoise()
	{
		// Swapping in a copy keeps the new texture off other renderers that share the original
		// material.
		transform.renderer.sharedMaterial = new Material(transform.renderer.sharedMaterial);

		Texture2D texture = new Texture2D(_width, _height);
		
		for (int w = 0; w < _width; w++)
		{
			for (int h = 0; h < _height; h++)
			{
				// With the defaults, each grey level lies between 0 and 1.
				float rand = UnityEngine.Random.Range(_noiseStart, _noiseIntensity);
				Color col = new Color(rand, rand, rand);
				texture.SetPixel(w, h, col);
			}
		}
		
		texture.Apply();
		texture.filterMode = FilterMode.Point;
		MeshRenderer mesh = GetComponent<MeshRenderer>();
		mesh.renderer.sharedMaterial.mainTexture = texture;
	}

	private void scaleTextureCoords()
	{	
		// At a width of 1920 and 64 texels, the horizontal scale is 30.
		float horizontalScale = (float)Screen.currentResolution.width / (float)_width;
		float verticalScale = (float)Screen.currentResolution.height / (float)_height;
		
		renderer.sharedMaterial.SetFloat("_HorizontalScale", horizontalScale);
		renderer.sharedMaterial.SetFloat("_VerticalScale", verticalScale);
	}
}
