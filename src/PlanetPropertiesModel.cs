/*
 * Plain holder of planet settings. Its defaults differ from PlanetItemModel's: a light base color,
 * black middle, white high and 10 passes.
 */
using UnityEngine;

public class PlanetPropertiesModel
{
	public PlanetMode _planetMode;
	
	public Color _baseColor;
	public Color _middleColor;
	public Color _highColor;
	
	public float _baseColorDeviation;
	public float _baseColorDeviationProbability;
	
	public int _resolution;
	
	public float _highBarrier;
	public float _lowBarrier;
	
	public int _passes;
	public float _sinusIntensity;
	
	public PlanetPropertiesModel()
	{
		_planetMode = PlanetMode.sinus;
		
		_baseColor = new Color (0.84705883f, 0.9490196f, 1.0f);
		_baseColorDeviation = 0.3f;
		
		_resolution = 512;
		
		// PlanetItemModel defaults to 3 passes.
		_passes = 10;
		_sinusIntensity = 0.5f;
		
		_middleColor = Color.black;
		_highColor = Color.white;
		_baseColorDeviationProbability = 20.0f;
		_highBarrier = 0.66f;
		_lowBarrier = 0.33f;		
	}
}
