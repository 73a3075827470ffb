using System;
using System.Collections.Generic;
using UnityEngine;

using Newtonsoft.Json;

/// <summary>
/// Loads a level's JSON text from the "Levels/" resources folder. It deserializes the text with
/// type name handling, so the "items" list is rebuilt as concrete ItemModel subclasses. It then
/// stamps the level with its file name. levelName and progress are never read from JSON; callers
/// set progress, and setIndices stores the chapter and level positions for later lookups. ToString
/// writes the model back as indented JSON with type hints.
/// </summary>
public class LevelModel
{
	private const String levelsFolder = "Levels/";

	[JsonIgnore]
	public String levelName;

	[JsonIgnore]
	public LevelProgressModel progress;

	public String levelTitle;
	public int requiredWonGames;

	[JsonProperty("items")]
	public List<ItemModel> itemModels;

	// lets embed chapter index used to open this level
	// in order to be able to find next level
	private int chapterIndex;
	private int levelIndex;

	public LevelModel() : base()
	{
		// always return initialized array to avoid
		// multiple NULL checks
		itemModels = new List<ItemModel>();
	}

	/// <summary>
	/// False when no progress is attached, and otherwise true only if the won count is above zero.
	/// </summary>
	public bool wasAlreadyWon()
	{
		if (progress != null)
			return (progress.won > 0);
		
		return false;
	}

	public void setIndices(int chapterIdx, int levelIdx)
	{
		chapterIndex = chapterIdx;
		levelIndex = levelIdx;
	}

	public int getChapterIndex()
	{
		return chapterIndex;
	}

	public int getLevelIndex()
	{
		return levelIndex;
	}

	public static LevelModel forLevelName(String filename)
	{
		TextAsset textAsset = loadTextAsset(filename);
		// Logs the problem and returns null, so callers must check the result.
		if (textAsset == null)
		{
			Debug.Log(filename + " could not be loaded");
			return null;
		}

		// TypeNameHandling.Auto reads "$type" hints to pick item subclasses; ignoring nulls keeps
		// the defaults set by the constructors.
		JsonSerializerSettings jss = new JsonSerializerSettings()
		{
			TypeNameHandling=TypeNameHandling.Auto,
			NullValueHandling=NullValueHandling.Ignore
		};
		
		LevelModel levelModel = JsonConvert.DeserializeObject<LevelModel>(textAsset.text, jss);
		levelModel.levelName = filename;

		// An empty or placeholder title is only reported; the model is still returned.
		if ((levelModel.levelTitle == null) || (levelModel.levelTitle.Length == 0) || (levelModel.levelTitle.Equals("default level title")))
		{
			Debug.LogError("[LevelModel] LevelTitle for \"" + filename + "\" is missing!");
		}

		return levelModel;
	}

	public static LevelModel forLevel(int level)
	{
		// Level 3 becomes "level_3", which is loaded from "Levels/level_3".
		string levelname = string.Format("level_{0}", level);
		return LevelModel.forLevelName(levelname);
	}

	private static TextAsset loadTextAsset(String filename)
	{
		return ExtensionMethods.loadTextAsset(LevelModel.levelsFolder + filename);
	}

	public override string ToString()
	{
		JsonSerializerSettings settings = new JsonSerializerSettings()
		{
			TypeNameHandling=TypeNameHandling.Auto,
		};
		return JsonConvert.SerializeObject(this, Formatting.Indented, settings);
	}
}
