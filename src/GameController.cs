/*
 * Runs one level of play. Start loads the prefabs and builds the current LevelModel's items under
 * gameContainer. The level is won when every coin is taken, and it is reloaded when the player
 * drifts too far from the level centre. Each level change is a chain of curtain-tween completions:
 * buildLevelFromLevelModel, then readyToBuildLevel, then cleanLevel, then destroyLevelItems, then
 * cleanedLevel, which runs whatever cleanedLevelCallback holds. animatingCurtain and isPaused stop
 * the distance check during these steps. reloading skips the title and button steps when a level
 * is retried.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Set just before cleanLevel runs, then invoked once and cleared by cleanedLevel. It decides
	/// whether cleanup goes on to build a new level or to show the win buttons.
	/// </summary>
	private Action cleanedLevelCallback;

	[SerializeField]
	private List<AudioClip> coinSounds;

	/// <summary>
	/// Index of the next clip in coinSounds; coinTaken wraps it back to 0.
	/// </summary>
	private int coinSoundIdx;

	[SerializeField]
	private TextureColorAdjuster backgroundAdjuster;

	[SerializeField]
	private AudioClip planetActivateSound;

	[SerializeField]
	private AudioClip planetDeactivateSound;

	[SerializeField]
	private ColorAdjuster titleLabelAdjuster;

	[SerializeField]
	private tk2dTextMesh titleLabel;

	[SerializeField]
	private GameObject gameContainer;

	[SerializeField]
	private GameObject indicatorContainer;

	[SerializeField]
	private Camera interfaceCamera;

	[SerializeField]
	private SpriteColorAdjuster curtain;

	[SerializeField]
	private GameInterfaceManager interfaceManager;

	/// <summary>
	/// True while a curtain tween is running. handleOutOfScope does nothing while it is set, so a
	/// transition can neither darken the curtain nor fail the level.
	/// </summary>
	private bool animatingCurtain;

	private CameraFollowInGame cameraFollowScript;

	/// <summary>
	/// Set from the number of created coins after each build; coinTaken wins the level when it
	/// reaches zero or below.
	/// </summary>
	private int coinsToTake;

	private UnityEngine.Object playerResource;

	private UnityEngine.Object coinResource;

	private UnityEngine.Object planetResource;

	private UnityEngine.Object blackHoleResource;

	private UnityEngine.Object meteoriteSwarmResource;

	private UnityEngine.Object coinParticlesResource;

	private UnityEngine.Object indicatorResource;

	private float startTime;

	private float tmpVolume;

	private LevelModel levelToBuild;

	private bool levelWon;

	private Bounds _levelBounds;

	/// <summary>
	/// These defaults are replaced from the level bounds after every build.
	/// </summary>
	private float minDistance = 10f;

	private float maxDistance = 20f;

	private float _levelTime;

	private bool isPaused;

	/// <summary>
	/// True from reloadLevel until onCurtainHidden. It makes the rebuild skip the title and button
	/// steps, and it blocks a second reload from starting.
	/// </summary>
	private bool reloading;

	private void Start()
	{
		// The scene opens fully covered; play builds the level and the curtain is lifted once the
		// build is done.
		backgroundAdjuster.showInstant();
		curtain.showInstant();
		BeatManager.decreaseLevel();
		cameraFollowScript = Camera.main.gameObject.GetComponent<CameraFollowInGame>();
		indicatorResource = Resources.Load("Indicator");
		playerResource = Resources.Load("Player");
		coinResource = Resources.Load("GoodCoin");
		planetResource = Resources.Load("Planet");
		blackHoleResource = Resources.Load("BlackHole");
		meteoriteSwarmResource = Resources.Load("MeteoriteSwarm");
		coinParticlesResource = Resources.Load("CoinParticles");
		play();
		GameModel.Instance.exitedFromGame = true;
		NotificationCenter.defaultCenter.postNotification("NOTIFICATION_SCENE_LOADED", null);
	}

	private void Update()
	{
		handleAndroidBackButton();
		handleOutOfScope();
	}

	private void handleAndroidBackButton()
	{
		// Escape pauses on the first press. Once the level is won, or while paused, it returns to
		// the menu.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (levelWon)
			{
				backToMenu();
			}
			else if (!isPaused)
			{
				pause();
			}
			else
			{
				backToMenu();
			}
		}
	}

	public void backToEditor()
	{
		GameModel.Instance.setAudioOn(true);
		interfaceManager.hideIngameButtons();
		interfaceManager.hidePausedButtons();
		animatingCurtain = true;
		curtain.show(0.4f, 0f).setOnComplete(showEditorScene);
	}

	public void backToMenu()
	{
		GameModel.Instance.setAudioOn(true);
		interfaceManager.hideIngameButtons();
		interfaceManager.hidePausedButtons();
		animatingCurtain = true;
		curtain.show(0.4f, 0f).setOnComplete(showMenuScene);
	}

	private void showEditorScene()
	{
		animatingCurtain = false;
		Game.loadScene("EditorScene");
	}

	private void showMenuScene()
	{
		animatingCurtain = false;
		Game.loadScene("MenuScene");
	}

	public void toCreditsScene()
	{
		animatingCurtain = true;
		curtain.show(0.4f, 0f).setOnComplete(showCreditsScene);
	}

	private void showCreditsScene()
	{
		animatingCurtain = false;
		Game.loadScene("CreditsScene");
	}

	/// <summary>
	/// Time.timeScale 0 freezes scaled time and physics. The curtain is only partly shown, so the
	/// frozen level stays visible behind the pause buttons.
	/// </summary>
	public void pause()
	{
		isPaused = true;
		GameModel.Instance.setAudioOn(!isPaused);
		curtain.showWithValue(0.7f, 0.5f, 0f);
		interfaceManager.hidePauseButton();
		interfaceManager.showPausedButtons(0.3f);
		Time.timeScale = 0f;
	}

	public void resume()
	{
		isPaused = false;
		GameModel.Instance.setAudioOn(!isPaused);
		interfaceManager.hidePausedButtons();
		// timeScale stays at 0 until the curtain has finished hiding; pauseScreenHidden then ramps
		// it back up.
		curtain.hide(0.5f, 0f).setOnComplete(pauseScreenHidden);
	}

	private void pauseScreenHidden()
	{
		interfaceManager.showIngameButtons(0f);
		// setUseEstimatedTime lets this tween run while timeScale is 0. It eases timeScale from
		// its current value to 1 over 0.5 s.
		LeanTween.value(gameObject, scaleTime, Time.timeScale, 1f, 0.5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInOutSine);
	}

	private void scaleTime(float value)
	{
		Time.timeScale = value;
	}

	public void play()
	{
		loadCurrentLevel();
	}

	private void decreaseLevel()
	{
		BeatManager.decreaseLevel();
	}

	/// <summary>
	/// Every coin spawns particles and steps the sound index, even when the clip at that slot is
	/// null. For example, with 3 clips the sounds play as 0, 1, 2, 0, …
	/// </summary>
	public void coinTaken(Vector3 position)
	{
		BeatManager.increaseLevel();
		Instantiate(coinParticlesResource, position, Quaternion.identity);
		if (coinSounds.Count > 0)
		{
			if (coinSounds[coinSoundIdx] != null)
			{
				AudioSource.PlayClipAtPoint(coinSounds[coinSoundIdx], position, GameModel.Instance.effectVolume);
			}
			coinSoundIdx++;
			if (coinSoundIdx >= coinSounds.Count)
			{
				coinSoundIdx = 0;
			}
		}
		coinsToTake--;
		if (coinsToTake <= 0)
		{
			onLevelWon();
		}
	}

	/// <summary>
	/// Has no effect once the level is won. Clearing currentLevelItems stops handleOutOfScope and
	/// makes cleanLevel destroy the items at once, without fading sounds.
	/// </summary>
	public void levelFailed()
	{
		if (levelWon)
		{
			return;
		}
		GameModel.Instance.currentLevelItems = null;
		reloadLevel();
	}

	private void cleanLevel()
	{
		cameraFollowScript.stop();
		// When items exist, their sounds are faded first and destroying them is put off by 0.15 s,
		// which leaves time for the 0.1 s black-hole fade.
		if (GameModel.Instance.currentLevelItems != null)
		{
			turnOffSounds();
			LeanTween.delayedCall(0.15f, destroyLevelItems);
		}
		else
		{
			destroyLevelItems();
		}
	}

	private void turnOffSounds()
	{
		foreach (Planet planet in GameModel.Instance.currentLevelItems.planets)
		{
			// A destroyed Unity object compares equal to null, so dead entries in the lists are
			// skipped.
			if (planet != null)
			{
				planet.GetComponent<PlanetGravity>().turnOffSound();
			}
		}
		foreach (BlackHole blackHole in GameModel.Instance.currentLevelItems.blackHoles)
		{
			if (blackHole != null)
			{
				blackHole.turnOffSound(0.1f);
			}
		}
	}

	private void destroyLevelItems()
	{
		if (gameContainer != null)
		{
			// Destroy takes effect at the end of the frame, so removing children while looping
			// over them does not upset the loop.
			foreach (Transform item in gameContainer.transform)
			{
				Destroy(item.gameObject);
			}
		}
		if (indicatorContainer != null)
		{
			foreach (Transform indicator in indicatorContainer.transform)
			{
				Destroy(indicator.gameObject);
			}
		}
		Resources.UnloadUnusedAssets();
		// Runs the stored callback only after the containers have been emptied.
		cleanedLevel();
	}

	/// <summary>
	/// Returns false only for a null level. Otherwise it resets the level state and starts the
	/// curtain, and the build goes on in readyToBuildLevel.
	/// </summary>
	private bool buildLevelFromLevelModel(LevelModel level)
	{
		if (level == null)
		{
			return false;
		}
		if (!reloading)
		{
			interfaceManager.hidePausedButtons();
			interfaceManager.hideIngameButtons();
		}
		GameModel.Instance.setAudioOn(!isPaused);
		GameModel.Instance.increaseCurrentLevelStartCount();
		resetTime();
		levelToBuild = level;
		levelWon = false;
		animatingCurtain = true;
		curtain.show(0.4f, 0f).setOnComplete(readyToBuildLevel);
		return true;
	}

	private void readyToBuildLevel()
	{
		// Stored before cleanLevel is called, because destroyLevelItems may run in the same call
		// when there are no current items.
		cleanedLevelCallback = buildNewLevelAfterCleanup;
		if (!reloading)
		{
			titleLabel.text = GameModel.translate(levelToBuild.levelTitle);
			// Keeps at least 12 characters of room. A 5-character title gets 12; a 20-character
			// title gets 20.
			titleLabel.maxChars = Mathf.Max(titleLabel.text.Length, 12);
			titleLabelAdjuster.show(1f, 0f).setOnComplete(cleanLevel);
		}
		else
		{
			cleanLevel();
		}
	}

	private void cleanedLevel()
	{
		if (cleanedLevelCallback != null)
		{
			cleanedLevelCallback();
			cleanedLevelCallback = null;
		}
	}

	private void buildNewLevelAfterCleanup()
	{
		List<ItemModel> items = levelToBuild.itemModels;
		// A fresh LevelItems is set up first so that createItems fills it. gravitySeekerScript
		// comes from the HeroItemModel instance made there.
		GameModel.Instance.currentLevelItems = new LevelItems();
		createItems(items, gameContainer.transform);
		coinsToTake = GameModel.Instance.currentLevelItems.coins.Count;
		GameModel.Instance.currentLevelItems.gravitySeekerScript.planets = GameModel.Instance.currentLevelItems.planets;
		GameModel.Instance.currentLevelItems.gravitySeekerScript.coins = GameModel.Instance.currentLevelItems.coins;
		GameModel.Instance.currentLevelItems.gravitySeekerScript.blackHoles = GameModel.Instance.currentLevelItems.blackHoles;
		cameraFollowScript.refocus(GameModel.Instance.currentLevelItems.gravitySeekerScript.transform);
		_levelBounds = cameraFollowScript.getLevelBounds();
		// The thresholds scale with the level's size. For bounds of 30×18, minDistance is 40 and
		// maxDistance is 55.
		minDistance = Mathf.Max(_levelBounds.size.x, _levelBounds.size.y) + 10f;
		maxDistance = Mathf.Max(_levelBounds.size.x, _levelBounds.size.y) + 25f;
		animatingCurtain = true;
		if (!reloading)
		{
			// On a first load the curtain lifts slowly after a 1.1 s delay while the title fades
			// out. A retry lifts it quickly.
			curtain.hide(1f, 1.1f).setOnComplete(onCurtainHidden);
			titleLabelAdjuster.hide(1.2f, 1f);
		}
		else
		{
			curtain.hide(0.3f, 0.2f).setOnComplete(onCurtainHidden);
		}
	}

	private void onCurtainHidden()
	{
		// Undoes any pause and restarts the clock, so time spent under the curtain is not counted
		// as level time.
		Time.timeScale = 1f;
		isPaused = false;
		animatingCurtain = false;
		resetTime();
		if (!reloading)
		{
			interfaceManager.showIngameButtons(0f);
		}
		reloading = false;
	}

	private void resetTime()
	{
		_levelTime = 0f;
		startTime = Time.timeSinceLevelLoad;
	}

	private void stopTime()
	{
		_levelTime = Time.timeSinceLevelLoad - startTime;
	}

	/// <summary>
	/// Indicators live under indicatorContainer, so destroyLevelItems clears them along with the
	/// level. They draw with interfaceCamera.
	/// </summary>
	private void addIndicatorForObject(GameObject obj, bool isPlanet)
	{
		GameObject indicatorObject = (GameObject)Instantiate(indicatorResource);
		Indicator indicator = indicatorObject.GetComponent<Indicator>();
		if (isPlanet)
		{
			indicator.usePlanetMode();
		}
		else
		{
			indicator.useCoinMode();
		}
		indicator.transform.parent = indicatorContainer.transform;
		indicator.target = obj.transform;
		indicator.cameraToUse = interfaceCamera;
	}

	/// <summary>
	/// Recursive, and matches exact runtime types, so subclasses of these models do not match. Each
	/// model makes at most one object. A model of an unmatched type makes nothing, and its children
	/// are skipped. Resources named in components are placed at the item's x and y with their own
	/// prefab z. They are parented to the same parent as the item, not to the item, so they do not
	/// follow it.
	/// </summary>
	private void createItems(List<ItemModel> items, Transform parent)
	{
		LevelItems levelItems = GameModel.Instance.currentLevelItems;
		foreach (ItemModel item in items)
		{
			GameObject itemObject = null;
			if (item.GetType() == typeof(HeroItemModel))
			{
				itemObject = (GameObject)Instantiate(playerResource);
				levelItems.gravitySeekerScript = itemObject.GetComponent<GravitySeeker>();
			}
			if (item.GetType() == typeof(CoinItemModel))
			{
				itemObject = (GameObject)Instantiate(coinResource);
				addIndicatorForObject(itemObject, isPlanet: false);
				levelItems.coins.Add(itemObject);
			}
			if (item.GetType() == typeof(PlanetItemModel))
			{
				PlanetItemModel planetItemModel = (PlanetItemModel)item;
				itemObject = (GameObject)Instantiate(planetResource);
				addIndicatorForObject(itemObject, isPlanet: true);
				PlanetGravity planetGravity = itemObject.GetComponent<PlanetGravity>();
				planetGravity.setActive(planetItemModel.active);
				planetGravity.setSize(planetItemModel.size);
				PlanetButton planetButton = itemObject.AddComponent<PlanetButton>();
				planetButton.activateSound = planetActivateSound;
				planetButton.deactivateSound = planetDeactivateSound;
				levelItems.planets.Add(planetGravity);
				cameraFollowScript.addObject(itemObject.transform);
				PlanetCreator planetCreator = (PlanetCreator)itemObject.GetComponentInChildren(typeof(PlanetCreator));
				planetCreator.model = planetItemModel;
				planetCreator.generateTexture();
				if (planetItemModel.planetMode == PlanetMode.striped)
				{
					// Striped planets get a random tilt and a fixed −90° turn about z.
					itemObject.transform.Rotate(UnityEngine.Random.Range(-25f, 25f), UnityEngine.Random.Range(-15f, 15f), -90f);
				}
			}
			if (item.GetType() == typeof(BlackHoleItemModel))
			{
				itemObject = (GameObject)Instantiate(blackHoleResource);
				BlackHole blackHole = itemObject.GetComponent<BlackHole>();
				blackHole.model = (BlackHoleItemModel)item;
				blackHole.scaleBlackHole();
				levelItems.blackHoles.Add(blackHole);
				cameraFollowScript.addObject(itemObject.transform);
			}
			if (item.GetType() == typeof(MeteoriteSwarmItemModel))
			{
				MeteoriteSwarmItemModel meteoriteModel = (MeteoriteSwarmItemModel)item;
				itemObject = (GameObject)Instantiate(meteoriteSwarmResource);
				MeteoriteSwarm meteoriteSwarm = itemObject.GetComponent<MeteoriteSwarm>();
				meteoriteSwarm.model = meteoriteModel;
				levelItems.meteoriteSwarms.Add(meteoriteSwarm);
			}
			if (item.GetType() == typeof(GroupItemModel))
			{
				itemObject = new GameObject();
			}
			if (itemObject != null)
			{
				itemObject.transform.parent = parent;
				itemObject.transform.localPosition = new Vector2(item.position.x, item.position.y);
				foreach (string component in item.components)
				{
					GameObject componentObject = (GameObject)Instantiate(Resources.Load(component));
					if (componentObject != null)
					{
						Vector3 localPosition = itemObject.transform.localPosition;
						localPosition.z = componentObject.transform.localPosition.z;
						componentObject.transform.parent = parent;
						componentObject.transform.localPosition = localPosition;
					}
				}
				applyBehaviours(itemObject, item);
				// Children are built under this item's transform, so their positions are local to
				// it.
				createItems(item.children, itemObject.transform);
			}
		}
		GameModel.Instance.currentLevelItems = levelItems;
	}

	/// <summary>
	/// First pass: each behaviour is linked to its successor by index, and a negative index means
	/// none. All links exist before any behaviour starts. Second pass: an ItemBehaviour is added
	/// for every behaviour flagged applyOnStart.
	/// </summary>
	private void applyBehaviours(GameObject obj, ItemModel model)
	{
		for (int i = 0; i < model.behaviours.Count; i++)
		{
			BehaviourModel behaviourModel = model.behaviours[i];
			if (behaviourModel.nextBehaviourModelIndex >= 0)
			{
				behaviourModel.nextBehaviour = model.behaviours[behaviourModel.nextBehaviourModelIndex];
			}
		}
		foreach (BehaviourModel behaviour in model.behaviours)
		{
			if (behaviour.applyOnStart)
			{
				ItemBehaviour itemBehaviour = obj.AddComponent<ItemBehaviour>();
				itemBehaviour.performWithModel(behaviour);
			}
		}
	}

	private void onLevelWon()
	{
		// The clock is stopped first, so the recorded time leaves out the win curtain.
		stopTime();
		interfaceManager.hidePauseButton();
		levelWon = true;
		GravitySeeker gravitySeekerScript = GameModel.Instance.currentLevelItems.gravitySeekerScript;
		PlayerEmotions playerEmotions = gravitySeekerScript.GetComponent<PlayerEmotions>();
		playerEmotions.setLookTarget(interfaceManager.nextLevelButton.transform);
		Statistics statistics = gravitySeekerScript.GetComponent<Statistics>();
		GameModel.Instance.setCurrentLevelWon(statistics.getDistanceTravelled(), getLevelTime());
		animatingCurtain = true;
		curtain.show(0.3f, 0.6f).setOnComplete(onWonCurtainReady);
	}

	private void onWonCurtainReady()
	{
		// Switches the cleanup outcome to the win screen instead of building a new level.
		cleanedLevelCallback = onLevelCleanedAfterWon;
		cleanLevel();
	}

	private void onLevelCleanedAfterWon()
	{
		interfaceManager.showWonButtons();
	}

	private void loadNextLevel()
	{
		interfaceManager.hideNextLevelButton();
		interfaceManager.hidePausedMenuButton();
		// A test game goes back to the editor. Otherwise the next level is built, or, at the end
		// of the chapter, the menu is loaded with didFinishChapter set.
		if (GameModel.Instance.isTestGame())
		{
			Game.loadScene("EditorScene");
		}
		else if (GameModel.Instance.hasNextLevel())
		{
			GameModel.Instance.nextLevel();
			if (!buildLevelFromLevelModel(GameModel.Instance.getCurrentLevelModel()))
			{
				Debug.LogError("[GameController] Level konnte nicht erstellt werden.");
			}
		}
		else
		{
			GameModel.Instance.didFinishChapter = true;
			Game.loadScene("MenuScene");
		}
	}

	private void reloadLevel()
	{
		// Ignored while a reload is already in progress, for example when handleOutOfScope fails
		// again on the next frame.
		if (!reloading)
		{
			isPaused = false;
			interfaceManager.hideNextLevelButton();
			GameModel.Instance.setAudioOn(!isPaused);
			GameModel.Instance.increaseCurrentLevelRetryCount();
			reloading = true;
			loadCurrentLevel();
		}
	}

	private void loadCurrentLevel()
	{
		interfaceManager.hidePausedButtons();
		// Clears any pause state and ramps timeScale back to 1 before the build begins.
		pauseScreenHidden();
		LevelModel levelModel = GameModel.Instance.getCurrentLevelModel();
		if (levelModel == null)
		{
			// With no current level, it falls back to the first level of the chapter at index 1,
			// without raising the level count.
			ChapterModel chapterModel = GameModel.Instance.chapters[1];
			levelModel = chapterModel.levels[0];
			GameModel.Instance.setCurrentLevelModel(levelModel, increaseLevelCount: false);
		}
		buildLevelFromLevelModel(levelModel);
	}

	public List<BlackHole> getBlackHoles()
	{
		return GameModel.Instance.currentLevelItems.blackHoles;
	}

	/// <summary>
	/// Darkness rises linearly from minDistance to maxDistance. With 40 and 55, a distance of 47.5
	/// gives 0.5. Beyond 55 it is clamped to 1 and the level fails. The reload then sets
	/// animatingCurtain, which stops further checks.
	/// </summary>
	private void handleOutOfScope()
	{
		if (GameModel.Instance.currentLevelItems != null && !animatingCurtain && GameModel.Instance.currentLevelItems.gravitySeekerScript != null && !isPaused)
		{
			float distance = Vector3.Distance(GameModel.Instance.currentLevelItems.gravitySeekerScript.transform.position, _levelBounds.center);
			if (distance < minDistance)
			{
				curtain.adjustColor(0f);
				return;
			}
			float darkness = (distance - minDistance) / (maxDistance - minDistance);
			if (darkness > 1f)
			{
				darkness = 1f;
				levelFailed();
			}
			curtain.adjustColor(darkness);
		}
	}

	/// <summary>
	/// While paused it returns the time running since the last reset. Otherwise it returns the
	/// value frozen by stopTime, which is 0 until the level is won.
	/// </summary>
	public float getLevelTime()
	{
		if (isPaused)
		{
			return Time.timeSinceLevelLoad - startTime;
		}
		return _levelTime;
	}
}
