/*
 * Plays a scripted intro: stars appear, the title shows, the stars pulse and fly out, star 0 moves
 * the pager to page 1 and bursts into coins over the chapter 1 level positions, and then that
 * chapter item is activated. Steps are chained through tween completions and delayed calls.
 * menuStars, filled by addStars, is shared by every step and indexed by star number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StoryManager : MonoBehaviour
{
	public Action storyEndCallback;
	public Vector2[] starPositions;
	public List<ChapterItem> chapterItems;
	public PagedDragHandler dragHandler;
	public GravitySeeker hero;
	public PlayerEmotions heroEmotions;
	public GameObject container;
	public SpriteColorAdjuster gameTitle;
	public TextureColorAdjuster backgroundAdjuster;
	List<GameObject> menuStars;
	
	public void startStory()
	{
		addStars();
		
		heroEmotions.setIgnoreFinger(true);
		heroEmotions.setHappy(true);
		heroEmotions.forceNewLookTarget();
		// Hooked here and cleared in onMovedToPage, so only the first completed page move
		// continues the story.
		dragHandler.didMoveToPageCallback = onMovedToPage;
		heroEmotions.setNewTargetInterval(1.2f);
		heroEmotions.mouthScript.laugh();
		
		gameTitle.show(4.0f, 0.0f).setOnComplete(moveAwayStars);
	}
	
	void moveAwayStars()
	{
		for (int i = 0; i < menuStars.Count; i++)
		{
			BeatManager.increaseLevel();
			
			GameObject obj = menuStars[i];
			
			float scale = UnityEngine.Random.Range(0.5f, 0.7f);
			
			// Delays run in reverse index order, e.g. three stars get 0.6, 0.4 and 0.2 seconds, so
			// the last star starts first; the index goes to moveStar once the pulses finish.
			LeanTween.scale(obj, new Vector3(scale, scale, scale), 0.9f).setEase(LeanTweenType.easeInOutSine).setRepeat(5).setLoopPingPong().setOnComplete(moveStar).setOnCompleteParam(i).setDelay((menuStars.Count - i) * 0.2f);
		}
		
		backgroundAdjuster.showWithValue(0.1f, 1.9f);
		
		gameTitle.hide(1.8f, 1.2f).setEase(LeanTweenType.easeInOutSine);
	}
	
	void showFirstPage()
	{
		dragHandler.showPage(1, 1.2f);
	}
	
	void onMovedToPage(int page)
	{
		// Cleared first so later page moves don't restart the implosion.
		dragHandler.didMoveToPageCallback = null;
		
		GameObject obj = menuStars[0];
		
		LeanTween.cancel(obj);
		float scale = 1.3f;
		LeanTween.scale(obj, new Vector3(scale, scale, scale), 0.3f).setEase(LeanTweenType.easeInOutSine).setOnComplete(implode);
	}
	
	void implode()
	{
		GameObject obj = menuStars[0];
		LeanTween.scale(obj, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInSine).setDelay(0.3f).setOnComplete(onImploded);
	}
	
	void onImploded()
	{
		GameObject obj = menuStars[0];
		
		UnityEngine.Object asset = Resources.Load("GoodCoin");
		// Coins are counted per level of chapter 1, and chapterItems[1] gives one position per
		// level by index, so it needs at least as many positions as that chapter has levels.
		ChapterModel chapterModel = GameModel.Instance.chapters[1];
		
		LevelChapterItem chapterItem = (LevelChapterItem)chapterItems[1];
		
		for (int i = 0; i < chapterModel.levels.Count; i++)
		{
			LevelModel level = chapterModel.levels[i];
			
			int numberOfCoins = 0;
			
			foreach (ItemModel item in level.itemModels)
			{
				if (item.GetType() == typeof(CoinItemModel))
					numberOfCoins++;
			}
			
			float minRndDegree = -5/180.0f * Mathf.PI;
			float maxRndDegree = 10/180.0f * Mathf.PI;
			
			
			Vector3 origPos = chapterItem.getPositions()[i];
			// Star 0 was sent to (positionForPage(1), 0) in moveStar, so this shifts the level
			// positions to page 1's offset.
			origPos.x += obj.transform.localPosition.x;
			
			//Instantiate coins
			for (int j = 0; j < numberOfCoins; j++)
			{
				GameObject coin = (GameObject)Instantiate(asset);
				coin.transform.parent = container.transform;
				coin.transform.position = obj.transform.position;
				
				Vector3 coinPos = origPos;
				float radius = 1.0f;
				
				// Coins spread evenly round a circle of radius 1 with a random jitter of -5 to +10
				// degrees, e.g. 4 coins sit near 0, 90, 180 and 270 degrees.
				float degree = 2*Mathf.PI * j / numberOfCoins;
				degree += UnityEngine.Random.Range(minRndDegree, maxRndDegree);
				coinPos.x += Mathf.Cos(degree) * radius;
				coinPos.y += Mathf.Sin(degree) * radius;
				
				float duration = UnityEngine.Random.Range(0.8f, 1.2f);
				
				// These return tweens wait 0.8 to 1.2 seconds, longer than the 0.2 second burst
				// below, so each coin flies out first and then shrinks back into origPos.
				LeanTween.moveLocal(coin, origPos, 0.4f + duration).setDelay(duration).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale(coin, Vector3.zero, 0.4f + duration).setDelay(duration).setEase(LeanTweenType.easeInOutSine);
				
				LeanTween.moveLocal(coin, coinPos, 0.2f).setOnComplete(hideFragment).setOnCompleteParam(coin);
			}
		}
		
		LeanTween.delayedCall(0.4f, activateChapter);
	}
	
	void hideFragment(object obj)
	{
		GameObject coin = (GameObject)obj;
		
		SpriteColorAdjuster adjuster = coin.transform.GetComponentInChildren<SpriteColorAdjuster>();
		adjuster.hide(0.4f, 0.8f);
	}
	
	void activateChapter()
	{
		LevelChapterItem item = (LevelChapterItem)chapterItems[1];
		item.setActive(true);
		
		LeanTween.delayedCall(0.6f, onStoryEnd);
	}
	
	void onStoryEnd()
	{
		heroEmotions.setIgnoreFinger(false);
		
		if (storyEndCallback != null)
			storyEndCallback();
	}
	
	void moveStar(object obj)
	{
		int x = (int)obj;
		GameObject star = menuStars[x];
		
		heroEmotions.setNewTargetInterval(2.2f);
		heroEmotions.setHappy(false);
		heroEmotions.setLookTarget(star.transform);
		heroEmotions.mouthScript.cry();
		
		
		float duration = UnityEngine.Random.Range(1.2f, 1.6f);
		
		// Star x travels to distance positionForPage(x + 1), clamped to the last page, at angle
		// x/starPositions.Length of a full turn; star 0 goes straight along +x.
		float length = dragHandler.positionForPage(x + 1);
		
		float radians = x * 2.0f * Mathf.PI / starPositions.Length;
		
		Vector2 to = new Vector2(Mathf.Cos(radians) * length, Mathf.Sin(radians) * length);
		LTDescr descr = LeanTween.moveLocal(star, to, duration).setOnComplete(onStarMoved).setOnCompleteParam(x);
		
		descr.setEase(LeanTweenType.easeInOutSine);
		
		// Only star 0 keeps pulsing and moves the pager, whose completion reaches onMovedToPage.
		if (x == 0)
		{
			float scale = 1.0f;
			LeanTween.scale(star, new Vector3(scale, scale, scale), 1.2f).setEase(LeanTweenType.easeInOutSine).setRepeat(-1).setLoopPingPong();
			showFirstPage();
		}
	}
	
	void onStarMoved(object obj)
	{
		int id = (int)obj;
		GameObject star = menuStars[id];
		
		// Star 0 is kept because onMovedToPage, implode and onImploded still use it.
		if (id != 0)
			Destroy(star);
	}
	
	void addStars()
	{
		menuStars = new List<GameObject>();
		
		UnityEngine.Object starAsset = Resources.Load("MenuStar");
		
		for (int i = 0; i < starPositions.Length; i++)
		{
			GameObject starObj = (GameObject)Instantiate(starAsset);
			starObj.transform.parent = container.transform;
			starObj.transform.localPosition = starPositions[i];
			
			MenuStar star = starObj.GetComponent<MenuStar>();
			star.spriteAdjuster.showInstant();
			
			menuStars.Add(starObj);
			
			heroEmotions.addLookTarget(starObj.transform);
		}
	}
}
