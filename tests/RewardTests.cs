/*
 * Runs the reward flows: the boss black list and its prize wheel, daily missions, store purchases
 * decided by the bridge's paid answer, and the watch-ads tiers. Tests seed save data with
 * LaunchWith when the start state matters, press UIManager or DailyBonusManager handlers by name,
 * run simulated seconds so effects and transfers finish, then check gold, items, unlocked bows and
 * saved counters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Xunit;

public class RewardTests : GameTest
{
    [Fact]
    public void BeatingTheListsLastBossOpensItsWheelWhichPays()
    {
        LaunchWith(() =>
        {
            PlayerPrefs.SetInt("Level", 3);
            PlayerPrefs.SetInt("IsPlayTutorial", 1);
        });
        Press("UIManager.PressedBlackListBtnMainPanel");
        Engine.Run(2);
        var rows = UIManager.instance.contentParentBlackList.Cast<Transform>().ToList();
        // Rows are read by child position (GetChild(0), then 3 for the name and 2 for the done
        // mark), so changing the row layout breaks these checks.
        Assert.Equal(new[] { "Ninja", "Knight", "Pirate" }, rows.Select(r => r.GetChild(0).GetChild(3).GetComponent<Text>().text));
        Assert.Equal(new[] { true, true, false }, rows.Select(r => r.GetChild(0).GetChild(2).gameObject.activeSelf));
        // The third, unbeaten row's bow; the boss met below must carry it.
        int lastBow = UIManager.instance.bowBlackLists[2];
        Press("UIManager.PressedBackBtnBlackListPanel");

        Press("UIManager.PressedModeCampainBtnMainPanel");
        Manager.instance.player1.hp = Manager.instance.player1.curHp = 1000;
        // Up to five head kills until the boss spawns, so a missing boss fails at First below
        // instead of looping.
        for (int i = 0; i < 5 && !Manager.instance.isSpawnBoss; i++)
        {
            var enemy = Engine.Objects.Select(o => o.GetComponent<EnemyController>()).First(e => e != null && !e.isDie);
            enemy.GetHit(enemy.hp, "Head", null, null, 0);
            Engine.Run(1.5f);
        }
        var boss = Engine.Objects.Select(o => o.GetComponent<BossController>()).First(b => b != null);
        Assert.Equal(Manager.instance.bows[lastBow].GetComponent<BowScript>().idAnim, boss.bow.idAnim);
        boss.GetHit(boss.hp, "Head", null, null, 0);
        Engine.Run(4);

        // Beating the third boss raises the level to 4 and completes the list, whose names repeat
        // on the complete panel.
        Assert.Equal(4, GameController.instance.level);
        Assert.True(UIManager.instance.endWinModeCampainPanel.activeSelf);
        Assert.True(UIManager.instance.completeBlackListPanel.activeSelf);
        Assert.Equal(new[] { "Ninja", "Knight", "Pirate" },
            UIManager.instance.contentCompleteBlackList.Cast<Transform>().Select(r => r.GetChild(0).GetChild(3).GetComponent<Text>().text));
        Assert.Equal("Cowboy", UIManager.instance.nameNextBossEndWinGameModeCampain.text);
        Assert.Equal(Manager.instance.bows[UIManager.instance.bowBlackLists[0]].GetComponent<BowScript>().idAnim,
            UIManager.instance.animEndWinGame.GetComponent<SkeletonGraphic>().Skeleton.Attachments["weapon"]);
        Assert.Equal((4, 6), (PlayerPrefs.GetInt("StartLv"), PlayerPrefs.GetInt("EndLv")));

        int gold = GameController.instance.gold;
        Press("UIManager.PressedClaimBtnCompleteBlackList");
        Engine.Run(5);
        Assert.True(UIManager.instance.tradeCompleteBlackList.activeSelf);
        Press("UIManager.PressedNoTrade");
        Engine.Run(1.5f);
        // The wheel's prize is random, so either a second unlocked bow (the starting one plus a
        // prize) or at least 50 more gold passes.
        Assert.True(UIManager.instance.bowUnlockeds.Count == 2 || GameController.instance.gold >= gold + 50, "the wheel paid nothing");
        Press("UIManager.PressedBackBtnCompleteBlackListPanel");
        Assert.False(UIManager.instance.completeBlackListPanel.activeSelf);
        Assert.True(UIManager.instance.endWinModeCampainPanel.activeSelf);
        AssertNoErrors();
    }

    [Fact]
    public void TheWheelRefreshesFreeOnceThenByAd()
    {
        Launch();
        // The wheel panel is opened directly rather than by beating a list.
        UIManager.instance.OnCompleteBlackListPanel(true);
        Engine.Run(0.5f);
        Press("UIManager.PressedRefreshBtnCompleteBlackListPanel");
        // The first refresh is free: it saves IsFreeRefresh 1 and then offers the ad button, with
        // the first slot's gold between 100 and 199.
        Assert.Equal(1, PlayerPrefs.GetInt("IsFreeRefresh"));
        Assert.True(UIManager.instance.watchAdsRefreshCompleteBlackList.activeSelf);
        Assert.InRange(int.Parse(Find<Text>("WheelGold0").text), 100, 199);

        // The ad refreshes too: from the fourth refresh on, the gold doubles.
        for (int i = 0; i < 3; i++) Press("UIManager.PressedRefreshBtnCompleteBlackListPanel");

        Assert.InRange(int.Parse(Find<Text>("WheelGold0").text), 200, 399);
    }

    [Fact]
    public void AMissionMetIsClaimedForGoldAndScore()
    {
        Launch();
        PlayerPrefs.SetInt("PlayModeCampainNTime", 1);
        Press("DailyBonusManager.PressedBtnMissionMainPanel");
        // Day1 holds a state per mission: 1 met but unclaimed, 0 not met, 2 after the claim, as
        // these asserts and the ones below show.
        Assert.Equal(1, PlayerPrefsX.GetIntArray("Day1")[0]);
        Assert.Equal(0, PlayerPrefsX.GetIntArray("Day1")[1]);

        Press("DailyBonusManager.PressedGetGoldMission", "0");
        Engine.Run(2.5f);

        Assert.Equal(2, PlayerPrefsX.GetIntArray("Day1")[0]);
        Assert.Equal(50, GameController.instance.gold);
        // The claim also adds to the reward progress, whose text now begins with 30.
        Assert.StartsWith("30", DailyBonusManager.instance.progressRewardTxt.text);
        AssertNoErrors();
    }

    [Fact]
    public void AfterWeekOneAnEarlierDaysMissionPaysWhatThatDayShows()
    {
        LaunchWith(() =>
        {
            // Seeds a save past week one, with mission counters cleared and only the first entry
            // of Day1 and Day3Week set to 1.
            PlayerPrefs.SetInt("DayMission", 10);
            for (int day = 1; day <= 7; day++) PlayerPrefsX.SetIntArray("Day" + day + "Week", new int[6]);
            PlayerPrefsX.SetIntArray("Day3Week", new[] { 1, 0, 0, 0, 0, 0 });
            PlayerPrefsX.SetIntArray("CountMission", new int[7]);
            PlayerPrefsX.SetIntArray("Day1", new[] { 1, 0, 0, 0, 0, 0 });
        });
        Press("DailyBonusManager.PressedBtnMissionMainPanel");
        Press("DailyBonusManager.LoadDataMission", "0");
        // The claim pays the 80 the panel shows, not the 50 of the week-one test.
        Assert.Equal("80", Find<Text>("MissionGold1").text);

        Press("DailyBonusManager.PressedGetGoldMission", "0");
        Engine.Run(2.5f);

        Assert.Equal(2, PlayerPrefsX.GetIntArray("Day1")[0]);
        Assert.Equal(80, GameController.instance.gold);
        AssertNoErrors();
    }

    [Fact]
    public void APurchaseAnsweredUnpaidGrantsNothingAndAPaidOneGrantsThePack()
    {
        Launch();
        Press("UIManager.PressedCoinStoreMainPanel");
        Press("UIManager.PressedCoinTabCoinStore");
        // Every paid path here runs while the bridge answers unpaid, as the fixture sets for each
        // test, and none grants anything.
        Press("UIManager.PressedBuyCoinCoinStore", "0");
        Press("UIManager.PressedBackBtnCoinStorePanel");
        Press("UIManager.PressedVipAccessBtnMainPanel");
        Press("UIManager.PressedGetVipAccessPanel");
        Press("UIManager.PressedBackBtnVipAccesPanel");
        Press("UIManager.OnStartStarterPackPanel");
        Press("UIManager.PressedBuyNowStarterPackPanel");
        Engine.Run(1);
        Assert.Equal(0, GameController.instance.gold);
        Assert.Equal(0, PlayerPrefs.GetInt("IsStarterPack"));
        Assert.Equal(0, GameController.instance.isVipAccess);

        // With the bridge answering paid, the same press grants the pack.
        LormeTix.Bridge.BridgeController.instance.AnswerPaid(true);
        Press("UIManager.PressedBuyNowStarterPackPanel");
        Engine.Run(1);

        Assert.Equal(1000, GameController.instance.gold);
        Assert.Equal(11, GameController.instance.heal);
        Assert.Equal(1, PlayerPrefs.GetInt("IsStarterPack"));
        Assert.Contains(31, UIManager.instance.bowUnlockeds);
        AssertNoErrors();
    }

    [Fact]
    public void TheFirstWatchAdsTierPaysItsRewardAndOpensTheNext()
    {
        Launch();
        Assert.True(UIManager.instance.watchAdsBonusPanel.activeSelf);
        // The bow promised by the first tier, read before claiming it.
        int bow = UIManager.instance.idBowBonusWatAdsBonusPanel[0];
        Press("UIManager.PressedWatchAdsBonusBtn");
        Engine.Run(1);

        Assert.Equal(35, GameController.instance.gold);
        Assert.Equal(2, GameController.instance.heal);
        Assert.Contains(bow, UIManager.instance.bowUnlockeds);
        Assert.Equal(1, PlayerPrefs.GetInt("CountWatchAdsBonus"));
        Assert.True(UIManager.instance.getVideoRewardPanel.activeSelf);
        // Declining the video offer makes tier 1's claim tab and tier 0's unclaim tab active.
        Press("UIManager.PressedNoThanksGetVideoRewardPanel");
        Assert.True(UIManager.instance.claimTabWatchAdsBonusPanel[1].activeSelf);
        Assert.True(UIManager.instance.unClaimTabWatchAdsBonusPanel[0].activeSelf);
        AssertNoErrors();
    }

    [Fact]
    public void AfterTheFifthWatchAdsTierARelaunchTheSameDayKeepsTheIconHidden()
    {
        // Five tiers saved as done before the relaunch keep the icon hidden from the start.
        LaunchWith(() => PlayerPrefs.SetInt("CountWatchAdsBonus", 5));
        Assert.False(UIManager.instance.watchAdsBonusIcon.activeSelf);
        AssertNoErrors();
    }
}
