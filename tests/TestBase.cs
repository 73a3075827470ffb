using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test: the project root as working directory, a fresh engine, no saved progress, the printed lines captured
public abstract class TestBase : IDisposable
{
    static readonly string Root = FindRoot();
    protected readonly string Saves = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
    protected StringWriter Log;

    protected TestBase() { Fresh(); }

    public void Dispose()
    {
        EngineHost.Reset();
        EngineHost.Out = Console.Out;
        if (Directory.Exists(Saves)) Directory.Delete(Saves, true);
    }

    static string FindRoot()
    {
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(d.FullName, "Assets"))) d = d.Parent;
        return d.FullName;
    }

    // a new start of the program on the same saved data
    protected void Fresh()
    {
        Directory.SetCurrentDirectory(Root);
        EngineHost.Reset();
        UnityEngine.Random.seed = 1;
        Application.persistentDataPath = Saves;
        NewModel();
        // the game's own statics start over, as in a new program
        BeatManager.resetLevel();
        typeof(BeatManager).GetField("lastCondition", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        NotificationCenter.defaultCenter = new NotificationCenter();
        EngineHost.Out = Log = new StringWriter();
    }

    // a new GameModel on what was saved (the PlayerPrefs file is read again)
    protected void ReadBack() { Application.persistentDataPath = Saves; NewModel(); }

    protected static void NewModel() { typeof(GameModel).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); }

    protected static GameModel Model { get { return GameModel.Instance; } }
    protected string Out { get { return Log.ToString(); } }
    protected string LastScene()
    {
        var m = System.Text.RegularExpressions.Regex.Matches(Out, @"\[scene\] (\w+)");
        return m[m.Count - 1].Groups[1].Value;
    }
    protected static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }
    protected void NoErrors() { Assert.DoesNotContain("[error]", Out); }
    protected static void Run(params string[] lines) { foreach (var l in lines) Host.Command(l); }
    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static GameObject Obj(string name) { return GameObject.Find(name); }
    protected static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }
    protected static System.Collections.Generic.List<LevelItem> Levels(int chapter)
    {
        return (System.Collections.Generic.List<LevelItem>)Field(Obj("Chapter" + chapter).GetComponent<LevelChapterItem>(), "levelItems");
    }
    protected static tk2dSprite Status(LevelItem li) { return ((SpriteColorAdjuster)Field(li, "status")).getSprite(); }
    protected static string Text(string name) { return Obj(name).GetComponent<tk2dTextMesh>().text; }

    // a first start: the loading screen opens the menu, whose story plays to its end
    protected void StartGame() { Host.Init(); Run("frames 700"); }

    // a returning player who has won the given levels
    protected void StartReturning(params string[] won)
    {
        foreach (var l in won) new LevelProgressModel { won = 1, starts = 1 }.save(l);
        Host.Init();
        Run("frames 60");
    }

    // opens a level of a chapter as the menu does, and waits until it is built
    protected void OpenLevel(int chapter, int level)
    {
        Model.setCurrentChapterIndex(chapter);
        Model.setCurrentLevelIndex(level);
        Game.loadScene("LevelScene");
        for (int i = 0; i < 300 && (Model.currentLevelItems == null || Model.currentLevelItems.gravitySeekerScript == null); i++) EngineHost.RunFrame();
    }
}
