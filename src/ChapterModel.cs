/*
 * Loads a chapter from a JSON text asset under "Chapters/", then loads each named level and stamps
 * it with the chapter index and its position. Completion and progress both come from counting
 * levels whose wasAlreadyWon returns true.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;

public class ChapterModel {
    /// <summary>
    /// Prefix joined to "chapter_N" to form the asset path.
    /// </summary>
    const string chaptersFolder = "Chapters/";

    private int chapterIndex;

    public int type;
    
    [JsonProperty("levels")]
    public List<string> levelNames;

    public PlanetItemModel planet;

    [JsonIgnore]
    public List<LevelModel> levels;

    public ChapterModel() {
        levels = new List<LevelModel>();
        levelNames = new List<string>();
    }
    
    public static ChapterModel forChapter(int chapter) {
        string filename = string.Format("chapter_{0}", chapter);
        TextAsset textAsset = loadTextAsset(filename);

        if (textAsset == null) {
            Debug.Log("Chapter " + filename +" not found");
            return null;
        }

        // Auto type names let polymorphic fields carry their concrete type in the JSON, and null
        // JSON values are skipped, so the lists created in the constructor stay in place.
        JsonSerializerSettings settings = new JsonSerializerSettings {
            TypeNameHandling = TypeNameHandling.Auto,
            NullValueHandling = NullValueHandling.Ignore
        };

        ChapterModel chapterModel = JsonConvert.DeserializeObject<ChapterModel>(textAsset.text, settings);
        chapterModel.setChapterIndex(chapter);

        // Levels are appended in levelNames order, so levels[i] matches levelNames[i] and i is the
        // index passed to setIndices.
        for (int i = 0; i < chapterModel.levelNames.Count; i++) {
            LevelModel levelModel = LevelModel.forLevelName(chapterModel.levelNames[i]);
            levelModel.setIndices(chapterModel.getChapterIndex(), i);
            chapterModel.levels.Add(levelModel);
        }

        return chapterModel;
    }

    public bool isCompleted() {
        // DEBUG:
        if (GameModel.UNLOCK_ALL_CHAPTERS) {
            return true;
        }

        // Held as a float so the division below keeps its fraction.
        float wonLevels = getNumberOfCompletedLevels();
        float percent = wonLevels / levels.Count;

        // At most two unfinished levels counts as completed. For example, 8 of 10 won gives 10 - 8
        // = 2, so this returns true. An empty chapter gives 0 - 0 <= 2 and also returns true.
        if (levels.Count - wonLevels <= 2) {
            return true;
        }

        // Otherwise more than 80 percent must be won. For example, 17 of 20 leaves 3 unfinished,
        // but 0.85 > 0.8 gives true.
        return percent > 0.8f;
    }

    public float getProgress() {
        // An empty chapter reports full progress instead of dividing by zero.
        if (levels.Count == 0) {
            return 1.0f;
        }

        float progress = (float)getNumberOfCompletedLevels() / levels.Count;

        return progress;
    }

    public int getNumberOfCompletedLevels() {
        int wonLevels = 0;
        
        foreach(LevelModel level in levels) {
            if (level.wasAlreadyWon()) {
                wonLevels++;
            }
        }

        return wonLevels;
    }

    public void setChapterIndex(int idx) {
        chapterIndex = idx;
    }

    public int getChapterIndex() {
        return chapterIndex;
    }

    private static TextAsset loadTextAsset(string filename) {
        return ExtensionMethods.loadTextAsset(chaptersFolder + filename);
    }

    public LevelModel levelForIndex(int index) {
        // Bounds are checked against levelNames, which forChapter keeps the same length as levels.
        if (index < 0 || index >= levelNames.Count) {
            return null;
        }
        return levels[index];
    }
}
