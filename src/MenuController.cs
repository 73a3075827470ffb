using UnityEngine;
using System.Collections.Generic;

public class MenuController : MonoBehaviour {

    public List<ChapterItem> chapterItems;
    public PagedDragHandler dragHandler;
    public StoryManager storyManager;

    void Start() {
        Time.timeScale = 1f;
        GameModel model = GameModel.Instance;
        bool firstStart = !model.exitedFromGame && PlayerPrefs.GetInt("storyTold", 0) == 0;
        for (int i = 0; i < chapterItems.Count; i++) {
            ChapterModel chapter = i < model.chapters.Count ? model.chapters[i] : null;
            chapterItems[i].setChapter(chapter, i);
            if (chapter != null && chapter.getNumberOfCompletedLevels() > 0) {
                firstStart = false;
            }
        }

        dragHandler.numberOfPages = chapterItems.Count;
        dragHandler.performDraggingAction = moveContainer;

        if (firstStart) {
            dragHandler.showPageInstant(0);
            dragHandler.setDraggingEnabled(false);
            storyManager.storyEndCallback = onStoryEnd;
            storyManager.startStory();
        } else {
            int page = 1;
            LevelModel level = model.getCurrentLevelModel();
            if (model.exitedFromGame && level != null) {
                page = level.getChapterIndex() + (model.didFinishChapter ? 1 : 0);
            }
            dragHandler.willMoveToPageCallback = activatePage;
            dragHandler.showPageInstant(page);
            dragHandler.showPage(dragHandler.getTargetPage(), 0f);
        }

        model.exitedFromGame = false;
        model.didFinishChapter = false;
        NotificationCenter.defaultCenter.postNotification("NOTIFICATION_SCENE_LOADED", null);
    }

    private void moveContainer(Vector3 position) {
        dragHandler.transform.localPosition = position;
    }

    private void onStoryEnd() {
        PlayerPrefs.SetInt("storyTold", 1);
        PlayerPrefs.Save();
        dragHandler.setDraggingEnabled(true);
        dragHandler.willMoveToPageCallback = activatePage;
    }

    private void activatePage(int page) {
        for (int i = 0; i < chapterItems.Count; i++) {
            chapterItems[i].setActive(i == page);
        }
    }

    public void clickedOnChapterAtPage(int page) {
        if (dragHandler.draggingEnabled) {
            dragHandler.showPage(page);
        }
    }

    public void levelItemSelected(int levelIndex) {
        Game.loadScene("LevelScene");
    }

    public void openSettings() {
        Game.loadScene("SettingsScene");
    }
}
