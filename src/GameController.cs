using System;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
	private Action cleanedLevelCallback;

	[SerializeField]
	private List<AudioClip> coinSounds;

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

	private bool animatingCurtain;

	private CameraFollowInGame cameraFollowScript;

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

	private float minDistance = 10f;

	private float maxDistance = 20f;

	private float _levelTime;

	private bool isPaused;

	private bool reloading;

	private void Start()
	{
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
		curtain.hide(0.5f, 0f).setOnComplete(pauseScreenHidden);
	}

	private void pauseScreenHidden()
	{
		interfaceManager.showIngameButtons(0f);
		LeanTween.value(base.gameObject, scaleTime, Time.timeScale, 1f, 0.5f).setUseEstimatedTime(useEstimatedTime: true).setEase(LeanTweenType.easeInOutSine);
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

	public void coinTaken(Vector3 position)
	{
		BeatManager.increaseLevel();
		UnityEngine.Object.Instantiate(coinParticlesResource, position, Quaternion.identity);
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
			if (planet != null)
			{
				PlanetGravity component = planet.GetComponent<PlanetGravity>();
				component.turnOffSound();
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
			foreach (Transform item in gameContainer.transform)
			{
				UnityEngine.Object.Destroy(item.gameObject);
			}
		}
		if (indicatorContainer != null)
		{
			foreach (Transform item2 in indicatorContainer.transform)
			{
				UnityEngine.Object.Destroy(item2.gameObject);
			}
		}
		Resources.UnloadUnusedAssets();
		cleanedLevel();
	}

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
		cleanedLevelCallback = buildNewLevelAfterCleanup;
		if (!reloading)
		{
			titleLabel.text = GameModel.translate(levelToBuild.levelTitle);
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
		GameModel.Instance.currentLevelItems = new LevelItems();
		createItems(items, gameContainer.transform);
		coinsToTake = GameModel.Instance.currentLevelItems.coins.Count;
		GameModel.Instance.currentLevelItems.gravitySeekerScript.planets = GameModel.Instance.currentLevelItems.planets;
		GameModel.Instance.currentLevelItems.gravitySeekerScript.coins = GameModel.Instance.currentLevelItems.coins;
		GameModel.Instance.currentLevelItems.gravitySeekerScript.blackHoles = GameModel.Instance.currentLevelItems.blackHoles;
		cameraFollowScript.refocus(GameModel.Instance.currentLevelItems.gravitySeekerScript.transform);
		_levelBounds = cameraFollowScript.getLevelBounds();
		minDistance = Mathf.Max(_levelBounds.size.x, _levelBounds.size.y) + 10f;
		maxDistance = Mathf.Max(_levelBounds.size.x, _levelBounds.size.y) + 25f;
		animatingCurtain = true;
		if (!reloading)
		{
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

	private void addIndicatorForObject(GameObject obj, bool isPlanet)
	{
		GameObject obj2 = (GameObject)UnityEngine.Object.Instantiate(indicatorResource);
		Indicator component = obj2.GetComponent<Indicator>();
		if (isPlanet)
		{
			component.usePlanetMode();
		}
		else
		{
			component.useCoinMode();
		}
		component.transform.parent = indicatorContainer.transform;
		component.target = obj.transform;
		component.cameraToUse = interfaceCamera;
	}

	private void createItems(List<ItemModel> items, Transform parent)
	{
		LevelItems levelItems = GameModel.Instance.currentLevelItems;
		foreach (ItemModel item in items)
		{
			GameObject gameObject = null;
			if (item.GetType() == typeof(HeroItemModel))
			{
				gameObject = (GameObject)UnityEngine.Object.Instantiate(playerResource);
				levelItems.gravitySeekerScript = gameObject.GetComponent<GravitySeeker>();
			}
			if (item.GetType() == typeof(CoinItemModel))
			{
				gameObject = (GameObject)UnityEngine.Object.Instantiate(coinResource);
				addIndicatorForObject(gameObject, isPlanet: false);
				levelItems.coins.Add(gameObject);
			}
			if (item.GetType() == typeof(PlanetItemModel))
			{
				PlanetItemModel planetItemModel = (PlanetItemModel)item;
				gameObject = (GameObject)UnityEngine.Object.Instantiate(planetResource);
				addIndicatorForObject(gameObject, isPlanet: true);
				PlanetGravity component = gameObject.GetComponent<PlanetGravity>();
				component.setActive(planetItemModel.active);
				component.setSize(planetItemModel.size);
				PlanetButton planetButton = gameObject.AddComponent<PlanetButton>();
				planetButton.activateSound = planetActivateSound;
				planetButton.deactivateSound = planetDeactivateSound;
				levelItems.planets.Add((Planet)component);
				cameraFollowScript.addObject(gameObject.transform);
				PlanetCreator planetCreator = (PlanetCreator)gameObject.GetComponentInChildren(typeof(PlanetCreator));
				planetCreator.model = planetItemModel;
				planetCreator.generateTexture();
				if (planetItemModel.planetMode == PlanetMode.striped)
				{
					gameObject.transform.Rotate(UnityEngine.Random.Range(-25f, 25f), UnityEngine.Random.Range(-15f, 15f), -90f);
				}
			}
			if (item.GetType() == typeof(BlackHoleItemModel))
			{
				gameObject = (GameObject)UnityEngine.Object.Instantiate(blackHoleResource);
				BlackHole component2 = gameObject.GetComponent<BlackHole>();
				component2.model = (BlackHoleItemModel)item;
				component2.scaleBlackHole();
				levelItems.blackHoles.Add(component2);
				cameraFollowScript.addObject(gameObject.transform);
			}
			if (item.GetType() == typeof(MeteoriteSwarmItemModel))
			{
				MeteoriteSwarmItemModel meteoriteModel = (MeteoriteSwarmItemModel)item;
				gameObject = (GameObject)UnityEngine.Object.Instantiate(meteoriteSwarmResource);
				MeteoriteSwarm component3 = gameObject.GetComponent<MeteoriteSwarm>();
				component3.model = meteoriteModel;
				levelItems.meteoriteSwarms.Add(component3);
			}
			if (item.GetType() == typeof(GroupItemModel))
			{
				gameObject = new GameObject();
			}
			if (gameObject != null)
			{
				gameObject.transform.parent = parent;
				gameObject.transform.localPosition = new Vector2(item.position.x, item.position.y);
				foreach (string component4 in item.components)
				{
					GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(component4));
					if (gameObject2 != null)
					{
						Vector3 localPosition = gameObject.transform.localPosition;
						localPosition.z = gameObject2.transform.localPosition.z;
						gameObject2.transform.parent = parent;
						gameObject2.transform.localPosition = localPosition;
					}
				}
				applyBehaviours(gameObject, item);
				createItems(item.children, gameObject.transform);
			}
		}
		GameModel.Instance.currentLevelItems = levelItems;
	}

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
		stopTime();
		interfaceManager.hidePauseButton();
		levelWon = true;
		GravitySeeker gravitySeekerScript = GameModel.Instance.currentLevelItems.gravitySeekerScript;
		PlayerEmotions component = gravitySeekerScript.GetComponent<PlayerEmotions>();
		component.setLookTarget(interfaceManager.nextLevelButton.transform);
		Statistics component2 = gravitySeekerScript.GetComponent<Statistics>();
		GameModel.Instance.setCurrentLevelWon(component2.getDistanceTravelled(), getLevelTime());
		animatingCurtain = true;
		curtain.show(0.3f, 0.6f).setOnComplete(onWonCurtainReady);
	}

	private void onWonCurtainReady()
	{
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
		pauseScreenHidden();
		LevelModel levelModel = GameModel.Instance.getCurrentLevelModel();
		if (levelModel == null)
		{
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

	private void handleOutOfScope()
	{
		if (GameModel.Instance.currentLevelItems != null && !animatingCurtain && !(GameModel.Instance.currentLevelItems.gravitySeekerScript == null) && !isPaused)
		{
			float num = Vector3.Distance(GameModel.Instance.currentLevelItems.gravitySeekerScript.transform.position, _levelBounds.center);
			if (num < minDistance)
			{
				curtain.adjustColor(0f);
				return;
			}
			float num2 = (num - minDistance) / (maxDistance - minDistance);
			if (num2 > 1f)
			{
				num2 = 1f;
				levelFailed();
			}
			curtain.adjustColor(num2);
		}
	}

	public float getLevelTime()
	{
		if (isPaused)
		{
			return Time.timeSinceLevelLoad - startTime;
		}
		return _levelTime;
	}
}
