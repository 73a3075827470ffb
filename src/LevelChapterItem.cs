/*
 * Chapter entry in the level menu. setChapter decides from the previous chapter's completion
 * whether this one is unlocked, sets the title, instantiates one LevelItem per level under
 * levelContainer and precomputes a scattered ring position for each. setActive then fades the
 * rings, centre and title or lock, and tweens the level items out to those positions or back to
 * the centre. A LevelItem click reaches levelItemSelected, which saves the chapter and level as
 * current. setChapter must run before setActive, which reads levelItems and positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelChapterItem : ChapterItem {

    public ColorAdjuster center;
    public tk2dTextMesh chapterNumber;    
    public tk2dTextMesh lockChapterNumber;
    public ColorAdjuster chapterNumberColorAdjuster;
    public ColorAdjuster lockChapterNumberColorAdjuster;
    public ColorAdjuster lockSprite;
    public GameObject levelContainer;
    public List<ColorAdjuster> rings;

    private List<LevelItem> levelItems;
    private List<Vector3> positions;
    private bool isActive = false;
    private bool isUnlocked = false;

    public LevelChapterItem() {}

    public List<Vector3> getPositions() {
        return positions;
    }

    /// <summary>
    /// Receives the level index sent upward by LevelItem.itemSelected; page serves as the chapter
    /// index.
    /// </summary>
    public void levelItemSelected(int levelIndex) {
        GameModel.Instance.setCurrentChapterIndex(page);
        GameModel.Instance.setCurrentLevelIndex(levelIndex);
        GameModel.Instance.saveSettings();
    }

    public override void setChapter(ChapterModel model, int page) {
        base.setChapter(model, page);
        isUnlocked = true;

        // update chapter number
        if (page > 0) {
            ChapterModel cmodel = GameModel.Instance.chapters[this.page-1];
            isUnlocked = cmodel.isCompleted();            
            string titleBase = string.Format("{0} {1}.", GameModel.translate("menu_chapter"), page.toRomanString());
            if (isUnlocked) {
                chapterNumber.text = titleBase;     
            } else {
                chapterNumber.text = string.Empty;
                lockChapterNumber.text = titleBase;
            }
        }

        // create items
        levelItems = new List<LevelItem>();
        if (model != null) {

            // prepare level items
            bool shouldBeNextLevel = false;
            int numberOfWonLevels = model.getNumberOfCompletedLevels();
            var resObj = Resources.Load("LevelItem");
            for (int i=0; i < model.levels.Count; i++) { 
                GameObject go = (GameObject)Instantiate(resObj);
                go.transform.parent = levelContainer.transform;
                
                LevelModel levelModel = model.levels[i];
                var li = go.GetComponent<LevelItem>();
                li.levelIndex = i;
                // Only the first level not already won is flagged as next; levels after it are
                // cleared, and won levels before it get no call.
                if (!shouldBeNextLevel) {
                    if (!levelModel.wasAlreadyWon()) {
                        shouldBeNextLevel = true;
                        li.setIsNextLevel(true);                                            
                    }    
                } else {
                    li.setIsNextLevel(false);                                        
                }

                // In an unlocked chapter a level stays locked while fewer levels are won than it
                // requires: 3 won with requiredWonGames 4 is locked.
                if (isUnlocked) {
                    li.setLocked(numberOfWonLevels < levelModel.requiredWonGames);
                } else {
                    li.setLocked(true);
                }                                
                li.setLevelModel(levelModel);
                levelItems.Add(li);
            }            

            // generate positions
            positions = new List<Vector3>();                        
            float variation = -Mathf.PI/36;
            float variationRange = Mathf.PI/18;
            float minRadius = 4.5f;
            float maxRadius = 7.25f;
            int helper = 0;            
            // Radii alternate max and min, starting at max; with an odd count the middle index
            // repeats its neighbour's radius so the pattern still alternates across the wrap: 5
            // items give max, min, min, max, min.
            bool hasMiddleRadius = (levelItems.Count % 2 != 0);
            for (int i=0; i < levelItems.Count; i++) { 
                Vector3 position = Vector3.zero;
                float radius = minRadius;
                // Items are spaced evenly around the circle; sin for x and cos for y put angle 0
                // at the top and run clockwise, with a jitter of -5 to +10 degrees and a radius up
                // to 0.2 shorter.
                float angle = (2 * Mathf.PI * i / levelItems.Count);
                if (hasMiddleRadius && i == Mathf.Floor(levelItems.Count/2)) {
                    helper++;
                }
                if (helper % 2 == 0) { 
                    radius = maxRadius;
                }
                radius -= Random.Range(0f, 0.2f);
                helper++;

                angle += Random.Range(variation, variationRange);
                position.x = Mathf.Sin(angle) * radius;
                position.y = Mathf.Cos(angle) * radius;
                positions.Add(position);
            }
        }
    }

    public override void setActive(bool active) {
        // wasActive makes rings and level items show or hide only on a real state change, while
        // moves are issued every call.
        bool wasActive = isActive;
        isActive = active;
        bool shouldShowChildren = true;
        ChapterModel prevChapter = null;
        if (page > 0) {
            prevChapter = GameModel.Instance.chapters[page-1];
        }
        // Level items of a chapter whose previous chapter is incomplete are neither shown nor
        // moved.
        if (prevChapter != null && !prevChapter.isCompleted()) {
            shouldShowChildren = false;
        }
        
        for (int i=0; i < rings.Count; i++) {
            if (active) {
                if (!wasActive) {
                    rings[i].show(0.4f, i * 0.05f);   
                }
            } else {
                if (wasActive) {
                    rings[i].hide(0.3f, (rings.Count - i - 1) * 0.1f);                    
                }
            }
        }
        
        float time = 0.4f;
        LeanTweenType easeType;
        if (active) {            
            center.show(0.4f, 0f);
            if (isUnlocked) {
                chapterNumberColorAdjuster.show(0.4f, 0f);
            } else {
                lockSprite.show(0.4f, 0f);
                lockChapterNumberColorAdjuster.show(0.4f, 0f);                
            }            
            easeType = LeanTweenType.easeOutBack;
        } else {
            chapterNumberColorAdjuster.hide(0.2f, 0f);  
            lockChapterNumberColorAdjuster.hide(0.2f, 0f);
            lockSprite.hide(0.2f, 0f);
            center.hide(0.2f, 0f);
            easeType = LeanTweenType.easeInBack;
            time = 0.15f;
        }            
        
        if (shouldShowChildren) {
            for (int i=0; i < levelItems.Count; i++) { 
                LevelItem li = levelItems[i];
                Vector3 position = Vector3.zero;
                float delay = Random.Range(0f, 0.15f);
                if (active) {             
                    if (!wasActive) {
                        li.show();
                    }
                    position = positions[i];                
                } else {
                    if (wasActive) {
                        li.hide();
                    }
                }                
                // Cancels any running move so the new one, to positions[i] when active or back to
                // zero when not, takes over; each item gets its own random delay of up to 0.15 s.
                LeanTween.cancel(li.gameObject);
                LeanTween.moveLocal(li.gameObject, position, time).setEase(easeType).setDelay(delay);
            }     
        }   
    }
}
