using UnityEngine;
using System.Globalization;

public class GameInfoText : MonoBehaviour {

    public void setStatistics() {
        GameController controller = (GameController)FindObjectOfType(typeof(GameController));
        float time = controller.getLevelTime();
        float distance = GameModel.Instance.currentLevelItems.gravitySeekerScript.GetComponent<Statistics>().getDistanceTravelled();

        LevelModel level = GameModel.Instance.getCurrentLevelModel();
        int tries = (level != null && level.progress != null) ? level.progress.starts : 0;

        GetComponent<tk2dTextMesh>().text = string.Format(CultureInfo.InvariantCulture, "{0}: {1:0.0} s\n{2}: {3:0.0}\n{4}: {5}",
            GameModel.translate("info_time"), time, GameModel.translate("info_distance"), distance, GameModel.translate("info_tries"), tries);
    }
}
