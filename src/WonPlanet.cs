/*
 * Animates the celebration on the won screen. On show, the player character and a planet textured
 * from the first chapter's planet model scale in. On hide, the planet slides away, then both
 * shrink and are reset off-screen and inactive. reset also posts a notification before
 * deactivating them, and show gives the player new look targets from the interface elements.
 */
using System.Collections.Generic;
using UnityEngine;

public class WonPlanet : MonoBehaviour {
    public PlanetCreator planetCreator;
    public GameObject planet;
    public PlayerEmotions playerEmotions;

    public List<Transform> interfaceElements;

    private GravitySeeker seeker;
    private AudioListener listener;

    /// <summary>
    /// Local start position of the player, above and to the left of the planet's start.
    /// </summary>
    private float playerPosY = 10;
    private float playerPosX = -5;

	// Use this for initialization
	void Start () {
	    // seeker has to be fetched before reset, which disables it.
	    seeker = playerEmotions.gameObject.GetComponent<GravitySeeker>();

	    reset();

	    // The texture comes from chapter 0's planet whatever chapter is being played.
	    PlanetItemModel model = GameModel.Instance.chapters[0].planet;
        planetCreator.model = model;
        planetCreator.generateTexture();

	    playerEmotions.setLookTarget(planet.transform);
	}

    private void reset() {
        // Observers of NOTIFICATION_REMOVED_AUDIOLISTENER are told before the player object goes
        // inactive.
        NotificationCenter.defaultCenter.postNotification("NOTIFICATION_REMOVED_AUDIOLISTENER", null);

        playerEmotions.gameObject.SetActive(false);

        playerEmotions.gameObject.rigidbody.velocity = Vector3.zero;
        playerEmotions.gameObject.rigidbody.angularVelocity = Vector3.zero;

	    seeker.enabled = false;
        planet.SetActive(false);

        // Zero scale keeps both objects invisible until show scales them to 1.
        playerEmotions.gameObject.transform.localScale = Vector3.zero;
        playerEmotions.gameObject.transform.setLocalY(playerPosY);
        playerEmotions.gameObject.transform.setLocalX(playerPosX);

        planet.transform.setLocalX(-2.0f);
	    planet.transform.setLocalY(-5.0f);
	    planet.transform.localScale = Vector3.zero;
    }

    public void show() {
        playerEmotions.gameObject.SetActive(true);
	    playerEmotions.setHappy(true);
	    playerEmotions.setNewTargetInterval(2.2f);
	    playerEmotions.closeEyes();
	    // Earlier look targets are cleared, so only the interface elements added below remain.
	    playerEmotions.resetLookTargets();

	    foreach (Transform t in interfaceElements) {
	        playerEmotions.addLookTarget(t);
	    }

	    seeker.enabled = true;
	    planet.SetActive(true);

	    LeanTween.scale(playerEmotions.gameObject, new Vector3(1, 1, 1), 0.3f).setEase(LeanTweenType.easeOutBack);

	    LeanTween.moveLocal(planet, Vector3.zero, 0.4f).setEase(LeanTweenType.easeOutBack);
	    LeanTween.scale(planet, new Vector3(1, 1, 1), 0.4f).setEase(LeanTweenType.easeOutBack);
    }

    public void hide() {
        // First stage of the hide: the planet slides toward (-8, -10) in 0.2 s, then
        // onPlanetHidden shrinks both objects.
        LeanTween.moveLocal(planet, new Vector3(-8, -10, 0), 0.2f).setEase(LeanTweenType.easeOutSine).setOnComplete(onPlanetHidden);
    }

    void onPlanetHidden() {
        LeanTween.scale(playerEmotions.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack).setDelay(0.6f);
        // Only the planet's tween calls onSizeShrinked; both shrinks share the 0.6 s delay and 0.3
        // s length, so reset runs once both have finished.
        LeanTween.scale(planet, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(onSizeShrinked).setDelay(0.6f);
    }

    void onSizeShrinked() {
        reset();
    }
}
