/// <summary>
/// The goal that unlocks an outfit in the outfit store.
/// </summary>
public enum MissionToAchiveOutFit
{
    None,
    HeadshotNTime,
    KillNBoss,
    KillNEnemy,
    PlayGameNDays,
    ShootNArrow,
    EarnGold
}
