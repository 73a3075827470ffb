/*
 * Placeholder chapter entry whose setActive fades its message, title and rings in or out; its
 * collider is on only while inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComingSoonChapterItem : ChapterItem {

    public List<ColorAdjuster> rings;
    public ColorAdjuster messageAdjuster;
    public ColorAdjuster titleAdjuster;

    public ComingSoonChapterItem() {

    }

    public override void setActive(bool active) {
        collider.enabled = !active;
        if (active) {
            messageAdjuster.show(0.6f, 0f);
            titleAdjuster.show(0.6f, 0.1f);
        } else {
            messageAdjuster.hide(0.2f, 0f);
            titleAdjuster.hide(0.2f, 0f);
        }

        // Rings show in index order 0.05 s apart and hide in reverse: with 3 rings the hide delays
        // are 0.2, 0.1 and 0 s.
        for (int i=0; i < rings.Count; i++)
        {
            if (active) {
                rings[i].show(0.4f, i * 0.05f);
            } else {
                rings[i].hide(0.3f, (rings.Count - i - 1) * 0.1f);
            } 
        }
    }
}
