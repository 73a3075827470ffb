using System.Linq;
using UnityEngine;
using Xunit;

// the adaptive music, the planets' textures and the theme's colours, the hero's face and the backgrounds
public class LookAndSoundTests : TestBase
{
    [Fact]
    public void MusicLevelRisesWithCoinsFallsOverTimeAndTheSoundTestSetsIt()
    {
        StartReturning();
        OpenLevel(1, 0);
        BeatManager.resetLevel();
        Run("frames 150", "tap 7 0", "frames 100");
        Assert.Equal(1, BeatManager.getLevel());
        Run("frames 800");
        Assert.Equal(0, BeatManager.getLevel());
        Run("scene SoundTestScene", "gui +", "gui +", "gui +", "gui -", "frames 1", "print");
        Assert.Contains("[gui] level: 2", Out);
        NoErrors();
    }

    [Fact]
    public void PlanetTexturesFollowTheirModeAndTheThemeColoursTheHero()
    {
        StartReturning();
        var planet = (GameObject)Object.Instantiate(Resources.Load("Planet"));
        var creator = planet.GetComponent<PlanetCreator>();
        foreach (PlanetMode mode in new[] { PlanetMode.striped, PlanetMode.sinus, PlanetMode.perlin })
        {
            creator.model = new PlanetItemModel { planetMode = mode };
            int r = creator.model.resolution;
            creator.generateTexture();
            var tex = (Texture2D)planet.renderer.sharedMaterial.mainTexture;
            var rows = Enumerable.Range(0, r).Select(y => Enumerable.Range(0, r).Select(x => tex.GetPixel(x, y)).Distinct().Count()).ToList();
            var colours = Enumerable.Range(0, r * r).Select(i => tex.GetPixel(i % r, i / r)).Distinct().ToList();
            Assert.True(colours.Count > 1, mode + " is one colour");
            if (mode == PlanetMode.striped) Assert.All(rows, n => Assert.Equal(1, n));
            if (mode == PlanetMode.sinus) Assert.Contains(rows, n => n > 1);
            if (mode == PlanetMode.perlin) Assert.Subset(new[] { creator.model.baseColor, creator.model.middleColor, creator.model.highColor }.ToHashSet(), colours.ToHashSet());
        }
        OpenLevel(1, 0);
        Run("frames 2");
        var body = Model.currentLevelItems.gravitySeekerScript.GetComponentInChildren<tk2dSprite>();
        Assert.Equal(new Color(0x4E / 255f, 0xCD / 255f, 0xC4 / 255f), body.color);
        NoErrors();
    }

    [Fact]
    public void TheHeroLooksAtTheCoinOpensItsMouthAndTheBackgroundsFollowTheZoom()
    {
        StartReturning();
        OpenLevel(1, 0);
        Run("frames 100");
        var hero = Model.currentLevelItems.gravitySeekerScript.GetComponent<PlayerEmotions>();
        Assert.True(hero.leftEye.pupil.transform.localPosition.x > 0.03f);
        Assert.Equal(0f, hero.mouthScript.transform.localScale.y);
        Run("tap 7 0", "frames 100");
        Assert.True(hero.mouthScript.transform.localScale.y > 0.5f);
        var squash = hero.GetComponent<PlayerSquash>();
        Run("frames 30");
        Assert.Equal(((GameObject)Field(squash, "bodyContainer")).transform.localRotation, ((GameObject)Field(squash, "faceContainer")).transform.localRotation);
        float zoom = Find<tk2dCamera>().ZoomFactor;
        Assert.NotEqual(1f, zoom);
        Assert.Equal(1 / zoom, Obj("Backgrounds").transform.localScale.x, 3);
        NoErrors();
    }
}
