/*
 * Level data for a planet. It holds size, active state and the mode and color settings, read
 * through custom converters for the mode and the colors.
 */
using UnityEngine;
using Newtonsoft.Json;

public class PlanetItemModel : ItemModel
{
	public float size;
	public bool active;

	[JsonConverter(typeof(PlanetModeConverter))]
	public PlanetMode planetMode;

	[JsonConverter(typeof(ColorConverter))]
	public Color baseColor;

	[JsonConverter(typeof(ColorConverter))]
	public Color middleColor;

	[JsonConverter(typeof(ColorConverter))]
	public Color highColor;

	public float baseColorDeviation;
	public float baseColorDeviationProbability;
	public int resolution;
	public float highBarrier;
	public float lowBarrier;
	public int passes;
	public float sinusIntensity;

	/// <summary>
	/// Json.NET runs this constructor before filling fields, so these values stay for any field the
	/// JSON leaves out.
	/// </summary>
	public PlanetItemModel() : base()
	{
		size = 1.0f;
		active = false;
		planetMode = PlanetMode.sinus;
		baseColor = new Color (0.0f, 0.3f, 0.3f);
		middleColor = new Color (0.3f, 1.0f, 0.3f);
		highColor = new Color (0.3f, 0.3f, 1.0f);
		baseColorDeviation = 0.3f;
		baseColorDeviationProbability = 20f;
		resolution = 512;
		highBarrier = 0.66f;
		lowBarrier = 0.33f;
		passes = 3;
		sinusIntensity = 0.5f;
	}
}
