/*
 * Covers the loading scene: the save values a first launch writes, the loading bar filling, the
 * move to scene 1, and that a later launch leaves existing data alone.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchSeedsSaveDataFillsTheBarAndLoadsTheGameScene()
    {
        // A German system language on first launch saves Language as 2.
        Application.systemLanguage = SystemLanguage.German;
        Engine.LoadScene(0);
        var bar = Find<Image>("LoadingBar");

        Engine.Run(0.5f);

        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(new[] { 0 }, PlayerPrefsX.GetIntArray("BowUnlocked"));
        Assert.Equal(0, ObscuredPrefs.GetInt("Gold"));
        Assert.Equal(2, PlayerPrefs.GetInt("Language"));
        Assert.Equal(-1, PlayerPrefs.GetInt("CurOutfit"));
        Assert.Equal(5, PlayerPrefs.GetInt("TimeOfGift"));
        Assert.Equal(1f, bar.fillAmount);
        Assert.Equal(1, Engine.LoadedScene);
        Assert.NotNull(GameController.instance);
        AssertNoErrors();
    }

    [Fact]
    public void SaveDataIsSeededOnlyOnce()
    {
        // IsFirstPlay 1 marks the data as seeded, so Level 7 is kept.
        PlayerPrefs.SetInt("IsFirstPlay", 1);
        PlayerPrefs.SetInt("Level", 7);

        Launch(0.5f);

        Assert.Equal(7, PlayerPrefs.GetInt("Level"));
    }
}
