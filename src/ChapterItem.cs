/*
 * Base for chapter entries in the menu: setChapter stores the model and page, subclasses override
 * setActive, and showChapter reports a click.
 */
using UnityEngine;

public class ChapterItem : MonoBehaviour {

    public int page;

    [SerializeField]
    protected AudioClip selectedSound;    
    protected ChapterModel model;

    public ChapterItem(){}

    public virtual void setChapter(ChapterModel model, int page) {
        this.page = page;
        this.model = model;
    }

    public virtual ChapterModel getChapterModel() {
        return model;
    }

    public virtual void setActive(bool active) {}

    /// <summary>
    /// Plays the optional sound at the game's effect volume, then sends clickedOnChapterAtPage with
    /// the page to this object and its parents.
    /// </summary>
    public virtual void showChapter() {
        if (selectedSound != null) {
            AudioSource.PlayClipAtPoint(selectedSound, Vector3.zero, GameModel.Instance.effectVolume);
        }
        SendMessageUpwards("clickedOnChapterAtPage", page);
    }
}
