/*
 * Exercises a Unity game's bow and outfit stores through a harness that launches the game, presses
 * named UI handlers, taps objects and advances time with Engine.Run. Each test first writes saved
 * preferences (unlocked bows, gold, enemy count or audio), then drives the UI and checks the
 * controller and manager singletons and the saved prefs. Random unlocks run as a timed spin, so
 * results are read only after enough time has been run.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>
    /// With no indices the game launches on its default save; otherwise the indices are saved as
    /// "BowUnlocked" exactly as given, duplicates included.
    /// </summary>
    private static void OpenBowStore(params int[] bowUnlocked)
    {
        if (bowUnlocked.Length == 0) Launch();
        else LaunchWith(() => PlayerPrefsX.SetIntArray("BowUnlocked", bowUnlocked));
        Press("UIManager.PressedBowStoreBtnMainPanel");
    }

    private static void OpenBowStoreWithGold(int gold)
    {
        // Gold is seeded through ObscuredPrefs, not PlayerPrefs.
        LaunchWith(() => ObscuredPrefs.SetInt("Gold", gold));
        Press("UIManager.PressedBowStoreBtnMainPanel");
    }

    /// <summary>
    /// Looked up on every access, so it follows the panel that exists after a relaunch.
    /// </summary>
    private static SuperScrollUI BowStore => UIManager.instance.bowStorePanel.GetComponent<SuperScrollUI>();

    [Fact]
    public void BowStorePicksEquipsAndUnlocksARandomBowForGold()
    {
        OpenBowStoreWithGold(1000);
        Tap("Bow3");
        Assert.Equal("Ranger", Find<Text>("SelectedBow").text);
        Assert.Equal(0, GameController.instance.currentBow);

        Press("BowStorePanel/SuperScrollUI.PressedUnlockBowBtn");
        // Five seconds lets the spin finish before its result is read.
        Engine.Run(5);

        var unlocked = UIManager.instance.bowUnlockeds;
        // The launch leaves one bow unlocked, so one paid unlock makes two; 1000 falling to 700
        // puts the price at 300.
        Assert.Equal(2, unlocked.Count);
        Assert.InRange(unlocked[1], 0, 5);
        Assert.True(UIManager.instance.bowUI[unlocked[1]].canUse);
        Assert.Equal(700, GameController.instance.gold);
        Assert.True(UIManager.instance.getNewWeaponPanel.activeSelf);
        Press("UIManager.PressedEquipGetNewWeaponPanel");
        Assert.Equal(unlocked[1], PlayerPrefs.GetInt("CurBow"));
        AssertNoErrors();
    }

    [Fact]
    public void RandomUnlockIsRefusedWhenGoldIsShort()
    {
        OpenBowStoreWithGold(299);
        // At 299, one short of 300, the unlock button takes no raycasts.
        Assert.False(Find<Image>("Unlock").raycastTarget);
        // The handler is pressed directly anyway, to show the refusal holds without the button.
        Program.Press("BowStorePanel/SuperScrollUI.PressedUnlockBowBtn", null);
        Engine.Run(5);

        Assert.Single(UIManager.instance.bowUnlockeds);
        Assert.Equal(299, GameController.instance.gold);
        Assert.False(BowStore.randomSpin.activeSelf);
    }

    [Fact]
    public void ARandomUnlockPaidForGoesOnAndIsGrantedWhileTheStoreIsClosed()
    {
        OpenBowStoreWithGold(1000);
        var spin = BowStore.randomSpin.GetComponent<Image>();
        Press("BowStorePanel/SuperScrollUI.PressedUnlockBowBtn");
        // A tenth of a second starts the spin before the store is closed mid-spin.
        Engine.Run(0.1f);
        Press("UIManager.PressedBackBtnBowStorePanel");
        Engine.Run(1);
        // The 300 is already taken while the spin is still running.
        Assert.Equal("700", Find<Text>("Gold").text);

        // Reopened, the spin runs its two laps or more from where it was, not one step to the first slot.
        Press("UIManager.PressedBowStoreBtnMainPanel");
        Engine.Run(2.5f);
        Assert.Single(UIManager.instance.bowUnlockeds);
        // Polls in 0.05 s steps, at most 60 of them, while the spin image stays white.
        for (int i = 0; i < 60 && spin.color == Color.white; i++) Engine.Run(0.05f);
        Press("UIManager.PressedBackBtnBowStorePanel");
        Engine.Run(2);

        Assert.Equal(2, UIManager.instance.bowUnlockeds.Count);
        Assert.True(BowStore.scroll.enabled);
        AssertNoErrors();
    }

    [Fact]
    public void TappingAnUnlockedBowEquipsItAndItsInfoBubbleOpensItsCard()
    {
        OpenBowStore(0, 5);
        Tap("Bow5");
        Assert.Equal(5, GameController.instance.currentBow);
        Assert.Equal(5, PlayerPrefs.GetInt("CurBow"));
        Assert.True(UIManager.instance.infoObjBowStorePanel.activeSelf);

        Tap("BowInfoButton");

        Assert.True(UIManager.instance.infoCharBowStorePanel.activeSelf);
    }

    [Fact]
    public void ABowUpgradeNeedsThreePiecesAndIsSavedAcrossLaunches()
    {
        // Four saved entries for bow 0; after one upgrade the button is off, in line with three
        // being spent.
        OpenBowStore(0, 0, 0, 0);
        Assert.True(UIManager.instance.upgradeBtnBowStore.raycastTarget);
        Press("UIManager.PressedUpgraBowBowStore");
        Assert.Equal(1, UpgradeManager.instance.bowLevel[0]);
        Assert.False(UIManager.instance.upgradeBtnBowStore.raycastTarget);

        Relaunch();
        Press("UIManager.PressedBowStoreBtnMainPanel");

        Assert.Equal(1, UpgradeManager.instance.bowLevel[0]);
        // The level shows as a suffix on the bow's name.
        Assert.Equal("Wood +1", UIManager.instance.bowUI[0].nameBowTxt.text);
        AssertNoErrors();
    }

    [Fact]
    public void OnlyUnlockedBowSlotsAreUsable()
    {
        OpenBowStore(0, 7);

        Assert.True(UIManager.instance.bowUI[7].canUse);
        Assert.False(UIManager.instance.bowUI[7].mask.activeSelf);
        Assert.False(UIManager.instance.bowUI[8].canUse);
        Assert.True(UIManager.instance.bowUI[8].mask.activeSelf);
        // With two bows unlocked, the other 28 slots are listed as locked.
        Assert.Equal(28, UIManager.instance.bowlockeds.Count);
    }

    [Fact]
    public void AMissionReachedUnlocksTheOutfitWhichIsEquippedAndUpgradedForGold()
    {
        LaunchWith(() => PlayerPrefs.SetInt("EnemyCount", 10));
        Assert.True(UIManager.instance.getNewWeaponPanel.activeSelf);
        Assert.Equal("Ninja", UIManager.instance.nameNewWeapon.text);
        Press("UIManager.PressedEquipGetNewWeaponPanel");
        Assert.Equal(0, GameController.instance.currentOutfit);
        // The saved array holds 1 while currentOutfit is 0; the tapped "Outfit1" is read back at
        // outfitUI[0].
        Assert.Equal(new[] { 1 }, PlayerPrefsX.GetIntArray("OutfitUnlocked"));

        // Gold is set straight on the controller after launch, with nothing saved.
        GameController.instance.gold = 1000;
        Press("UIManager.PressedOutFitBtnMainPanel");
        Tap("Outfit1");
        Assert.True(UIManager.instance.upgradeBtnOutfitStore.raycastTarget);
        Press("UIManager.PressedUpgradeOutfitStore");

        Assert.Equal(1, UpgradeManager.instance.outfitLevel[0]);
        // The first upgrade costs 100, and the next price shown is 200.
        Assert.Equal(900, GameController.instance.gold);
        Assert.Equal("200", UIManager.instance.goldEnoughUpgradeOutfitStore.text);
        AssertNoErrors();
    }

    [Fact]
    public void AnOutfitShortOfItsMissionStaysLockedAndShowsItsProgress()
    {
        LaunchWith(() => PlayerPrefs.SetInt("EnemyCount", 4));
        Press("UIManager.PressedOutFitBtnMainPanel");
        Tap("Outfit1");

        var slot = UIManager.instance.outfitUI[0];
        Assert.False(slot.canUse);
        Assert.Equal("4/10", slot.mission.text);
        // -1 means no outfit is equipped.
        Assert.Equal(-1, GameController.instance.currentOutfit);
        Assert.False(UIManager.instance.getNewWeaponPanel.activeSelf);
    }

    [Fact]
    public void EffectsAreSilentWithTheAudioSettingOff()
    {
        LaunchWith(() => PlayerPrefs.SetInt("Audio", 0));
        Press("UIEffect.EffectClickDownButton", "MainPanel");
        Assert.Null(SoundAndAudioManager.instance.otherSource.lastShot);

        Press("UIManager.PressedSettingBtnMainPanel");
        // Toggling the setting turns the click sound back on for later presses.
        Press("UIManager.PressedMusicBtnSettingPanel");
        Press("UIEffect.EffectClickDownButton", "ControlSide");
        Assert.Same(SoundAndAudioManager.instance.clickButton, SoundAndAudioManager.instance.otherSource.lastShot);
    }
}
