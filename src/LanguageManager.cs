/*
 * Pushes localized strings from a language asset into the scene's UI Text fields. SetLanguageTxt
 * reads the dataLanguage.listLanguages entry at GameController.instance.language, copies a few raw
 * words into public strings, writes the panel labels, and calls SetLanguageVipAccess for the
 * tier-dependent VIP texts. SetVipText only records which start-button wording the next
 * SetLanguageTxt call will choose, so it has to run before that call to show up.
 * GameController.instance has to exist before any text is set, and UIManager.instance has to exist
 * before SetVipText(true).
 */
using UnityEngine;
using UnityEngine.UI;
public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake only; a second copy leaves it unchanged.
    /// </summary>
    public static LanguageManager instance;
    /// <summary>
    /// Each listLanguages entry holds one language's words in its contentLanguages;
    /// GameController.instance.language is used directly as the index into this list.
    /// </summary>
    public ScriptableObjectLanguage dataLanguage;
    /// <summary>
    /// Chooses startForFree[1] when true and startForFree[0] when false, so that array needs two
    /// entries when true and one when false; it is changed through SetVipText.
    /// </summary>
    public bool vipPanel;

    [HideInInspector]
    public string level, vip, access, blackList, outfit, bowStore, coinStore;
    [HideInInspector]
    public string share, replay, menu, best, score, player, win, draw;
    [HideInInspector]
    public string left, right, visitUs;

    /// <summary>
    /// The Text references below are written by SetLanguageTxt. Each one it touches has to be
    /// assigned in the Inspector, because an empty reference throws and leaves every later label in
    /// the old language.
    /// </summary>
    [Header("Main Panel")]
    public Text modeCampain;
    public Text mode2Player;
    public Text vipMain;
    public Text blackListMain;
    public Text outfitMain;
    public Text bowStoreMain;
    public Text coinStoreMain;

    [Header("VipAccess Panel")]
    public Text vipHelmet;
    public Text dailyGift;
    public Text money;
    public Text removeAds;
    public Text startForFree;
    public Text infoBonusDailyGift;
    public Text infoBonusGoldIngame;
    public Text infoRemoveAds;

    [Header("ModeCampain")]
    public Text howToPlay;
    public Text killHim;

    [Header("Revive")]
    public Text continueTitle;
    public Text continueBtn;
    public Text noThankBtn;

    [Header("Mode 2 Player")]
    public Text time;

    [Header("EndWinModeCampain Panel")]
    public Text nextLevel;
    public Text menuEndWin;
    public Text bestScoreEndWin;
    public Text crushYourEnemyTotally;

    [Header("EndLoseModeCampain Panel")]
    public Text replayEndLose;
    public Text menuEndLose;
    public Text bestScoreEndLose;
    public Text shareEndLose;

    [Header("EndMode2Player Panel")]
    public Text player1EndPvP;
    public Text player2EndPvP;
    public Text score1EndPvP;
    public Text score2EndPvP;
    public Text headShot1EndPvP;
    public Text headShot2EndPvP;
    public Text shareEndPvp;
    public Text replayEndPvP;
    public Text menuEndPvp;

    [Header("BlackList Panel")]
    public Text blackListBlackListPanel;
    public Text list;
    public Text titleCompletBlackList;

    [Header("CompleteBlackList Panel")]
    public Text getAReward;
    public Text spinAgain;

    [Header("DailyBonus Panel")]
    public Text dailyReward;
    public Text comeBackDailyToGiftBetterReward;
    public Text day1, day2, day3, day4, day5;
    public Text ok;

    [Header("Setting Panel")]
    public Text setting;
    public Text sound;
    public Text music;
    public Text control;
    public Text language;
    public Text restorePurchase;
    /// <summary>
    /// onSound and onMusic both take the on string, and offSound and offMusic both take the off
    /// string.
    /// </summary>
    public Text onSound, onMusic, vipSetting, accessSetting, offSound, offMusic;

    [Header("GetNewWeapon")]
    public Text equip;
    public Text noThank;

    [Header("BowStore Panel")]
    public Text unLockRandom;
    public Text bowStoreBowStorePanel;

    [Header("Outfit Panel")]
    public Text outfitOutFitPanel;

    [Header("Noti Panel")]
    public Text notiNotiPanel;

    [Header("CoinStore Panel")]
    public Text coinStorePanel;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// Labels do not follow the language index on their own, so this has to be called again after
    /// GameController.instance.language changes.
    /// </summary>
    public void SetLanguageTxt()
    {
        // The first lookup also checks the index: a language value outside listLanguages throws
        // here, before any string or label has changed.
        level = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.level;
        best = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.best;
        score = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.score;
        player = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.player;
        win = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.win;
        draw = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.draw;
        left = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.left;
        right = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.right;
        visitUs = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.visitUs;

        modeCampain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.modeCampain;
        mode2Player.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.mode2Player;
        // The main-menu VIP label takes the expertPack string, not a vip one.
        vipMain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.expertPack;
        outfitMain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.outfit;
        bowStoreMain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.bowStore;
        coinStoreMain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.coinStore;
        blackListMain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.blackList;

        // ToUpper uses the current culture's casing rules, so the capitals follow the device
        // culture rather than the chosen language.
        vipHelmet.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.vipHelmet.ToUpper();
        // Runs in the middle of the method, so a typePack with no case leaves only the VIP benefit
        // labels stale while the labels after it are still updated.
        SetLanguageVipAccess();
        // Reads vipPanel as left by the last SetVipText call; for example, true selects
        // startForFree[1].
        startForFree.text = vipPanel ? dataLanguage.listLanguages[GameController.instance.language].contentLanguages.startForFree[1] : dataLanguage.listLanguages[GameController.instance.language].contentLanguages.startForFree[0];
        howToPlay.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.howToPlay;
        killHim.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.killHim;
        // The title adds a question mark to the button's word: a continueTxt of "Continue" gives
        // "Continue?" on the title and "Continue" on the button.
        continueTitle.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.continueTxt + "?";
        continueBtn.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.continueTxt;
        noThankBtn.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.noThank;
        time.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.time;
        nextLevel.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.nextLevel;
        menuEndWin.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.menu;
        // Joined with one space, so a best of "Best" and a score of "Score" make "Best Score"; the
        // lose panel builds its label the same way.
        bestScoreEndWin.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.best + " " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.score;
        crushYourEnemyTotally.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.crushYourEnemyTotally;
        // Both sides of the two-player end panel share the headShot and score words; only the
        // player labels differ.
        headShot1EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.headShot;
        headShot2EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.headShot;
        score1EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.score;
        score2EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.score;
        // Appends the side number, so a player of "Player" gives "Player 1" here and "Player 2"
        // below.
        player1EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.player + " 1";
        player2EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.player + " 2";
        shareEndPvp.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.share;
        replayEndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.replay;
        menuEndPvp.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.menu;
        replayEndLose.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.replay;
        menuEndLose.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.menu;
        bestScoreEndLose.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.best + " " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.score;
        shareEndLose.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.share;
        getAReward.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.getAReward;
        spinAgain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.spinAgain;
        titleCompletBlackList.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.completeBlackList;
        dailyReward.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.dailyReward;
        comeBackDailyToGiftBetterReward.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.comeBackDailyToGiftBetterReward;
        day1.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.day1;
        day2.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.day2;
        day3.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.day3;
        day4.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.day4;
        day5.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.day5;
        ok.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.ok;
        setting.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.setting;
        sound.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.sound;
        music.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.music;
        control.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.control;
        language.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.language;
        restorePurchase.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.restorePurchase;
        onSound.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.on;
        onMusic.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.on;
        offSound.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.off;
        offMusic.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.off.ToUpper();
        equip.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.equip;
        noThank.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.noThank;
        unLockRandom.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.unLockRandom;
        bowStoreBowStorePanel.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.bowStore;
        outfitOutFitPanel.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.outfit;
        coinStorePanel.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.coinStore;
    }

    /// <summary>
    /// Stores the flag for the next SetLanguageTxt and, only when it is true, calls
    /// UIManager.instance.PressedVipAccessBtnMainPanel; false just stores it. The start-button text
    /// is not rewritten here, so it keeps the old wording until SetLanguageTxt runs.
    /// </summary>
    public void SetVipText(bool isVipPanel)
    {
        vipPanel = isVipPanel;
        if (vipPanel)
            UIManager.instance.PressedVipAccessBtnMainPanel();
    }

    /// <summary>
    /// Writes the six VIP benefit labels for GameController.instance.typePack. Only 0, 1 and 2 have
    /// cases, and any other value leaves all six unchanged without an error. It reads the current
    /// language itself, so it can be called alone after a tier change.
    /// </summary>
    public void SetLanguageVipAccess()
    {
        // In each tier the info lines give the bonus over a base of 100%. Tier 0 shows 130% daily
        // gift with "more 30%" gold daily bonus, 120% money with "more 20%" gold in game, and 3
        // ad-free days.
        switch (GameController.instance.typePack)
        {
            case 0:
                dailyGift.text = "130% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.dailyGift;
                money.text = "120% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.money;
                // The headline upper-cases both parts, while infoRemoveAds keeps the source
                // casing: with removeAds "No ads" and days "days", tier 0 gives "NO ADS 3 DAYS"
                // here and "No ads 3 days" below.
                removeAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds.ToUpper() + " 3 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days.ToUpper();
                infoBonusDailyGift.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 30% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldDailyBonus;
                infoBonusGoldIngame.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 20% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldIngame;
                infoRemoveAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds + " 3 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days;
                break;
            case 1:
                // Tier 1 shows 150% and 130% headlines, 50% and 30% in the info lines, and 7 days.
                dailyGift.text = "150% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.dailyGift;
                money.text = "130% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.money;
                removeAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds.ToUpper() + " 7 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days.ToUpper();
                infoBonusDailyGift.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 50% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldDailyBonus;
                infoBonusGoldIngame.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 30% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldIngame;
                infoRemoveAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds + " 7 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days;
                break;
            case 2:
                // Tier 2 shows 200% and 150% headlines, 100% and 50% in the info lines, and 14
                // days.
                dailyGift.text = "200% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.dailyGift;
                money.text = "150% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.money;
                removeAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds.ToUpper() + " 14 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days.ToUpper();
                infoBonusDailyGift.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 100% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldDailyBonus;
                infoBonusGoldIngame.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 50% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldIngame;
                infoRemoveAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds + " 14 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days;
                break;
        }
    }
}
