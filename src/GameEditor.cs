/*
 * Runs the level editor scene: it creates, drags, removes, loads and saves level items under
 * gameContainer. The add methods instantiate prefabs from Resources, record them in per-type
 * lists, register them with the follow camera and may refocus it on the hero. Level models are
 * rebuilt item by item through those same add methods. Saving and testing are passed on by
 * BroadcastMessage to components on this object and its children. The mouse handling in Update and
 * OnGUI shares the selection and context-menu fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class GameEditor : MonoBehaviour {

	public GameObject gameContainer;
	public CameraFollow cameraFollowScript;
	public GameObject _editorStatusMessage;
	
	private List<Planet> planets;
	private List<GameObject> coins;
	private List<BlackHole> _blackHoles;
	private List<MeteoriteSwarm> _meteoriteSwarms;
	private GravitySeeker gravitySeekerScript;
	private GameObject selectedObject;
	private Object planetPrototype;
	private Object coinPrototype;
	private Object _blackHolePrototype;
	private Object _meteoriteSwarmPrototype;
	private int currentRequiredWonGames;
	private string currentLevelTitle;
	private EditorStatusMessage _statusMessage;
	private bool _contextMenu;
	private Vector2 _contextMenuPosition;
	private Vector2 _contextMenuDimensions;
	private GameObject _contextMenuObject;
	public GameObject _levelIDGameObject;
	public static string currentLevelName;

	// Use this for initialization
	void Start () {
		// Mutes all audio while editing.
		AudioListener.volume = 0;	
		
		planetPrototype = Resources.Load("Planet");
		coinPrototype = Resources.Load("GoodCoin");
		_blackHolePrototype = Resources.Load("blackHole");
		_meteoriteSwarmPrototype = Resources.Load("MeteoriteSwarm");
		
		// Clears the scene and places a fresh hero before any stored level model is built on top
		// of it.
		newGame();
		
		_statusMessage = _editorStatusMessage.GetComponent<EditorStatusMessage>();
		
		LevelModel model = GameModel.Instance.getCurrentLevelModel();
		
		if(model != null)
		{
			currentRequiredWonGames = model.requiredWonGames;
			currentLevelTitle = model.levelTitle;
			buildLevelWithLevelModel(model);
		}
		
		_contextMenu = false;
		_contextMenuDimensions = new Vector2(150f,100f);
		_contextMenuObject = null;
		
		NotificationCenter.defaultCenter.postNotification("NOTIFICATION_SCENE_LOADED", null);
	}
	
	public void createNewGame()
	{
		currentLevelName = string.Empty;
		newGame();
	}
	
	private void newGame()
	{
		cameraFollowScript.stop();		
		
		//remove all old children
		BroadcastMessage("vanish", SendMessageOptions.DontRequireReceiver);
		
		foreach(Transform child in gameContainer.transform)
		{
			child.gameObject.AddComponent<ObjectVanish>();
		}
	
		planets = new List<Planet>();
		coins = new List<GameObject>();
		_blackHoles = new List<BlackHole>();
		_meteoriteSwarms = new List<MeteoriteSwarm>();
		
		// The lists are new and empty here, so addHero finds no planets and does not refocus the
		// camera.
		addHero();
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// While the menu is open, a click on one of its controls (hotControl not 0) must not
			// select or close anything behind the window.
			if(!_contextMenu || GUIUtility.hotControl == 0)
			{
				selectedObject = objectAtPosition(Input.mousePosition);
				_contextMenu = false;
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			selectedObject = null;
		}
		
		if(selectedObject != null)
		{
			Vector3 mousePosition = Input.mousePosition;
			// Sets the screen point's depth to the camera's distance from z = 0, so the dragged
			// object lands on that plane when the camera looks straight along z.
			mousePosition.z = -(Camera.main.transform.position.z);
			
			selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePosition);
		}
		
		if(Input.GetMouseButtonDown(1))
		{
			GameObject obj = objectAtPosition(Input.mousePosition);
			
			// Objects on layer 0 get no menu, and a hit on a "helper" tagged child opens the menu
			// for its parent.
			if(obj != null && obj.layer != 0)
			{
				_contextMenu = true;
				_contextMenuPosition = Input.mousePosition;
				_contextMenuObject = (obj.CompareTag("helper")) ? obj.transform.parent.gameObject : obj;
			}
			else
			{
				_contextMenu = false;
				_contextMenuObject = null;
			}
		}
	}
	
	void OnGUI()
	{
		if(	_contextMenu)
		{
			showContextMenu();
		}	
	}
	
	/// <summary>
	/// Returns the first collider hit by a ray from the camera through the screen point, or null if
	/// nothing is hit.
	/// </summary>
	private GameObject objectAtPosition(Vector2 pos)
	{
	    RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(pos), out hit))
		{
			return hit.collider.gameObject;	
		}
	
		return null;
	}
	
	
	public void addItems()
	{
		Debug.Log("additems");
	}

	
	/// <summary>
	/// Keeps only one hero: an existing one is destroyed before the new prefab is created.
	/// </summary>
	public GameObject addHero()
	{
		if(gravitySeekerScript != null)
		{
			//remove prevoius hero, we need only one per level
			Destroy(gravitySeekerScript.gameObject);
			gravitySeekerScript = null;
		}
		
		GameObject obj = (GameObject) Instantiate(Resources.Load("Editor/Player"));
		// Position is set before parenting, and reparenting keeps the world position, so the hero
		// starts at the world origin rather than at the container's origin.
		obj.transform.localPosition = Vector2.zero;
		obj.transform.parent = gameContainer.transform;
		gravitySeekerScript = obj.GetComponent<GravitySeeker>();
	
		updateItems();
		
		return obj;
	}
	
	public GameObject addPlanet()
	{	
		
		GameObject newPlanet = (GameObject) Instantiate(planetPrototype);
		newPlanet.transform.parent = gameContainer.transform;
		newPlanet.transform.localPosition = Vector2.zero;
		
		// PlanetGravity is fetched into a Planet variable, and that component is the one kept in
		// the planets list.
		Planet planetScript = newPlanet.GetComponent<PlanetGravity>();
		planetScript.setActive(false);
		// New planets start inactive with a random size between 1 and 2 and a random generated
		// texture.
		planetScript.setSize(Random.Range(1F, 2F));
		
		PlanetCreator creator = newPlanet.GetComponent<PlanetCreator>();
		creator.generateRandomPlanet();
		
		newPlanet.AddComponent<PlanetGravityEditor>();
		
		planets.Add(planetScript);
		cameraFollowScript.addObject(newPlanet.transform);
		updateItems();
		return newPlanet;
	}
	
	public GameObject addCoin()
	{
		GameObject coin = (GameObject) Instantiate(coinPrototype);
		coin.transform.parent = gameContainer.transform;
		coin.transform.localPosition = Vector2.zero;
		
		coins.Add(coin);
		cameraFollowScript.addObject(coin.transform);
		
		updateItems();
		
		return coin;
	}
	
	public GameObject addBlackHole()
	{
		GameObject blackHole = (GameObject) Instantiate(_blackHolePrototype);
		blackHole.transform.parent = gameContainer.transform;
		blackHole.transform.localPosition = Vector2.zero;
		
		BlackHole blackHoleScript = blackHole.GetComponent<BlackHole>();
		// Black holes are put into editor mode and get a BlackHoleEditor that draws their outline
		// at once.
		blackHoleScript.setEditorMode(true);
		BlackHoleEditor blackHoleEditorScript = blackHole.AddComponent<BlackHoleEditor>();
		blackHoleEditorScript.drawEventHorizont();
		
		_blackHoles.Add(blackHoleScript);
		cameraFollowScript.addObject(blackHole.transform);
		
		updateItems();
		
		return blackHole;
	}
	
	public GameObject addMeteoriteSwarm()
	{
		GameObject meteoriteSwarmObject = (GameObject) Instantiate(_meteoriteSwarmPrototype);
		meteoriteSwarmObject.transform.parent = gameContainer.transform;
		meteoriteSwarmObject.transform.localPosition = Vector2.zero;
		meteoriteSwarmObject.layer = 10; //set to editorOnly
		
		MeteoriteSwarm meteoriteSwarm = meteoriteSwarmObject.GetComponent<MeteoriteSwarm>();
		_meteoriteSwarms.Add(meteoriteSwarm);
		// The swarm is added to the list before its editor component is attached.
		meteoriteSwarm.transform.gameObject.AddComponent<MeteoriteSwarmEditor>();
		cameraFollowScript.addObject(meteoriteSwarmObject.transform);
		updateItems();
		
		return meteoriteSwarmObject;
	}
	
	private void updateItems()
	{
		// The camera refocuses on the hero only once at least one planet exists and a hero is
		// present.
		if(planets.Count > 0 && gravitySeekerScript != null)
		{
			cameraFollowScript.refocus(gravitySeekerScript.transform);
		}
	}
	
	private int getLevelCount()
	{
		// Counts the .txt files in Resources/Levels under the data path; DirectoryInfo.GetFiles
		// throws if that directory does not exist.
		string levelLocation = Application.dataPath + "/Resources/Levels";
		
		DirectoryInfo levelDirectoryInfo = new DirectoryInfo(levelLocation);
		FileInfo[] levelFiles = levelDirectoryInfo.GetFiles("*.txt");
		
		return levelFiles.Length;
		
	}
			
	public void loadLevelWithID(string levelName)
	{
		// Clears the scene first, so loading replaces the level instead of adding to it.
		newGame();
		
		Debug.Log("Loading level " + levelName);
		currentLevelName = levelName;
		
		LevelModel levelModel = LevelModel.forLevelName(levelName);
		
		buildLevelWithLevelModel(levelModel);
		
		// Shows the loaded name for 3 seconds.
		_statusMessage.setText("Loaded " + currentLevelName, 3f);
	}
	
	private void buildLevelWithLevelModel(LevelModel level)
	{
		currentLevelTitle = level.levelTitle;
		currentRequiredWonGames = level.requiredWonGames;
		
		foreach(ItemModel item in level.itemModels)
		{
			GameObject obj = null;
			
			// Types are compared exactly, so an item whose type derives from one of these classes
			// matches no branch and creates nothing.
			if(item.GetType() == typeof(HeroItemModel))
			{
				obj = addHero();
			}
			
			if(item.GetType() == typeof(CoinItemModel))
			{
			 	obj = addCoin();
				Coin coinScript = obj.GetComponent<Coin>();
				coinScript.model = (CoinItemModel) item;
			}
			
			if(item.GetType() == typeof(PlanetItemModel))
			{
				PlanetItemModel planetModel = (PlanetItemModel) item;
				
				// Planets come from loadPlanet, not addPlanet, so nothing is generated at random;
				// size, active state and texture all come from the stored model.
				obj = loadPlanet();
				
				
				PlanetGravity gravity = obj.GetComponent<PlanetGravity>();
				gravity.setActive(planetModel.active);
				gravity.setSize(planetModel.size);
				
				PlanetCreator creator = (PlanetCreator) obj.GetComponentInChildren(typeof(PlanetCreator));
				
				creator.model = planetModel;
				creator.generateTexture();
				obj.AddComponent<PlanetGravityEditor>();
			}
			if(item.GetType() == typeof(BlackHoleItemModel))
			{
			   	obj = addBlackHole();
				BlackHole blackHoleScript = obj.GetComponent<BlackHole>();
				BlackHoleItemModel blackHoleModel = (BlackHoleItemModel) item;
				blackHoleScript.model = blackHoleModel;
				blackHoleScript.size = blackHoleModel.size;
				
				blackHoleScript.scaleBlackHole();
			}
			
			if(item.GetType() == typeof(MeteoriteSwarmItemModel))
			{
				MeteoriteSwarmItemModel meteoriteSwarmItemModel = (MeteoriteSwarmItemModel) item;
				obj = addMeteoriteSwarm();
				MeteoriteSwarm meteoriteSwarmScript = obj.GetComponent<MeteoriteSwarm>();
				meteoriteSwarmScript.model = meteoriteSwarmItemModel;
			}
		
			if(obj != null)
			{
				// The stored x and y are applied last, after any add method that reset
				// localPosition to zero.
				obj.transform.localPosition = new Vector2(item.position.x, item.position.y);
			}
			
			
			
		}
	}
	
	private void applyBehaviours(GameObject obj, ItemModel model)
	{
		// The first pass links each behaviour to its successor by list index, and a negative index
		// means it has none; all links exist before any behaviour starts.
		for(var i = 0; i < model.behaviours.Count; ++i)
		{
			
			BehaviourModel bm = model.behaviours[i];
			
			if(bm.nextBehaviourModelIndex >= 0)
			{
				bm.nextBehaviour = model.behaviours[bm.nextBehaviourModelIndex];
			}

		}
		
		//do applyOnStart actions
		foreach(BehaviourModel bm in model.behaviours)
		{
			if(bm.applyOnStart)
			{
				// Each applyOnStart behaviour gets its own ItemBehaviour component on the object.
				ItemBehaviour bs = obj.AddComponent<ItemBehaviour>();
				bs.performWithModel(bm);
			}
		}
	}
	
	public void saveLevel()
	{
		// Saving happens only off Android and iPhone, since it writes level files to the asset
		// folder.
		if(!((Application.platform == RuntimePlatform.Android) ||
		   	(Application.platform == RuntimePlatform.IPhonePlayer)))
		{
			if(currentLevelName == null || currentLevelName.Equals(string.Empty))
			{
				// An unnamed level takes the next free number: with four .txt files present it is
				// saved as level_5.
				currentLevelName = "level_" + (getLevelCount() + 1);
			}
			
			if(currentLevelTitle == null)
			{
				currentLevelTitle = "default level title";
			}
			
			// Order matters: the required count and the title are broadcast before
			// saveCurrentLevel, which writes them into the saved model.
			BroadcastMessage("setCurrentRequiredWonGames", currentRequiredWonGames);
			BroadcastMessage("setCurrentLevelTitle", currentLevelTitle);
			BroadcastMessage("saveCurrentLevel", currentLevelName);
			
			_statusMessage.setText("Saving " + currentLevelName + " ...", 3f);
	  	}
	}
	
	private GameObject loadPlanet()
	{
		// Unlike addPlanet, this leaves position, size and texture to the caller.
		var newPlanet = (GameObject) Instantiate(planetPrototype);
		newPlanet.transform.parent = gameContainer.transform;
		
		Planet planetScript = newPlanet.GetComponent<PlanetGravity>();
		planets.Add(planetScript);
		cameraFollowScript.addObject(newPlanet.transform);
		updateItems();
		return newPlanet;
	}
	
	public void testCurrentLevel()
	{
		// The message reaches components on this object and its children, including the level
		// generator.
		BroadcastMessage("testLevel");
	}
	
	private void showContextMenu()
	{
		// Input.mousePosition counts y from the bottom of the screen and GUI rectangles count it
		// from the top, so y is flipped with Screen.height.
		GUI.Window(0, new Rect(_contextMenuPosition.x, Screen.height - _contextMenuPosition.y, _contextMenuDimensions.x, _contextMenuDimensions.y), contextMenuWindow, "Edit " + _contextMenuObject.name);
	}
	
	private void contextMenuWindow(int windowID)
	{
		if(GUILayout.Button("Remove"))
		{
			// Removal matches newGame: a vanish message and then an ObjectVanish component.
			_contextMenuObject.SendMessage("vanish", SendMessageOptions.DontRequireReceiver);
			_contextMenuObject.AddComponent<ObjectVanish>();
			_contextMenu = false;
			Debug.Log("Removing " + _contextMenuObject.name);
		}
	}
}
