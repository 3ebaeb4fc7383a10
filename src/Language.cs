using System;
using System.Collections.Generic;

/// <summary>
/// One language of the game, as ScriptableObjectLanguage lists them.
/// </summary>
[Serializable]
public class Language
{
    public ContentLanguage contentLanguages;
}

/// <summary>
/// Every label LanguageManager writes; startForFree holds the normal text and the VIP panel text.
/// </summary>
[Serializable]
public class ContentLanguage
{
    public string level, best, score, player, win, draw, left, right, visitUs;
    public string modeCampain, mode2Player, expertPack, outfit, bowStore, coinStore, blackList;
    public string vipHelmet, dailyGift, money, removeAds, days, more, goldDailyBonus, goldIngame;
    public List<string> startForFree;
    public string howToPlay, killHim, continueTxt, noThank, time, nextLevel, menu, crushYourEnemyTotally;
    public string headShot, share, replay, getAReward, spinAgain, completeBlackList;
    public string dailyReward, comeBackDailyToGiftBetterReward, day1, day2, day3, day4, day5, ok;
    public string setting, sound, music, control, language, restorePurchase, on, off;
    public string equip, unLockRandom;
}
