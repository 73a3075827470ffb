using System.Linq;
using UnityEngine;
using Xunit;

// the jobs of a game session, driven as the program drives them: Host.Init and the host's commands
public class GameJobsTests : TestBase
{
    [Fact]
    public void FirstStartOpensMenuAndPlaysStory()
    {
        Host.Init();
        Run("frames 60");
        Assert.Contains("[scene] MenuScene", Out);
        var drag = Find<PagedDragHandler>();
        Assert.False(drag.draggingEnabled);
        Run("frames 640");
        Assert.True(drag.draggingEnabled);
        Assert.Equal(1, drag.getCurrentPage());
        var items = Levels(1);
        Assert.Equal(4, items.Count);
        var status = Status(items[0]);
        Assert.Equal("level-unlocked-play", status.CurrentSpriteName);
        Assert.Equal(1f, status.color.a, 2);
        NoErrors();
        // told once: a second start on the same saves opens the menu unlocked
        Fresh();
        Host.Init();
        Run("frames 60");
        Assert.True(Find<PagedDragHandler>().draggingEnabled);
    }

    void WinLevel1()
    {
        StartGame();
        Run("click LevelItem(Clone)#0", "frames 250", "tap 7 0", "frames 300");
    }

    [Fact]
    public void PlayingLevel1WinsAndSavesIt()
    {
        WinLevel1();
        Assert.Contains("[scene] LevelScene", Out);
        Assert.Null(Obj("LoadingController"));
        Assert.Matches(@"\[sound\] coin\d volume 1\.00", Out);
        Assert.Equal("First Fall", Text("Title"));
        Assert.Equal(Vector3.one, Find<GameInterfaceManager>().nextLevelButton.transform.localScale);
        Assert.Equal(1, Model.chapters[1].levels[0].progress.won);
        NoErrors();
        ReadBack();
        Assert.Equal(1, Model.chapters[1].levels[0].progress.won);
    }

    [Fact]
    public void NextLevelButtonBuildsLevel2()
    {
        WinLevel1();
        Run("click NextLevelButton", "frames 150");
        Assert.Equal("Back and Forth", Text("Title"));
        Assert.Equal("level_2", Model.getCurrentLevelModel().levelName);
        Assert.Equal(2, Model.currentLevelItems.planets.Count);
        NoErrors();
    }

    [Fact]
    public void PauseStopsTimeAndShowsInfo()
    {
        StartReturning("level_1");
        OpenLevel(1, 0);
        Run("frames 150");
        Model.effectVolume = 0.5f;
        Run("click PauseButton", "frames 40");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("[sound] click volume 0.40", Out);
        var gim = Find<GameInterfaceManager>();
        Assert.Equal(Vector3.one, gim.pausedResumeButton.transform.localScale);
        Assert.Equal(Vector3.one, gim.pausedGameInfoText.transform.localScale);
        Assert.Equal(0.7f, Obj("Curtain").GetComponent<tk2dSprite>().color.a, 2);
        // tries: the saved start and this one
        Assert.Matches(@"^Time: \d+\.\d s\nDistance: \d+\.\d\nTries: 2$", Text("InfoText"));
        Run("click ResumeButton", "frames 60");
        Assert.Equal(1f, Time.timeScale);
        NoErrors();
    }

    [Fact]
    public void BlackHoleSwallowsHeroAndLevelRestarts()
    {
        StartReturning();
        OpenLevel(2, 0);
        var hero = Model.currentLevelItems.gravitySeekerScript;
        Run("tap -9 0");
        for (int i = 0; i < 200 && hero.GetComponent<BlackHoleVanish>() == null; i++) EngineHost.RunFrame();
        Assert.NotNull(hero.GetComponent<BlackHoleVanish>());
        Run("frames 100");
        Assert.True(hero == null);
        Assert.Equal(1, Model.getCurrentLevelModel().progress.retries);
        Assert.Equal(Vector3.zero, Model.currentLevelItems.gravitySeekerScript.transform.localPosition);
        NoErrors();
    }

    [Fact]
    public void DriftingOutOfTheLevelFailsItAndCountsARetry()
    {
        StartReturning();
        OpenLevel(1, 2);
        var hero = Model.currentLevelItems.gravitySeekerScript;
        var curtain = Obj("Curtain").GetComponent<tk2dSprite>();
        float darkest = 0;
        Run("frames 280", "tap 7 2", "frames 90", "tap 7 2");
        for (int i = 0; i < 1000 && hero != null; i++) { darkest = Mathf.Max(darkest, curtain.color.a); EngineHost.RunFrame(); }
        Assert.True(hero == null);
        Assert.True(darkest > 0.5f);
        Assert.Equal(1, Model.getCurrentLevelModel().progress.retries);
        NoErrors();
    }

    [Fact]
    public void GroupedPlanetPullsTheHero()
    {
        StartReturning();
        OpenLevel(1, 3);
        Assert.Equal(2, Model.currentLevelItems.planets.Count);
        var hero = Model.currentLevelItems.gravitySeekerScript.transform;
        Run("frames 150", "tap -6 5", "frames 100");
        Assert.True(hero.position.magnitude > 0.1f && Vector3.Dot(hero.position.normalized, new Vector3(-6, 5, 0).normalized) > 0.99f, hero.position.ToString());
        NoErrors();
    }

    [Fact]
    public void Level3PlanetTranslatesWaitsAndRotates()
    {
        var file = LevelModel.forLevelName("level_3").itemModels[1].behaviours;
        Assert.IsType<TranslateBehaviourModel>(file[0]);
        Assert.IsType<WaitBehaviourModel>(file[1]);
        Assert.IsType<RotateBehaviourModel>(file[2]);
        StartReturning();
        OpenLevel(1, 2);
        var b = Model.getCurrentLevelModel().itemModels[1].behaviours;
        Assert.Same(b[1], b[0].nextBehaviour);
        Assert.Same(b[2], b[1].nextBehaviour);
        Assert.Null(b[2].nextBehaviour);
        var planet = Model.currentLevelItems.planets[0].transform;
        var at = new System.Collections.Generic.List<Vector3>();
        float t1 = b[0].duration, t2 = t1 + b[1].duration, t3 = t2 + b[2].duration;
        for (int i = 0; i < t3 * 50 + 10; i++) { at.Add(planet.localPosition); EngineHost.RunFrame(); }
        Assert.Equal(new Vector3(9, 0, 0), at[0]);
        Assert.InRange(at[(int)(t1 * 50 / 3)].x, 7.5f, 8.5f);
        Assert.Equal(new Vector3(7, 0, 0), at[(int)((t1 + t2) * 25)]);
        Assert.Equal(4f, at[(int)((t2 + t3) * 25)].y, 1);
        Assert.Equal(7f, planet.localPosition.x, 3);
        Assert.Equal(0f, planet.localPosition.y, 3);
        NoErrors();
    }

    [Fact]
    public void MeteoritesFlyAndAreRecycled()
    {
        StartReturning();
        OpenLevel(2, 1);
        var swarm = Model.currentLevelItems.meteoriteSwarms[0];
        Assert.Null(Field(swarm, "meteorites"));
        swarm.model.meteoriteSize = 0.4f;
        Run("frames 2");
        var m = ((GameObject[])Field(swarm, "meteorites"))[0];
        var start = m.transform.position;
        Run("frames 50");
        Assert.True(m.transform.position.x > start.x + 3);
        int f = 0;
        while (m.activeSelf && f < 1000) { EngineHost.RunFrame(); f++; }
        Assert.InRange(f, swarm.model.meteoriteLifeTime * 50 - 60, swarm.model.meteoriteLifeTime * 50);
        while (!m.activeSelf && f < 2000) { EngineHost.RunFrame(); f++; }
        Assert.True(m.activeSelf);
        Assert.True(Vector3.Distance(m.transform.position, swarm.transform.position) < 0.5f);
        Assert.Equal(2f, m.rigidbody.mass, 3);
        NoErrors();
    }

    [Fact]
    public void CreditsOpenFromLevelAndGoHome()
    {
        StartReturning();
        OpenLevel(1, 0);
        Run("click CreditsButton", "frames 100");
        Assert.Equal("CreditsScene", LastScene());
        Assert.Null(Obj("LoadingController"));
        Run("click HomeButton", "frames 60");
        Assert.Equal("MenuScene", LastScene());
        Assert.Null(Find<CreditsController>());
        NoErrors();
    }

    [Fact]
    public void EditorBuildsSavesAndTestsALevel()
    {
        Host.Init();
        Run("frames 10", "scene EditorScene", "frames 5", "click AddBlackHole");
        var blackHole = Find<BlackHoleEditor>();
        Run("click AddPlanet", "click AddCoin", "click AddMeteoriteSwarm", "frames 10");
        string dir = "Assets/Resources/Levels/", name = "level_" + (System.IO.Directory.GetFiles(dir, "*.txt").Length + 1);
        try
        {
            Run("click Save");
            NoErrors();
            var saved = LevelModel.forLevelName(name).itemModels.Select(i => i.GetType().Name).OrderBy(n => n);
            Assert.Equal(new[] { "BlackHoleItemModel", "CoinItemModel", "HeroItemModel", "MeteoriteSwarmItemModel", "PlanetItemModel" }, saved);
        }
        finally { System.IO.File.Delete(dir + name + ".txt"); }
        Run("click Test", "frames 1");
        Assert.Null(Field(blackHole, "_eventHorizont"));
        Run("frames 250");
        Assert.Equal("LevelScene", LastScene());
        Assert.True(Model.isTestGame());
        Assert.Equal(5, Model.getCurrentLevelModel().itemModels.Count);
        Near(Vector3.one, Find<GameInterfaceManager>().editorButton.transform.localScale);
        Assert.DoesNotMatch(@"\[error\] (?!\[LevelModel\] LevelTitle for ""level_\d+"" is missing)", Out);
    }
}
