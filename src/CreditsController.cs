using UnityEngine;

public class CreditsController : MonoBehaviour {

    void Start() {
        NotificationCenter.defaultCenter.postNotification("NOTIFICATION_SCENE_LOADED", null);
    }

    public void backToMenu() {
        Game.loadScene("MenuScene");
    }
}
