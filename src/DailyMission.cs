/// <summary>
/// The kinds of daily and weekly mission DailyBonusManager tracks.
/// </summary>
public enum DailyMission
{
    BuyVipPack,
    Earngold,
    PlayMode2PlayerNTime,
    PlayModeCampainNTime,
    ReachLevel,
    ShareGameNTime,
    UnlockBow,
    UnlockNBow,
    UnlockNOutfit,
    UnlockOutfit,
    UseNHeal,
    UseNShield,
    WinAbsoluteNTime,
    CompleteAllMission,
    PassNLevel,
    WatchAdsNTimes
}
