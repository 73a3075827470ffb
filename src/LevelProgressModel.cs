using UnityEngine;
using Newtonsoft.Json;

public class LevelProgressModel
{
	public int won;
	public int starts;
	public int retries;
	public float distance;
	public float time;

	public static LevelProgressModel forLevelName(string levelName)
	{
		string json = PlayerPrefs.GetString("progress_" + levelName);
		if (string.IsNullOrEmpty(json))
		{
			return new LevelProgressModel();
		}
		return JsonConvert.DeserializeObject<LevelProgressModel>(json);
	}

	public void save(string levelName)
	{
		PlayerPrefs.SetString("progress_" + levelName, JsonConvert.SerializeObject(this));
		PlayerPrefs.Save();
	}
}
