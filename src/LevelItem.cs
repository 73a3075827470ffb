/*
 * One level button in a chapter. Start randomises its look once, setLocked and setIsNextLevel set
 * its state, and show uses that state to pick the padlock, play or star status and the background
 * sprite, then fades them in. show waits for setLevelModel if it is called before a model exists.
 * itemSelected reports the level upward only when the item is unlocked and shown.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour {

    public int levelIndex;
        
    [SerializeField]
    private TextColorAdjuster levelName;    
    [SerializeField]
    private SpriteColorAdjuster background;
    [SerializeField]
    private SpriteColorAdjuster status;
    [SerializeField]
    private SpriteColorAdjuster border;

    private LevelModel model;

    private bool isLocked;
    private bool shouldShow;    
    private bool isNextLevel;
    private bool isActive;

    /// <summary>
    /// backgroundScales and borders are read with the same random index, so they must stay equal in
    /// length and in matching order.
    /// </summary>
    private readonly float[] backgroundScales = new float[] { 0.667f, 0.75f, 0.833f, 0.9167f };
    private readonly string[] borders = new string[] { "level-unlocked-ring80", "level-unlocked-ring90", "level-unlocked-ring100", "level-unlocked-ring110" };
    private readonly string[] states = new string[] { "level-locked-padlock", "level-unlocked-play", "level-unlocked-star" };
    private readonly string[] backgrounds = new string[] { "level-unlocked-background", "level-locked-background" };

    public LevelItem() {}

    void Start() {
        // add some randomness to the levels
        status.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-10f, 10f)));

        int bgIndex = Random.Range(0, backgroundScales.Length);
        float bgScale = backgroundScales[bgIndex];
        background.gameObject.transform.localScale = new Vector3(bgScale, bgScale, bgScale);            

        border.getSprite().spriteId = border.getSprite().GetSpriteIdByName(borders[bgIndex]);

        float randomAngle = Random.Range(-Mathf.PI, Mathf.PI);
        // Keeps the status badge just outside the background: scale 0.75 gives distance 1.26, at a
        // random angle.
        float statusDistance = (1.6f * bgScale) + 0.06f;
        status.transform.localPosition = new Vector3(Mathf.Cos(randomAngle) * statusDistance, 
                                                     Mathf.Sin(randomAngle) * statusDistance, 
                                                     0);        
    }

    public void show() {
        // Called before setLevelModel: remember the request and let setLevelModel replay it.
        if (model == null) {
            shouldShow = true;
            return;
        }
                
        float delay = Random.Range(0.1f, 0.2f);
        float time = Random.Range(0.4f, 0.6f);
        bool wasAlreadyWon = model.wasAlreadyWon();

        if (GameModel.UNLOCK_ALL_LEVELS) {
            isLocked = false;
        }

        // stateIndex picks from states: 0 padlock when locked, 2 star when won, 1 play for the
        // next level, and -1 hides the status for other unlocked levels.
        int stateIndex = -1;
        int backgroundIndex = 0;      
        if (isLocked) {
            border.hide(0.2f, 0f);
            // Index 1 of backgrounds is the locked background.
            backgroundIndex = 1;            
            stateIndex = 0;            
            levelName.showWithValue(0.3f, time, delay);          
        } else {
            border.show(0.4f, 0f);
            if (wasAlreadyWon) {
                stateIndex = 2;
            } else if (isNextLevel) {
                stateIndex = 1;
            }            
            levelName.show(time, delay);
        }             

        // The displayed number is one-based.
        levelName.getTextMesh().text = "" + (levelIndex+1);
        
        if (stateIndex >= 0) {
            status.getSprite().spriteId = status.getSprite().GetSpriteIdByName(states[stateIndex]); 
            status.show(time, delay);     
        } else {
            status.hideInstant();
        }         

        background.getSprite().spriteId = background.getSprite().GetSpriteIdByName(backgrounds[backgroundIndex]);
        background.show(0.4f, 0f);

        isActive = true;
    }    

    public void hide() {
        isActive = false;        
        border.hide(0.2f, 0f);
        status.hide(0.2f, 0f);
        levelName.hide(0.2f, 0f);
        background.hide(0.2f, 0f);
    }

    public void itemSelected() {
        if (!isLocked && isActive) {            
            // DontRequireReceiver avoids an error when no parent handles levelItemSelected.
            SendMessageUpwards("levelItemSelected", levelIndex, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void setIsNextLevel(bool nextLevel) {
        isNextLevel = nextLevel;
    }

    public void setLocked(bool locked) {
        if (GameModel.UNLOCK_ALL_LEVELS) { // debug
            locked = false;                                    
        }
        // Locked items get no collider, and with UNLOCK_ALL_LEVELS every item stays unlocked.
        collider.enabled = !locked;
        isLocked = locked;
    }    

    public void setLevelModel(LevelModel lvl) {
        model = lvl;
        if (shouldShow) {
            show();
        }
    }

}
