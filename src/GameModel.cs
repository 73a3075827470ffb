using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Newtonsoft.Json;

public class GameModel
{
	// debug switches
	public const bool UNLOCK_ALL_CHAPTERS = false;
	public const bool UNLOCK_ALL_LEVELS = false;

	private static GameModel instance;
	private static Dictionary<string, string> translations;

	public List<ChapterModel> chapters;
	public LevelItems currentLevelItems;
	public string sceneToLoad;
	public bool exitedFromGame;
	public bool didFinishChapter;
	public float effectVolume;
	public float musicVolume;

	private int currentChapterIndex = -1;
	private int currentLevelIndex;
	private LevelModel testLevel;
	private ThemeModel theme;

	public static GameModel Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameModel();
			}
			return instance;
		}
	}

	private GameModel()
	{
		chapters = new List<ChapterModel>();
		ChapterModel chapter;
		while ((chapter = ChapterModel.forChapter(chapters.Count)) != null)
		{
			foreach (LevelModel level in chapter.levels)
			{
				level.progress = LevelProgressModel.forLevelName(level.levelName);
			}
			chapters.Add(chapter);
		}
		theme = ThemeModel.forTheme(1);
		effectVolume = PlayerPrefs.GetFloat("effectVolume", 1f);
		musicVolume = PlayerPrefs.GetFloat("musicVolume", 0.5f);
	}

	public static string translate(string key)
	{
		if (translations == null)
		{
			TextAsset asset = Resources.Load("translations") as TextAsset;
			translations = (asset == null) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(asset.text);
		}
		string text;
		if (key == null || !translations.TryGetValue(key, out text))
		{
			text = key ?? string.Empty;
		}
		return text;
	}

	public Color getColorForKey(string key)
	{
		FieldInfo field = typeof(ThemeModel).GetField(key);
		if (theme == null || field == null)
		{
			return Color.white;
		}
		return (Color)field.GetValue(theme);
	}

	public LevelModel getCurrentLevelModel()
	{
		if (testLevel != null)
		{
			return testLevel;
		}
		if (currentChapterIndex < 0 || currentChapterIndex >= chapters.Count)
		{
			return null;
		}
		return chapters[currentChapterIndex].levelForIndex(currentLevelIndex);
	}

	// increaseLevelCount: the level is the editor's test level, not one of a chapter
	public void setCurrentLevelModel(LevelModel model, bool increaseLevelCount)
	{
		if (increaseLevelCount)
		{
			testLevel = model;
			if (model.progress == null)
			{
				model.progress = new LevelProgressModel();
			}
		}
		else
		{
			testLevel = null;
			currentChapterIndex = model.getChapterIndex();
			currentLevelIndex = model.getLevelIndex();
		}
	}

	public void setCurrentChapterIndex(int index)
	{
		testLevel = null;
		currentChapterIndex = index;
	}

	public void setCurrentLevelIndex(int index)
	{
		testLevel = null;
		currentLevelIndex = index;
	}

	public bool isTestGame()
	{
		return testLevel != null;
	}

	public bool hasNextLevel()
	{
		return getNextLevelModel() != null;
	}

	public void nextLevel()
	{
		LevelModel next = getNextLevelModel();
		if (next != null)
		{
			setCurrentLevelModel(next, false);
		}
	}

	private LevelModel getNextLevelModel()
	{
		if (isTestGame() || currentChapterIndex < 0 || currentChapterIndex >= chapters.Count)
		{
			return null;
		}
		ChapterModel chapter = chapters[currentChapterIndex];
		if (currentLevelIndex + 1 < chapter.levels.Count)
		{
			return chapter.levels[currentLevelIndex + 1];
		}
		return null;
	}

	public void increaseCurrentLevelStartCount()
	{
		getCurrentProgress().starts++;
		saveCurrentProgress();
	}

	public void increaseCurrentLevelRetryCount()
	{
		getCurrentProgress().retries++;
		saveCurrentProgress();
	}

	public void setCurrentLevelWon(float distance, float time)
	{
		LevelProgressModel progress = getCurrentProgress();
		if (progress.won == 0 || distance < progress.distance)
		{
			progress.distance = distance;
		}
		if (progress.won == 0 || time < progress.time)
		{
			progress.time = time;
		}
		progress.won++;
		saveCurrentProgress();
	}

	private LevelProgressModel getCurrentProgress()
	{
		LevelModel level = getCurrentLevelModel();
		if (level == null)
		{
			return new LevelProgressModel();
		}
		if (level.progress == null)
		{
			level.progress = new LevelProgressModel();
		}
		return level.progress;
	}

	// a test level keeps its figures in memory only
	private void saveCurrentProgress()
	{
		LevelModel level = getCurrentLevelModel();
		if (level != null && !isTestGame())
		{
			level.progress.save(level.levelName);
		}
	}

	public void saveSettings()
	{
		PlayerPrefs.SetFloat("effectVolume", effectVolume);
		PlayerPrefs.SetFloat("musicVolume", musicVolume);
		PlayerPrefs.Save();
	}

	public void setAudioOn(bool on)
	{
		VolumeManager volumeManager = Object.FindObjectOfType<VolumeManager>();
		if (volumeManager != null)
		{
			volumeManager.setAudioOn(on);
		}
	}
}
