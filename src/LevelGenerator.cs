/*
 * Turns the editor scene into a LevelModel and either writes it as a text file or hands it to the
 * game for a test run. The GameEditor broadcasts the title, then the required count, then the save
 * request, and saveCurrentLevel uses the fields those two setters stored.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

public class LevelGenerator : MonoBehaviour {

	
	private const string PlanetTag = "Planet";
	private const string CoinTag = "Coin";
	private const string PlayerTag = "Player";
	private const string GroupTag = "Group";
	/// <summary>
	/// Objects on this layer are left out of the saved level.
	/// </summary>
	private const int _editorLayer = 8; //maybe you have to change this in Unity edtor too
	
	
	private string levelTitle;
	private int requiredWonGames;
	
	private LevelModel levelFromScene()
	{
		PlanetGravity[] planets = FindObjectsOfType<PlanetGravity>();
		Coin[] coins = FindObjectsOfType<Coin>();
		BlackHole[] blackHoles = FindObjectsOfType<BlackHole>();
		MeteoriteSwarm[] meteoriteSwarms = FindObjectsOfType<MeteoriteSwarm>();
		// A GravitySeeker must be in the scene, because the hero is always written as the first
		// item.
		GravitySeeker gravitySeeker = FindObjectOfType<GravitySeeker>();

		LevelModel model = new LevelModel();
		model.levelTitle = levelTitle;
		model.requiredWonGames = requiredWonGames;
		
		//get hero;
		HeroItemModel heroModel = new HeroItemModel();
		heroModel.position = new Vector2(gravitySeeker.transform.position.x,gravitySeeker.transform.position.y);
		model.itemModels.Add(heroModel);
		
		foreach(PlanetGravity pg in planets)
		{
			if(pg.transform.gameObject.layer != _editorLayer)
			{
				PlanetCreator pc = pg.GetComponent<PlanetCreator>();
				// Planets and coins reuse the model held by their component and only update its
				// position and state.
				PlanetItemModel pItemModel = pc.model;
				pItemModel.size = pg.size;
				pItemModel.position = new Vector2(pg.transform.position.x, pg.transform.position.y);
				pItemModel.active = pg.isActive();
				
				//store model for planet
				model.itemModels.Add(pItemModel);
			}
		}
		
		//get blackholes
		foreach(BlackHole bh in blackHoles)
		{
			if(bh.transform.gameObject.layer != _editorLayer)
			{
				BlackHoleItemModel blackHoleModel = new BlackHoleItemModel();
				blackHoleModel.position = new Vector2(bh.transform.position.x, bh.transform.position.y);
				blackHoleModel.size = bh.size;
				
				//store model for black hole
				model.itemModels.Add(blackHoleModel);
			}
		}
		
		//get meteoriteSwarms
		foreach(MeteoriteSwarm ms in meteoriteSwarms)
		{
			if(ms.transform.gameObject.layer != _editorLayer)
			{
				MeteoriteSwarmItemModel meteoriteSwarmModel = new MeteoriteSwarmItemModel();
				meteoriteSwarmModel = ms.model;
				meteoriteSwarmModel.position = new Vector2(ms.transform.position.x, ms.transform.position.y);
				
				//store model for meteorite swarm
				model.itemModels.Add(meteoriteSwarmModel);
			}
		}
		
		foreach(Coin c in coins)
		{
			if(c.gameObject.layer != _editorLayer)
			{
				CoinItemModel cm = c.model;
				
				cm.position = new Vector2(c.transform.position.x, c.transform.position.y);
			
				//store model for coin
				model.itemModels.Add(cm);
			}
		}
		
		return model;
	}
	
	private void storeLevel(LevelModel level, string levelName)
	{
		Debug.Log("Saving new level as: " + levelName + ".txt");
		// Writes the model's ToString() text to Assets/Resources/Levels/<name>.txt and replaces
		// any file that already has that name.
		System.IO.File.WriteAllText(string.Format("Assets/Resources/Levels/" + levelName + ".txt" ), level.ToString());
	}

	public void setCurrentLevelTitle(string title)
	{
		levelTitle = title;
	}
	
	public void setCurrentRequiredWonGames(int cnt)
	{
		requiredWonGames = cnt;
	}
	
	public void saveCurrentLevel(string levelName)
	{
		LevelModel model = levelFromScene();
		model.levelTitle = levelTitle;
		model.requiredWonGames = requiredWonGames;
		storeLevel(model, levelName);
	}
	
	private void testLevel()
	{
		// The test run uses the current scene state and does not need a prior save.
		GameModel.Instance.setCurrentLevelModel(levelFromScene(), true);
		Game.loadScene("LevelScene");
	}
}
