/*
 * Loading-screen flow: fade the curtain in, post NOTIFICATION_PREPARED_LOADING, load sceneToLoad
 * additively, then on NOTIFICATION_SCENE_LOADED fade the curtain out after 0.3 s and destroy this
 * object, which unregisters it.
 */
using UnityEngine;

public class LoadingController : MonoBehaviour {

    [SerializeField]
    private SpriteColorAdjuster curtain;

	// Use this for initialization
	void Start () {
        NotificationCenter.defaultCenter.registerForNotification(gameObject, "NOTIFICATION_SCENE_LOADED", onSceneLoaded);

        // With no scene requested, MenuScene is loaded and the curtain appears at once.
        if (GameModel.Instance.sceneToLoad == null) {
            // used only if Loading scene is run via the editor
            GameModel.Instance.sceneToLoad = "MenuScene";
            curtain.showInstant();
            curtainShown();
        } else {
            curtain.show(0.4f, 0f).setOnComplete(curtainShown);
        }
	}

    void OnDestroy() {
        NotificationCenter.defaultCenter.unregisterFromNotification(gameObject, "NOTIFICATION_SCENE_LOADED");
    }

    private void curtainShown() {
        NotificationCenter.defaultCenter.postNotification("NOTIFICATION_PREPARED_LOADING", null);
        // Asynchronous loading is used only with a Pro license; otherwise the scene loads within
        // this call.
        if (Application.HasProLicense()) {
            Application.LoadLevelAdditiveAsync(GameModel.Instance.sceneToLoad);            
        } else {
            Application.LoadLevelAdditive(GameModel.Instance.sceneToLoad);
        }
    }

    private void onSceneLoaded(GameObject sender = null) {
        curtain.hide(0.2f, 0f).setOnComplete(curtainHidden).setDelay(0.3f);                
    }

    private void curtainHidden() {
        Destroy(gameObject);
    }

}
