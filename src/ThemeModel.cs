using System;
using System.IO;
using UnityEngine;

public class ThemeModel
{
	private const String levelsFolder = "Themes/";
	
	public Color background;
	public Color planet_a;
	public Color planet_b;
	public Color planet_c;
	public Color coin_a;
	public Color coin_b;
	public Color hero_a;
	public Color hero_b;
	public Color hero_c;
	public Color hero_d;
	
	public static ThemeModel forTheme(int theme)
	{
		string filename = string.Format("theme_{0}", theme);

		TextAsset textAsset = null;
		try
		{
			textAsset = (TextAsset)Resources.Load(levelsFolder + filename, typeof(TextAsset));
		}
		catch (Exception e)
		{
			Debug.Log(e.ToString());
			return null;
		}
		
		if ((textAsset == null) || (textAsset.text == null))
		{
			return null;
		}

		ThemeModel theme_model = new ThemeModel();
		StringReader reader = new StringReader(textAsset.text);

		char separator = ':';
		string line = null;
		while((line = reader.ReadLine()) != null)
		{
			if (line.StartsWith("#") || (line.Length < 2) || (line.IndexOf(separator) < 0))
				continue;
			
			string[] parts = line.Split(separator);

			Color stc = parts[1].Trim().HexStringToColor();
			if (parts[0].Equals("background")) {
				theme_model.background = stc;
			} else if (parts[0].Equals("planet_a")) {
				theme_model.planet_a = stc;
			} else if (parts[0].Equals("planet_b")) {
				theme_model.planet_b = stc;
			} else if (parts[0].Equals("planet_c")) {
				theme_model.planet_c = stc;
			} else if (parts[0].Equals("coin_a")) {
				theme_model.coin_a = stc;
			} else if (parts[0].Equals("coin_b")) {
				theme_model.coin_b = stc;
			} else if (parts[0].Equals("hero_a")) {
				theme_model.hero_a = stc;
			} else if (parts[0].Equals("hero_b")) {
				theme_model.hero_b = stc;
			} else if (parts[0].Equals("hero_c")) {
				theme_model.hero_c = stc;
			} else if (parts[0].Equals("hero_d")) {
				theme_model.hero_d = stc;
			}
		}

		return theme_model;
	}
}
