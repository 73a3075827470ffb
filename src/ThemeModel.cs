/*
 * Loads "Themes/theme_N" from resources and parses lines of the form "key:hex" into named colors.
 */
using System;
using System.IO;
using UnityEngine;

public class ThemeModel
{
	private const String themesFolder = "Themes/";
	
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
			// A failure here is logged and yields null, as does a missing asset.
			textAsset = (TextAsset)Resources.Load(themesFolder + filename, typeof(TextAsset));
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

		ThemeModel themeModel = new ThemeModel();
		StringReader reader = new StringReader(textAsset.text);

		char separator = ':';
		string line = null;
		while((line = reader.ReadLine()) != null)
		{
			// Skips comments starting with "#", lines shorter than 2 characters and lines without
			// a colon.
			if (line.StartsWith("#") || (line.Length < 2) || (line.IndexOf(separator) < 0))
				continue;
			
			// Only the first two parts are used, so anything after a second colon is dropped.
			string[] parts = line.Split(separator);

			Color color = parts[1].Trim().HexStringToColor();
			// The key is not trimmed, so "coin_a :…" matches nothing. Unknown keys are skipped,
			// and colors that are never set keep their default of all zero.
			if (parts[0].Equals("background")) {
				themeModel.background = color;
			} else if (parts[0].Equals("planet_a")) {
				themeModel.planet_a = color;
			} else if (parts[0].Equals("planet_b")) {
				themeModel.planet_b = color;
			} else if (parts[0].Equals("planet_c")) {
				themeModel.planet_c = color;
			} else if (parts[0].Equals("coin_a")) {
				themeModel.coin_a = color;
			} else if (parts[0].Equals("coin_b")) {
				themeModel.coin_b = color;
			} else if (parts[0].Equals("hero_a")) {
				themeModel.hero_a = color;
			} else if (parts[0].Equals("hero_b")) {
				themeModel.hero_b = color;
			} else if (parts[0].Equals("hero_c")) {
				themeModel.hero_c = color;
			} else if (parts[0].Equals("hero_d")) {
				themeModel.hero_d = color;
			}
		}

		return themeModel;
	}
}
