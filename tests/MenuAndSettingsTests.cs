using System.Collections.Generic;
using UnityEngine;
using Xunit;

// the menu's pages and level items, the settings scene and its sliders
public class MenuAndSettingsTests : TestBase
{
    [Fact]
    public void MenuPagesAndShowsAWonLevel()
    {
        StartReturning("level_1");
        var drag = Find<PagedDragHandler>();
        drag.showPage(2, 0f);
        Run("frames 40", "click Chapter1", "frames 40");
        Assert.Equal(1, drag.getCurrentPage());
        Assert.Equal("level-unlocked-star", Status(Levels(1)[0]).CurrentSpriteName);
        Assert.Equal("level-unlocked-play", Status(Levels(1)[1]).CurrentSpriteName);
        NoErrors();
    }

    [Fact]
    public void FinishingTheLastLevelShowsTheNextPage()
    {
        StartReturning("level_1", "level_2", "level_5");
        OpenLevel(2, 1);
        Run("frames 150", "tap 0 7", "frames 300", "click NextLevelButton", "frames 150");
        Assert.Equal("MenuScene", LastScene());
        Assert.Equal(3, Find<PagedDragHandler>().getCurrentPage());
        NoErrors();
    }

    [Fact]
    public void PagesSnapByThresholdAndStayInRange()
    {
        StartReturning("level_1");
        var drag = Find<PagedDragHandler>();
        Run("drag 0 0 -2 0 10", "frames 40");
        Assert.Equal(1, drag.getCurrentPage());
        Assert.Equal(-20f, drag.transform.localPosition.x, 2);
        for (int i = 0; i < 3; i++) Run("drag 5 0 -5 0 10", "frames 40");
        Assert.Equal(drag.numberOfPages - 1, drag.getCurrentPage());
        for (int i = 0; i < 5; i++) Run("drag -5 0 5 0 10", "frames 40");
        Assert.Equal(0, drag.getCurrentPage());
        Assert.Equal(0f, drag.transform.localPosition.x, 2);
        NoErrors();
    }

    [Fact]
    public void SettingsChangeAndSaveVolumes()
    {
        StartReturning("level_1");
        Run("click SettingsButton", "frames 60");
        Assert.Equal("SettingsScene", LastScene());
        Run("click EffectMinus");
        Assert.Equal(0.9f, Model.effectVolume, 3);
        ReadBack();
        Assert.Equal(0.9f, Model.effectVolume, 3);
        Run("drag 0 -2 2 -2 10", "frames 10");
        float music = Model.musicVolume;
        Assert.InRange(music, 0.7f, 0.9f);
        Assert.All((List<AudioSource>)Field(Find<BeatManager>(), "sources"), s => Assert.Equal(music, s.volume, 3));
        ReadBack();
        Assert.Equal(music, Model.musicVolume);
        NoErrors();
    }

    [Fact]
    public void SlidersStopAtTheirEnds()
    {
        StartReturning("level_1");
        Run("click SettingsButton", "frames 60");
        var sc = Find<SettingsController>();
        var knob = (Transform)Field(sc.effectSlider, "knob");
        for (int i = 0; i < 12; i++) Run("click EffectPlus");
        Assert.Equal(1f, Model.effectVolume);
        Assert.Equal(3f, knob.localPosition.x, 3);
        for (int i = 0; i < 12; i++) Run("click EffectMinus");
        Assert.Equal(0f, Model.effectVolume);
        Assert.Equal(-3f, knob.localPosition.x, 3);
        Run("drag 0 -2 12 -2 10");
        Assert.Equal(1f, Model.musicVolume);
        Run("drag 3 -2 -12 -2 10");
        Assert.Equal(0f, Model.musicVolume);
        Assert.Equal(-3f, ((Transform)Field(sc.musicSlider, "knob")).localPosition.x, 3);
        NoErrors();
    }
}
