/*
 * Drives the in-game, paused and won button sets. Show and hide tweens come from the
 * InterfaceManager base class, and each one gets a random delay so the buttons pop in slightly out
 * of step. Start picks the pause button or the editor button depending on whether a test game is
 * running, and collapses every element to the hidden scale. The won screen reuses the paused menu
 * button, shifted left, next to the next-level button and the won planet.
 */
using UnityEngine;

public class GameInterfaceManager : InterfaceManager {

    public GameObject pauseButton;
    
	public GameObject editorButton;
	
	public GameObject replayButton;
	
	public GameObject pausedMenuButton;

	public GameObject pausedResumeButton;
	
	public GameObject nextLevelButton;

    public GameObject pausedGameInfoText;

    public WonPlanet wonPlanetElement;

	// Use this for initialization
	void Start () {
	    // In test games the editor button takes the pause button's place.
	    if (GameModel.Instance.isTestGame()) {
            pauseButton.SetActive(false);
            editorButton.SetActive(true);
        } else {
            pauseButton.SetActive(true);
            editorButton.SetActive(false);
        }
        
        // Every element starts at buttonHiddenScale, so each later scale-in tween grows from the
        // hidden size.
        pauseButton.transform.localScale = buttonHiddenScale;
        editorButton.transform.localScale = buttonHiddenScale;
        replayButton.transform.localScale = buttonHiddenScale;
        pausedMenuButton.transform.localScale = buttonHiddenScale;
        pausedResumeButton.transform.localScale = buttonHiddenScale;
        pausedGameInfoText.transform.localScale = buttonHiddenScale;
        nextLevelButton.transform.localScale = buttonHiddenScale;
	}

    protected override LTDescr showButton(GameObject button) {
        // The base tween is kept and only gets a random delay of 0 to 0.3 seconds.
        return base.showButton(button).setDelay(Random.Range(0.0f, 0.3f));
    }

    protected override LTDescr hideButton(GameObject button) {
        // Hiding uses a shorter random window of 0 to 0.2 seconds.
        return base.hideButton(button).setDelay(Random.Range(0.0f, 0.2f));
    }

    protected override LTDescr scaleInButton(GameObject button) {
        return base.scaleInButton(button).setDelay(Random.Range(0.0f, 0.3f));
    }

    protected override LTDescr scaleOutButton(GameObject button) {
        return base.scaleOutButton(button).setDelay(Random.Range(0.0f, 0.2f));
    }

    public void showIngameButtons(float delay=0.0f) {
        // Calling setDelay again replaces the random delay added by scaleInButton, so these three
        // start together. With the default 0 they start at once, with no stagger.
        showEditorButton().setDelay(delay);
        showPauseButton().setDelay(delay);
        showReplayButton().setDelay(delay);
    }

    private void onMenuButtonHidden() {
        // Moves the menu button back to x = 0, undoing the -2 offset applied by showWonButtons.
        pausedMenuButton.transform.setLocalX(0.0f);
    }

    public void showPausedButtons(float delay=0.0f) {
        // Re-centred here because showWonButtons may have left the button at x = -2.
        pausedMenuButton.transform.setLocalX(0.0f);
        showPausedMenuButton().setDelay(delay);
        showPausedResumeButton().setDelay(delay);
        showPausedGameInfoText().setDelay(delay);
    }
	
	public void hideIngameButtons() {
	    hideEditorButton();
		hidePauseButton();
		hideReplayButton();
	}
	
	public void hidePausedButtons() {
	    hidePausedMenuButton();
		hidePausedResumeButton();
		hidePauseGameInfoText();
	}
	
	public LTDescr showPauseButton() {
	    return scaleInButton(pauseButton);
	}
	
	public LTDescr showEditorButton() {
	    return scaleInButton(editorButton);
	}
	
	public LTDescr showReplayButton() {
	    return scaleInButton(replayButton);
	}
	
	public LTDescr showPausedMenuButton() {
	    return scaleInButton(pausedMenuButton);
	}
	
	public LTDescr showPausedResumeButton() {
	    return scaleInButton(pausedResumeButton);
	}

    public LTDescr showPausedGameInfoText() {
        // SendMessage calls setStatistics on the info text's components so its figures are
        // refreshed before it scales in.
        pausedGameInfoText.SendMessage("setStatistics");
        return scaleInButton(pausedGameInfoText);
    }
	
    public LTDescr hidePauseButton() {
	    return scaleOutButton(pauseButton);
	}
	
	public LTDescr hideEditorButton() {
	    return scaleOutButton(editorButton);
	}
	
	public LTDescr hideReplayButton() {
	    return scaleOutButton(replayButton);
	}
	
	public LTDescr hidePausedMenuButton() {
	    return scaleOutButton(pausedMenuButton);
	}
	
	public LTDescr hidePausedResumeButton() {
	    return scaleOutButton(pausedResumeButton);
	}

    public LTDescr hidePauseGameInfoText() {
        return scaleOutButton(pausedGameInfoText);
    }

    public void showWonButtons() {
        // On the won screen the menu button moves left to make room for the next-level button.
        pausedMenuButton.transform.setLocalX(-2.0f);
	    hidePauseButton();
	    hidePausedResumeButton();
	    // A fixed 0.2 s delay overrides the random ones, so the three won elements appear together
	    // shortly after the hide tweens start.
	    showPausedMenuButton().setDelay(0.2f);
	    showNextLevelButton().setDelay(0.2f);
        showPausedGameInfoText().setDelay(0.2f);
        wonPlanetElement.show();
    }

    public LTDescr showNextLevelButton() {
        return scaleInButton(nextLevelButton);
    }

    public LTDescr hideNextLevelButton() {
        // The won planet leaves together with the next-level button.
        wonPlanetElement.hide();
        return scaleOutButton(nextLevelButton);
    }
}
