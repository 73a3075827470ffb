/*
 * Home chapter entry showing a planet: Awake caches its gravity and texture components, setChapter
 * feeds in the chapter's planet model and regenerates its texture, and setActive scales the planet
 * container.
 */
using UnityEngine;

public class HomeChapterItem : ChapterItem {

    public GameObject planet;
    public GameObject planetContainer;

    private PlanetGravity planetGravityScript;
    private PlanetCreator planetCreatorScript;

    private float activeScale = 1f;
    private float inactiveScale = 1f;

    public HomeChapterItem() {
    }

    void Awake() {
        planetGravityScript = planet.GetComponent<PlanetGravity>();
        planetCreatorScript = planet.GetComponent<PlanetCreator>();  
    }

    void Start() {
        planetGravityScript.setActive(true);
    }

    /// <summary>
    /// Relies on Awake having cached planetCreatorScript before this runs.
    /// </summary>
    public override void setChapter(ChapterModel model, int page) {
        base.setChapter(model, page);
        planetCreatorScript.model = model.planet;
        planetCreatorScript.generateTexture();
    }

    public override void setActive(bool active) {
        float time = 0.4f;
        if (!active) {
            time = 0.15f;
        }

        // Cancelling first stops an unfinished scale tween when the item is toggled quickly;
        // activation takes 0.4 s and deactivation 0.15 s.
        LeanTween.cancel(planetContainer);
        if (active) {                                 
            LeanTween.scale(planetContainer, new Vector3(activeScale, activeScale, activeScale), time)
                .setEase(LeanTweenType.easeInOutBack);
        } else {
            LeanTween.scale(planetContainer, new Vector3(inactiveScale, inactiveScale, inactiveScale), time)
                .setEase(LeanTweenType.easeInOutBack);
        }        
    }
}
