// The host that does Unity's part for this project (scenes, prefabs, frames, input): the prefabs, built fresh on each Instantiate.
using System.Collections.Generic;
using UnityEngine;

public static partial class Host
{
    // the editor picks items with the right mouse button only off layer 0, and saves all but layer 8
    const int ItemLayer = 9;

    static void RegisterPrefabs()
    {
        EngineHost.RegisterPrefab("Player", () => Player("Player"));
        EngineHost.RegisterPrefab("Editor/Player", () => { var g = Player("Player"); g.tag = "Untagged"; g.rigidbody.isKinematic = true; return g; });
        EngineHost.RegisterPrefab("GoodCoin", Coin);
        EngineHost.RegisterPrefab("Planet", () => Planet("Planet", null, ItemLayer));
        EngineHost.RegisterPrefab("BlackHole", BlackHole);
        EngineHost.RegisterPrefab("MeteoriteSwarm", () => { var g = Obj("MeteoriteSwarm"); Add<MeteoriteSwarm>(g); return g; });
        EngineHost.RegisterPrefab("Meteorite", Meteorite);
        EngineHost.RegisterPrefab("CoinParticles", () => { var g = Obj("CoinParticles"); Add<ParticleSystem>(g).duration = 1; Add<CoinParticle>(g); return g; });
        EngineHost.RegisterPrefab("Indicator", Indicator);
        EngineHost.RegisterPrefab("LevelItem", LevelItem);
        EngineHost.RegisterPrefab("MenuStar", () => { var g = Obj("MenuStar"); Add<MenuStar>(g).spriteAdjuster = Fade("Sprite", g, 0, 0, "menu-star"); return g; });
        EngineHost.RegisterPrefab("Editor/MeteoriteSwarmDirection", () =>
        {
            var g = Obj("MeteoriteSwarmDirection");
            g.tag = "helper";
            g.layer = ItemLayer;
            Sprite("Arrow", g, 0, 0, "editor-direction");
            Col(g, 0.5f);
            return g;
        });
        EngineHost.RegisterAsset("Editor/MeteoriteSwarmDirectionLine", Mat("MeteoriteSwarmDirectionLine"));
    }

    // the hero: body, face with eyes and mouth; the menu and the won screen build one too
    static GameObject Player(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var g = Obj(name, parent, x, y);
        g.tag = "Player";
        g.layer = ItemLayer;
        Body(g, 1, false).constraints = RigidbodyConstraints.FreezePositionZ;
        Col(g, 0.4f);
        Add<GravitySeeker>(g);
        var bodyContainer = Obj("BodyContainer", g);
        Add<Breathe>(bodyContainer);
        var body = Tint(Sprite("Body", bodyContainer, 0, 0, "hero-body"), "hero_a").gameObject;
        var face = Obj("FaceContainer", g);
        var e = Add<PlayerEmotions>(g);
        e.leftEye = Eye("LeftEye", face, -0.15f);
        e.rightEye = Eye("RightEye", face, 0.15f);
        e.mouthScript = Add<Mouth>(Tint(Sprite("Mouth", face, 0, -0.15f, "hero-mouth"), "hero_b").gameObject);
        Add<Statistics>(g);
        var squash = Add<PlayerSquash>(g);
        Set(squash, "body", body);
        Set(squash, "bodyContainer", bodyContainer);
        Set(squash, "faceContainer", face);
        Set(squash, "collidesWithPlanetSound", Clip("heroHitsPlanet"));
        Add<EyeReflection>(Sprite("Reflection", g, 0.1f, 0.2f, "hero-reflection").gameObject);
        return g;
    }

    static Eye Eye(string name, GameObject face, float x)
    {
        var g = Tint(Sprite(name, face, x, 0.1f, "hero-eye"), "hero_c").gameObject;
        var e = Add<Eye>(g);
        e.pupil = Tint(Sprite("Pupil", g, 0, 0, "hero-pupil"), "hero_d").gameObject;
        Add<Blink>(g);
        return e;
    }

    // a sprite in the theme's colour of that key
    static tk2dSprite Tint(tk2dSprite s, string key)
    {
        Add<TintSprite>(s.gameObject).key = key;
        return s;
    }

    static GameObject Coin()
    {
        var g = Obj("GoodCoin");
        g.tag = "coin";
        g.layer = ItemLayer;
        var s = Fade("Sprite", g, 0, 0, "fragment-1", 1);
        Add<Coin>(g).sprite = s;
        Add<GameEditorCoin>(g).sprite = Sprite("Glow", g, 0, 0, "fragment-glow");
        Add<ItemBreathe>(g);
        Col(g, 0.5f, true);
        return g;
    }

    // a planet: the level's (Planet prefab) and the menu's home planet
    static GameObject Planet(string name, GameObject parent, int layer)
    {
        var g = Obj(name, parent);
        g.layer = layer;
        Rend(g);
        Body(g, 1, true);
        Col(g, 1);
        var a = Add<AudioSource>(g);
        a.clip = Clip("planetHum");
        a.loop = true;
        Add<PlanetGravity>(g).impactSound = Clip("planetImpact");
        Add<PlanetCreator>(g);
        return g;
    }

    static GameObject BlackHole()
    {
        var g = Obj("BlackHole");
        g.layer = ItemLayer;
        Body(g, 50, true);
        Col(g, 0.5f, true);
        var a = Add<AudioSource>(g);
        a.clip = Clip("blackHoleHum");
        a.loop = true;
        Add<BlackHole>(g);
        for (int i = 1; i <= 2; i++)
        {
            var r = Add<BlackHoleEllipsis>(Sprite("Ring" + i, g, 0, 0, "blackhole-ring" + i).gameObject);
            r._randomStartRotation = r._randomRotationSpeed = true;
            r._minRandomSpeed = 20 * i;
            r._maxRandomSpeed = 40 * i;
        }
        return g;
    }

    static GameObject Meteorite()
    {
        var g = Obj("Meteorite");
        Sprite("Sprite", g, 0, 0, "meteorite");
        Body(g, 1, false).constraints = RigidbodyConstraints.FreezePositionZ;
        Col(g, 0.5f);
        Add<Meteorite>(g);
        return g;
    }

    static GameObject Indicator()
    {
        var g = Obj("Indicator");
        var i = Add<Indicator>(g);
        var container = Obj("SpriteContainer", g);
        Set(i, "spriteContainer", container);
        Set(i, "sprite", Sprite("Sprite", container, 0, 0, "pointer-fragment"));
        return g;
    }

    // a level of a chapter in the menu; LevelChapterItem sets its index
    static GameObject LevelItem()
    {
        var g = Obj("LevelItem");
        var li = Add<LevelItem>(g);
        Set(li, "background", Fade("Background", g, 0, 0, "level-unlocked-background"));
        Set(li, "border", Fade("Border", g, 0, 0, "level-unlocked-ring100"));
        Set(li, "status", Fade("Status", g, 1.3f, 0, "level-unlocked-play"));
        Set(li, "levelName", Text("Name", g, 0, 0, "", 0));
        Col(g, 1.2f);
        UI(g, g, "itemSelected");
        return g;
    }

    // the touch hint: a center sprite and two circles
    static GameObject TutorialTouch(GameObject parent)
    {
        var g = Obj("TutorialTouch", parent);
        var t = Add<TutorialTouch>(g);
        var center = Sprite("Center", g, 0, 0, "tutorial-center").gameObject;
        Rend(center);
        Set(t, "_center", center);
        Set(t, "_circle1", Obj("Circle1", g));
        Set(t, "_circle2", Obj("Circle2", g));
        Set(t, "_circleMaterial", Mat("TutorialCircle"));
        return g;
    }
}
