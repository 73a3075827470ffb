using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the rules of progress, chapters and levels, the data files, and the notification center
public class ModelTests : TestBase
{
    static void Won(params string[] levels) { foreach (var l in levels) new LevelProgressModel { won = 1 }.save(l); }

    [Fact]
    public void NoNextLevelAfterAChaptersLastLevel()
    {
        Won("level_1", "level_2", "level_3", "level_4");
        Model.setCurrentChapterIndex(1);
        Model.setCurrentLevelIndex(2);
        Model.nextLevel();
        Assert.Equal("level_4", Model.getCurrentLevelModel().levelName);
        Assert.True(Model.chapters[1].isCompleted());
        Assert.False(Model.hasNextLevel());
    }

    [Fact]
    public void MenuLocksChapter2AndLevel4UntilEnoughWins()
    {
        StartReturning("level_1");
        var ch2 = Obj("Chapter2").GetComponent<LevelChapterItem>();
        Assert.Equal("", ch2.chapterNumber.text);
        Assert.Equal("Chapter II.", ch2.lockChapterNumber.text);
        Assert.All(Levels(2), li => Assert.False(li.collider.enabled));
        Assert.False(Levels(1)[3].collider.enabled);
        Run("click LevelItem(Clone)#3", "frames 5");
        Assert.Equal("MenuScene", LastScene());
        Fresh();
        StartReturning("level_1", "level_2");
        Assert.Equal("Chapter II.", Obj("Chapter2").GetComponent<LevelChapterItem>().chapterNumber.text);
        Assert.All(Levels(2), li => Assert.True(li.collider.enabled));
        Run("click LevelItem(Clone)#3", "frames 5");
        Assert.Equal("LoadingScene", LastScene());
        NoErrors();
    }

    [Fact]
    public void ATestLevelsWinIsNotSaved()
    {
        Model.setCurrentLevelModel(LevelModel.forLevelName("level_1"), true);
        Model.setCurrentLevelWon(1, 1);
        Assert.False(Model.hasNextLevel());
        ReadBack();
        Assert.False(Model.chapters[1].levels[0].wasAlreadyWon());
    }

    [Fact]
    public void EveryChapterAndLevelFileLoads()
    {
        var names = new List<string>();
        for (int i = 0; ChapterModel.forChapter(i) is ChapterModel c; i++)
            foreach (var l in c.levels)
            {
                Assert.Single(l.itemModels.OfType<HeroItemModel>());
                Assert.NotEqual(l.levelTitle, GameModel.translate(l.levelTitle));
                names.Add(l.levelName);
            }
        var files = Directory.GetFiles("Assets/Resources/Levels", "*.txt").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n);
        Assert.Equal(files, names.OrderBy(n => n));
        Assert.Equal(files.Select(f => f + ".txt"), File.ReadAllLines("Assets/Resources/levelList.txt").OrderBy(n => n));
        NoErrors();
    }

    [Fact]
    public void LevelFilesRoundTrip()
    {
        foreach (var f in Directory.GetFiles("Assets/Resources/Levels", "*.txt"))
            Assert.Equal(File.ReadAllText(f).Replace("\r", "").Trim(), LevelModel.forLevelName(Path.GetFileNameWithoutExtension(f)).ToString().Replace("\r", ""));
    }

    [Fact]
    public void DestroyedAndUnregisteredObserversAreNotCalled()
    {
        var center = new NotificationCenter();
        GameObject a = new GameObject("a"), b = new GameObject("b");
        int na = 0, nb = 0;
        center.registerForNotification(a, "N", g => na++);
        center.registerForNotification(b, "N", g => nb++);
        center.registerForNotification(b, "N", g => nb++);
        center.postNotification("N", null);
        Object.Destroy(a);
        EngineHost.RunFrame();
        center.postNotification("N", null);
        center.unregisterFromNotification(b, "N");
        center.postNotification("N", null);
        Assert.Equal((1, 2), (na, nb));
    }
}
