using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : GameTest
{
    [Fact]
    public void J9_TheBossListShowsItsRowsAndTheCompletionWheelPaysItsGift()
    {
        Launch();
        Press("UIManager.PressedBlackListBtnMainPanel");
        Engine.Run(1);
        var rows = UIManager.instance.contentParentBlackList.Cast<Transform>().ToList();
        Assert.Equal(new[] { "Ninja", "Knight", "Pirate" }, rows.Select(r => r.GetChild(0).GetChild(3).GetComponent<Text>().text));
        Assert.All(rows, r => Assert.False(r.GetChild(0).GetChild(2).gameObject.activeSelf));

        Press("UIManager.OnCompleteBlackListPanel", "true");
        Engine.Run(0.5f);
        Assert.True(UIManager.instance.completeBlackListPanel.activeSelf);
        Assert.Equal(3, UIManager.instance.contentCompleteBlackList.childCount);
        Press("UIManager.PressedClaimBtnCompleteBlackList");
        Engine.Run(5);
        Assert.True(UIManager.instance.tradeCompleteBlackList.activeSelf);
        Press("UIManager.PressedNoTrade");
        Engine.Run(1.5f);

        bool gotBow = UIManager.instance.bowUnlockeds.Count == 2;
        Assert.True(gotBow || GameController.instance.gold >= 50, "the wheel paid nothing");
        Assert.True(UIManager.instance.spinAgain.activeSelf);
        AssertNoErrors();
    }

    [Fact]
    public void TheWheelRefreshesFreeOnceThenByAd()
    {
        Launch();
        Press("UIManager.OnCompleteBlackListPanel", "true");
        Engine.Run(0.5f);
        Press("UIManager.PressedRefreshBtnCompleteBlackListPanel");

        Assert.Equal(1, PlayerPrefs.GetInt("IsFreeRefresh"));
        Assert.True(UIManager.instance.watchAdsRefreshCompleteBlackList.activeSelf);
        int firstGold = int.Parse(Find<Text>("WheelGold0").text);
        Assert.InRange(firstGold, 100, 199);
    }

    [Fact]
    public void J11_AMissionMetIsClaimedForGoldAndScore()
    {
        Launch();
        PlayerPrefs.SetInt("PlayModeCampainNTime", 1);
        Press("DailyBonusManager.PressedBtnMissionMainPanel");
        Assert.Equal(1, PlayerPrefsX.GetIntArray("Day1")[0]);
        Assert.Equal(0, PlayerPrefsX.GetIntArray("Day1")[1]);

        Press("DailyBonusManager.PressedGetGoldMission", "0");
        Engine.Run(2.5f);

        Assert.Equal(2, PlayerPrefsX.GetIntArray("Day1")[0]);
        Assert.Equal(50, GameController.instance.gold);
        Assert.StartsWith("30", DailyBonusManager.instance.progressRewardTxt.text);
        AssertNoErrors();
    }

    [Fact]
    public void J13_APurchaseAnsweredUnpaidGrantsNothingAndAPaidOneGrantsThePack()
    {
        Launch();
        Press("UIManager.PressedBuyCoinCoinStore", "0");
        Press("UIManager.PressedBuyNowStarterPackPanel");
        Press("UIManager.PressedGetVipAccessPanel");
        Engine.Run(1);
        Assert.Equal(0, GameController.instance.gold);
        Assert.Equal(0, PlayerPrefs.GetInt("IsStarterPack"));
        Assert.Equal(0, GameController.instance.isVipAccess);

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
    public void J14_TheFirstWatchAdsTierPaysItsRewardAndOpensTheNext()
    {
        Launch();
        Assert.True(UIManager.instance.watchAdsBonusPanel.activeSelf);
        int bow = UIManager.instance.idBowBonusWatAdsBonusPanel[0];
        Press("UIManager.PressedWatchAdsBonusBtn");
        Engine.Run(1);

        Assert.Equal(35, GameController.instance.gold);
        Assert.Equal(2, GameController.instance.heal);
        Assert.Contains(bow, UIManager.instance.bowUnlockeds);
        Assert.Equal(1, PlayerPrefs.GetInt("CountWatchAdsBonus"));
        Assert.True(UIManager.instance.getVideoRewardPanel.activeSelf);
        Press("UIManager.PressedNoThanksGetVideoRewardPanel");
        Assert.True(UIManager.instance.claimTabWatchAdsBonusPanel[1].activeSelf);
        Assert.True(UIManager.instance.unClaimTabWatchAdsBonusPanel[0].activeSelf);
        AssertNoErrors();
    }
}
