// The host that does Unity's part for this project (scenes, prefabs, frames, input): the scenes, with what the inspector sets.
using System.Collections.Generic;
using UnityEngine;

public static partial class Host
{
    static void RegisterScenes()
    {
        EngineHost.RegisterScene("LoadingScene", () =>
        {
            var g = Obj("LoadingController");
            Set(Add<LoadingController>(g), "curtain", Fade("Curtain", g, 0, 0, "curtain"));
        });
        EngineHost.RegisterScene("MenuScene", MenuScene);
        EngineHost.RegisterScene("LevelScene", LevelScene);
        EngineHost.RegisterScene("EditorScene", EditorScene);
        EngineHost.RegisterScene("SettingsScene", SettingsScene);
        EngineHost.RegisterScene("CreditsScene", () =>
        {
            var g = Obj("CreditsController");
            Add<CreditsController>(g);
            Text("Credits", g, 0, 0, "A little hero, pulled through space by planets.\nThanks for playing!");
            Button("HomeButton", g, -12, 8.5f, g, "backToMenu");
            Cam("Main Camera", true);
        });
        // the adaptive music's sound test; nothing in the game opens it
        EngineHost.RegisterScene("SoundTestScene", () =>
        {
            Add<SoundTestController>(Obj("SoundTestController"));
            Cam("Main Camera", true);
        });
    }

    // pages: the home planet, a page per chapter of levels, "coming soon"; the story of a first start
    static void MenuScene()
    {
        var root = Obj("MenuController");
        var menu = Add<MenuController>(root);
        var pages = Obj("Pages", root);
        var drag = Add<PagedDragHandler>(pages);
        int n = GameModel.Instance.chapters.Count;
        drag.pageWidth = 20;
        drag.pageChangeThreshold = 3;
        drag.pageScrollThreshold = 1;
        var items = new List<ChapterItem>();

        var home = Obj("Home", pages);
        var h = Add<HomeChapterItem>(home);
        h.planetContainer = Obj("PlanetContainer", home);
        h.planet = Planet("HomePlanet", h.planetContainer, 0);
        h.planet.GetComponent<PlanetGravity>().size = 4;
        items.Add(h);
        var hero = Player("MenuHero", home, 0, 4.6f);

        for (int i = 1; i < n; i++)
        {
            var g = Obj("Chapter" + i, pages, i * 20);
            var c = Add<LevelChapterItem>(g);
            c.rings = Rings(g);
            c.center = Fade("Center", g, 0, 0, "chapter-center");
            c.lockSprite = Fade("Lock", g, 0, 1, "chapter-lock");
            var t = Text("ChapterNumber", g, 0, 0, "", 0);
            c.chapterNumber = t.getTextMesh();
            c.chapterNumberColorAdjuster = t;
            t = Text("LockChapterNumber", g, 0, -1, "", 0);
            c.lockChapterNumber = t.getTextMesh();
            c.lockChapterNumberColorAdjuster = t;
            c.levelContainer = Obj("Levels", g);
            Chapter(c, 3);
            items.Add(c);
        }

        var soon = Obj("ComingSoon", pages, n * 20);
        var s = Add<ComingSoonChapterItem>(soon);
        s.rings = Rings(soon);
        s.titleAdjuster = Text("Title", soon, 0, 1, "Coming soon", 0);
        s.messageAdjuster = Text("Message", soon, 0, -1, "More chapters are on their way.", 0);
        Chapter(s, 3);
        items.Add(s);

        menu.chapterItems = items;
        menu.dragHandler = drag;
        var story = Add<StoryManager>(Obj("StoryManager", root));
        menu.storyManager = story;
        story.starPositions = new[] { new Vector2(-6, 7), new Vector2(-3, 8.5f), new Vector2(0, 9), new Vector2(3, 8.5f), new Vector2(6, 7) };
        story.chapterItems = items;
        story.dragHandler = drag;
        story.hero = hero.GetComponent<GravitySeeker>();
        story.heroEmotions = hero.GetComponent<PlayerEmotions>();
        story.container = Obj("StoryContainer", pages);
        story.gameTitle = Fade("GameTitle", root, 0, 5, "game-title");
        var bg = Obj("Background", root, 0, 0, 50);
        Rend(bg, 0);
        story.backgroundAdjuster = Add<TextureColorAdjuster>(bg);

        Button("SettingsButton", root, 12, 8.5f, root, "openSettings");
        Cam("Main Camera", true);
    }

    static List<ColorAdjuster> Rings(GameObject g)
    {
        var l = new List<ColorAdjuster>();
        for (int i = 1; i <= 3; i++) l.Add(Fade("Ring" + i, g, 0, 0, "chapter-ring" + i));
        return l;
    }

    // a chapter item is a button to its page
    static void Chapter(ChapterItem c, float radius)
    {
        Set(c, "selectedSound", Clip("chapterSelected"));
        Col(c.gameObject, radius);
        UI(c.gameObject, c.gameObject, "showChapter");
    }

    static void LevelScene()
    {
        var root = Obj("GameController");
        var gc = Add<GameController>(root);
        Add<FrameRateCalculator>(root);
        Set(gc, "gameContainer", Obj("GameContainer", root));
        Set(gc, "coinSounds", new List<AudioClip> { Clip("coin1"), Clip("coin2"), Clip("coin3") });
        Set(gc, "planetActivateSound", Clip("planetActivate"));
        Set(gc, "planetDeactivateSound", Clip("planetDeactivate"));

        // the game's camera and what hangs on it
        var cam = Cam("Main Camera", true);
        var cg = cam.gameObject;
        var zoom = cg.GetComponent<tk2dCamera>();
        Add<DragHandler>(cg);
        var follow = Add<CameraFollowInGame>(cg);
        Set(follow, "offset", new Vector3(0, 0, -10));
        var backs = Obj("Backgrounds", cg, 0, 0, 60);
        Set(Add<BackgroundAdjuster>(backs), "camera2d", zoom);
        var bg = Obj("Background", cg, 0, 0, 63);
        Rend(bg, 0);
        var size = Add<BackgroundPlaneSize>(bg);
        Set(size, "cam", cam);
        Set(size, "camera2d", zoom);
        Set(gc, "backgroundAdjuster", Add<TextureColorAdjuster>(bg));
        var noise = Obj("BackgroundNoise", backs, 0, 0, 2);
        Rend(noise);
        Add<BackgroundNoise>(noise);
        var tiles = Obj("BackgroundTiles", backs, 0, 0, 1);
        Rend(tiles);
        Set(Add<BackgroundTiling>(tiles), "_horizontalTiles", 4f);
        var stars = Obj("BackgroundStars", backs, 0, 0, 1);
        Rend(stars);
        Set(Add<backgroundStars>(stars), "_starsAlpha", 0.6f);
        var gyro = Obj("GyroStars", backs);
        Rend(gyro);
        Add<GyroController>(gyro);
        var emitter = Obj("Emitter", cg, 0, 0, 35);
        Add<ParticleSystem>(emitter);
        Add<Emitter>(emitter);

        // the interface, seen by its own camera away from the game
        var ui = Obj("Interface", null, 500);
        var icam = Cam("InterfaceCamera", false, ui);
        Set(follow, "interfaceCamera", icam);
        Set(gc, "interfaceCamera", icam);
        var gradient = Obj("BackgroundGradient", ui, 0, 0, 80);
        Rend(gradient);
        Set(Add<BackgroundGradient>(gradient), "cam", icam);
        var pause = Obj("BackgroundPause", ui, 0, 0, 5);
        Rend(pause);
        Set(Add<BackgroundPause>(pause), "_camera", icam);
        var blur = Obj("GamePausedBackground", ui, 0, 0, 4);
        Rend(blur);
        var gpb = Add<GamePausedBackground>(blur);
        Set(gpb, "camerasToIgnore", new List<Camera> { icam });
        Set(gpb, "_foregroundSprite", Sprite("Foreground", blur, 0, 0, "pause-foreground", 0));
        Set(gc, "indicatorContainer", Obj("Indicators", ui));
        var title = Text("Title", ui, 0, 2, "", 0);
        Set(gc, "titleLabel", title.getTextMesh());
        Set(gc, "titleLabelAdjuster", title);
        Set(gc, "curtain", Fade("Curtain", ui, 0, 0, "curtain", 1));

        var im = Obj("InterfaceManager", ui);
        var gim = Add<GameInterfaceManager>(im);
        Set(gc, "interfaceManager", gim);
        gim.pauseButton = Button("PauseButton", im, 12, 8.5f, root, "pause");
        gim.editorButton = Button("EditorButton", im, 12, 8.5f, root, "backToEditor");
        gim.replayButton = Button("ReplayButton", im, 10, 8.5f, root, "reloadLevel");
        var paused = Obj("PausedMenu", im, 0, -4);
        gim.pausedMenuButton = Button("MenuButton", paused, 0, 0, root, "backToMenu");
        gim.pausedResumeButton = Button("ResumeButton", paused, 0, 4, root, "resume");
        gim.nextLevelButton = Button("NextLevelButton", paused, 2, 0, root, "loadNextLevel");
        var info = Text("InfoText", im, 0, 4, "").gameObject;
        Add<GameInfoText>(info);
        gim.pausedGameInfoText = info;
        Button("CreditsButton", im, -12, 8.5f, root, "toCreditsScene");

        // the won screen: its hero (built first: it starts before WonPlanet hides it) falls onto its planet
        var wonHero = Player("WonHero");
        var won = Obj("WonPlanet", im, -6, -3);
        var floating = Obj("HeroContainer", won);
        Add<Hover>(floating);
        wonHero.transform.parent = floating.transform;
        var planet = Obj("Planet", won);
        Rend(planet);
        Body(planet, 1, true);
        Col(planet, 1);
        var pg = Add<PlanetGravity>(planet);
        pg.size = 1;
        Set(pg, "planetIsActive", true);
        wonHero.GetComponent<GravitySeeker>().planets = new List<Planet> { pg };
        var w = Add<WonPlanet>(won);
        gim.wonPlanetElement = w;
        w.planet = planet;
        w.planetCreator = Add<PlanetCreator>(planet);
        w.playerEmotions = wonHero.GetComponent<PlayerEmotions>();
        w.interfaceElements = new List<Transform> { gim.pausedMenuButton.transform, gim.nextLevelButton.transform };

        TutorialTouch(ui).transform.localPosition = new Vector3(0, -6, 0);
    }

    static void EditorScene()
    {
        var root = Obj("GameEditor");
        var ed = Add<GameEditor>(root);
        Add<LevelGenerator>(root);
        Add<LevelLoad>(root);
        ed.gameContainer = Obj("GameContainer", root);
        var cam = Cam("Main Camera", true);
        ed.cameraFollowScript = Add<CameraFollow>(cam.gameObject);
        ed.cameraFollowScript.offset = new Vector3(0, 0, -10);
        var status = Obj("StatusMessage", root, 0, -9);
        Add<tk2dTextMesh>(status);
        Add<EditorStatusMessage>(status);
        ed._editorStatusMessage = status;
        var bar = Obj("Buttons", root, -12, 8.5f);
        string[] b = { "AddHero", "addHero", "AddPlanet", "addPlanet", "AddCoin", "addCoin", "AddBlackHole", "addBlackHole",
            "AddMeteoriteSwarm", "addMeteoriteSwarm", "Save", "saveLevel", "Load", "toogleDropdown", "New", "createNewGame", "Test", "testCurrentLevel" };
        for (int i = 0; i < b.Length; i += 2) Button(b[i], bar, i * 1.2f, 0, root, b[i + 1]);
    }

    static void SettingsScene()
    {
        var root = Obj("SettingsController");
        var sc = Add<SettingsController>(root);
        sc.effectSlider = Slider("EffectSlider", "Effect", root, 2);
        sc.musicSlider = Slider("MusicSlider", "Music", root, -2);
        var im = Obj("InterfaceManager", root);
        sc.interfaceManager = Add<SettingsInterfaceManager>(im);
        Set(sc.interfaceManager, "homeButton", Button("HomeButton", im, -12, 8.5f, root, "backToMenu"));
        Cam("Main Camera", true);
    }

    static SettingsSlider Slider(string name, string label, GameObject root, float y)
    {
        var g = Obj(name, root, 0, y);
        Sprite("Bar", g, 0, 0, "slider-bar");
        var s = Add<SettingsSlider>(g);
        var knob = Sprite("Knob", g, 0, 0, "slider-knob").gameObject;
        Col(knob, 0.6f);
        Set(s, "knob", knob.transform);
        Button(label + "Minus", g, -4.5f, 0, g, "decreaseByStep");
        Button(label + "Plus", g, 4.5f, 0, g, "increaseByStep");
        return s;
    }
}
