/*
 * Paints a planet's texture from its PlanetItemModel in one of three ways: thresholded Perlin
 * noise, random horizontal stripes or layered sine bands. generateRandomPlanet fills the model
 * with random settings for one mode and then calls generateTexture, which picks the painter. Each
 * painter copies the shared material before setting the texture, so planets that share a material
 * don't overwrite each other's texture.
 */
using UnityEngine;

public class PlanetCreator : MonoBehaviour {
	
	public PlanetItemModel model = new PlanetItemModel();
	
	public void generateTexture()
	{
		// A mode not listed here leaves the texture unchanged.
		switch(model.planetMode)
		{
			case PlanetMode.sinus:
				generateSinusTexture();
				break;
			
			case PlanetMode.striped:
				generateStripeTexture();
				break;
			
			case PlanetMode.perlin:
				generatePerlinTexture();
				break;
		}
	}
	
	public void generatePerlinTexture()
	{
		Texture2D texture = new Texture2D(model.resolution, model.resolution);
		
		
		renderer.sharedMaterial = new Material(renderer.sharedMaterial);

		// Random offsets make each call give a different pattern.
		float offsetX = Random.Range(-10000.0F, 10000.0F);
		float offsetY = Random.Range(-10000.0F, 10000.0F);
		
		float xyValue = 256;
		int octaves = 2;
		float[] persistences = new float[octaves];
		
		for(int i = 0; i < octaves; ++i)
		{
			// Octave weights are 0.8^i, so with two octaves they are 1 and 0.8.
			persistences[i] = Mathf.Pow(0.8F, i);
		} 
		
		for(int x = 0; x < model.resolution; ++x)
		{
			for(int y = 0; y < model.resolution; ++y)
			{
				float sum = 0;
				float frequency = 1;
				float amplitude = 128;
				// Low-frequency noise (scale 256) that scales the weight of each later octave.
				float mainNoise = Mathf.PerlinNoise((float)x/xyValue + offsetX , (float)y / xyValue + offsetY);
				for (int o = 0; o < octaves; o++) {
					// Each octave samples at scale 128, then 64, wrapped by Repeat. For example,
					// with mainNoise 0.5 and octave samples 0.6 and 0.4, sum = 0.6·1·1 +
					// 0.4·0.5·0.8 = 0.76.
					sum += Mathf.PerlinNoise(Mathf.Repeat((float)x/ amplitude + offsetX, amplitude), Mathf.Repeat((float)y/amplitude + offsetY, amplitude)) * frequency * persistences[o];
					frequency *= mainNoise;
					amplitude *= 0.5f;
				}
				
				Color pixel;
				
				// The thresholds pick one of three flat colours: 0.76 with lowBarrier 0.3 and
				// highBarrier 0.8 gives middleColor.
				if(sum > model.highBarrier)
				{
					pixel = model.highColor;
				}
				else if(sum > model.lowBarrier)
				{
					pixel = model.middleColor;
				}
				else
				{
					pixel = model.baseColor;	
				}
				
				texture.SetPixel(x, y, pixel);
				

			}
		}

		texture.Apply();
		
		
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
		
		meshRenderer.sharedMaterial.mainTexture = texture;
	}
	
	public void generateStripeTexture()
	{
		Texture2D texture = new Texture2D(model.resolution, model.resolution);
		renderer.sharedMaterial = new Material(renderer.sharedMaterial);
		
		Color currentColor = model.baseColor;
		
		for(int y = 0; y < model.resolution; ++y)
		{
			
			// Each row switches colour with chance probability/resolution, so 20 on a 256-row
			// texture gives about 0.078 per row and roughly 20 stripes.
			if(Random.Range(0f, 1f) <= model.baseColorDeviationProbability * 1f / model.resolution)
			{
				currentColor = generateColorDeviation();
			}
			
			for(int x = 0; x < model.resolution; ++x)
			{
				texture.SetPixel(x, y, currentColor);
			}
		}
		
		texture.Apply();
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
		meshRenderer.sharedMaterial.mainTexture = texture;
	}
	
	public void generateSinusTexture()
	{
		Texture2D texture = new Texture2D(model.resolution, model.resolution);
		renderer.sharedMaterial = new Material(renderer.sharedMaterial);
		
		Color currentColor = model.baseColor;
		
		// Passes spread evenly over the height: three passes give sinHeight 0.25 and band centres
		// at 0.25, 0.5 and 0.75.
		float sinHeight = 1f / (model.passes + 1);
		
		for(int i = 0; i < model.passes; ++i)
		{
			float yOffset = (i + 1) * sinHeight;
			currentColor = generateColorDeviation();
			float phase = Random.Range(0f, Mathf.PI);
			
			for(int x = 0; x < model.resolution; ++x)
			{
				float rad = phase + (float) x / model.resolution * Mathf.PI * 2;
				
				int yMin;
				if(i == 0)
				{
					// The first band fills from the bottom, so no rows are left below it.
					yMin = 0;
				}
				else
				{
					// Later bands start on a sine curve around their centre with amplitude
					// sinHeight·sinusIntensity, and each one paints over the bands before it.
					yMin = (int)((Mathf.Sin(rad) * sinHeight * model.sinusIntensity + yOffset) * model.resolution);
				}
				
				// The band reaches two band heights above its centre, capped at the top: at
				// resolution 256 with three passes, pass 0 ends at row 192.
				int yMax = (int)((yOffset + 2 * sinHeight) * model.resolution);
				
				if(yMax > model.resolution)
				{
					yMax = model.resolution;
				}
				
				for(int y = yMin; y < yMax; ++y)
				{
					texture.SetPixel(x, y, currentColor);
				}
			}
		}
		
		texture.Apply();
		
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
		meshRenderer.sharedMaterial.mainTexture = texture;
	}
	
	private Color generateColorDeviation()
	{

		// Adds one offset, uniform in [−d/2, d/2], to all three channels, so d = 0.4 shifts the
		// grey level by up to ±0.2 without changing the hue.
		float deviation = Random.Range(0f, model.baseColorDeviation) - model.baseColorDeviation / 2;
		return new Color(model.baseColor.r + deviation, model.baseColor.g + deviation, model.baseColor.b + deviation);
		
	}
	
	public void generateRandomPlanet()
	{
		// The integer part of randy picks the mode: below 1 is perlin, 1 to 2 is striped and 2 to
		// 3 is sinus.
		float randy = Random.Range(0F, 3F);
		
		if(randy < 1)
		{
			model.middleColor = new Color(Random.Range(0F, 1F), Random.Range(0F, 1F), Random.Range(0F, 1F), 1);
			model.highColor = new Color(Random.Range(0F, 1F), Random.Range(0F, 1F), Random.Range(0F, 1F), 1);
			model.lowBarrier = Random.Range(.1F, .5F);
			model.highBarrier = Random.Range(.6F, 1F);
			model.planetMode = PlanetMode.perlin;
		}
		
		if(1 <= randy && randy < 2)
		{
			model.baseColorDeviation = Random.Range(0.01F, 0.99F);
			model.baseColorDeviationProbability = Random.Range(1F, 50F);
			model.planetMode = PlanetMode.striped;
		}
		
		if(2 <= randy && randy < 3)
		{
			// Truncation makes the pass count a whole number.
			model.passes = (int) Random.Range(1F, 30F);
			model.baseColorDeviation = Random.Range(0.01F, 0.99F);
			model.sinusIntensity = Random.Range(0.1F, 1F);
			model.planetMode = PlanetMode.sinus;
		}

		// The base colour is set after the branches because every mode uses it.
		model.baseColor = new Color(Random.Range(0F, 1F), Random.Range(0F, 1F), Random.Range(0F, 1F), 1);
		
		generateTexture();
		
	}
}
