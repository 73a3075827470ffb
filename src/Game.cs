using UnityEngine;

public class Game
{
	public static void loadScene(string name)
	{
		GameModel.Instance.sceneToLoad = name;
		Application.LoadLevel("LoadingScene");
	}
}
