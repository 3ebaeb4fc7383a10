/*
 * Checks the main menu: the values it shows on launch, the free gift countdown, the daily login
 * gift, settings, the recompense reward and the banner layout. Each test launches on fresh save
 * data, presses handlers by name or calls managers directly, runs simulated seconds so payouts
 * finish, then reads texts, singletons and PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    [Fact]
    public void HomeShowsTheValuesAndTheFreeGiftCountsDownPaysAndWaitsLonger()
    {
        Launch();
        Assert.Equal("0", Find<Text>("Gold").text);
        Assert.Equal("Level 1", Find<Text>("Level").text);
        Assert.Equal("Best: 0", Find<Text>("BestScore").text);
        // 1/35 to three decimals, about 0.029.
        Assert.Equal(1f / 35, Find<Image>("ProgressBowStore").fillAmount, 3);
        string clock = Find<Text>("TimeGift").text;
        Engine.Run(2);
        Assert.NotEqual(clock, Find<Text>("TimeGift").text);

        // A saved TimeGift of 300 makes the clock read 00 00, so the gift is ready.
        PlayerPrefs.SetFloat("TimeGift", 300);
        Engine.Run(0.1f);
        Assert.Equal("00 00", Find<Text>("TimeGift").text);
        Press("UIManager.PressedGiftBtnMainPanel");
        Engine.Run(1.5f);

        Assert.InRange(GameController.instance.gold, 30, 49);
        Assert.False(UIManager.instance.EffectGoldGiftPanel.activeSelf);
        // The payout is 30 to 49 gold and TimeOfGift grows from the first-launch 5 to 10; the new
        // countdown then starts with 09.
        Assert.Equal(10, PlayerPrefs.GetInt("TimeOfGift"));
        Assert.StartsWith("09", Find<Text>("TimeGift").text);
        AssertNoErrors();
    }

    [Fact]
    public void LoginGiftPaysDayOneThenDayTwoOnTheNextDay()
    {
        Launch();
        Assert.True(DailyBonusManager.instance.dailyBonusPanel.activeSelf);
        Press("DailyBonusManager.GetGiftDaily");
        Engine.Run(1.5f);
        Assert.Equal(50, GameController.instance.gold);
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));

        // Backdating LastOpenDay by one calendar day makes the relaunch a new day: day two pays
        // 100, taking gold from 50 to 150.
        PlayerPrefs.SetString("LastOpenDay", DateTime.Now.Date.AddDays(-1).ToString());
        Relaunch();
        Assert.True(DailyBonusManager.instance.dailyBonusPanel.activeSelf);
        Press("DailyBonusManager.GetGiftDaily");
        Engine.Run(1.5f);

        Assert.Equal(2, PlayerPrefs.GetInt("Day"));
        Assert.Equal(150, GameController.instance.gold);
        AssertNoErrors();
    }

    [Fact]
    public void LoginGiftIsNotShownTwiceOnOneDay()
    {
        Launch();
        Press("DailyBonusManager.GetGiftDaily");
        Relaunch();

        Assert.False(DailyBonusManager.instance.dailyBonusPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));
    }

    [Fact]
    public void SettingsCycleTheLanguageAndSaveTheToggles()
    {
        Launch();
        Press("UIManager.PressedSettingBtnMainPanel");
        // Each press moves one language on: English, then Russian, then German, saved as 2.
        Press("UIManager.PressedLanguageBtnSettingPanel", "false");
        Assert.Equal("Кампания", LanguageManager.instance.modeCampain.text);
        Press("UIManager.PressedLanguageBtnSettingPanel", "false");
        Assert.Equal("Kampagne", LanguageManager.instance.modeCampain.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Language"));

        Press("UIManager.PressedSoundBtnSettingPanel");
        Press("UIManager.PressedMusicBtnSettingPanel");
        Press("UIManager.PressedControlBtnSettingPanel");

        // Each toggle flips its saved flag: sound and audio off as 0, control moved to 1.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("Audio"));
        Assert.Equal(1, PlayerPrefs.GetInt("Control"));
        Assert.False(SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled);
        AssertNoErrors();
    }

    [Fact]
    public void RecompensePaysHealsShieldsAndGold()
    {
        Launch();
        // Opened by calling UIManager directly, not through a button press.
        UIManager.instance.OnStartRecompense();
        Press("UIManager.PressedOkRecompensePanel");
        Engine.Run(1.5f);

        Assert.Equal(3, GameController.instance.heal);
        Assert.Equal(3, GameController.instance.shield);
        Assert.Equal(500, GameController.instance.gold);
        AssertNoErrors();
    }

    [Fact]
    public void TheBannerLiftsThePanels()
    {
        Launch();
        Find<BannerManager>("BannerManager").SetUIHaveBanner();

        // The banner moves the main panel's bottom edge up to 90 and its background's to -100.
        Assert.Equal(90, ((RectTransform)UIManager.instance.mainPanel.transform).offsetMin.y);
        Assert.Equal(-100, ((RectTransform)UIManager.instance.bgMainPanel.transform).offsetMin.y);
    }
}
