/*
 * Asset type that holds a list of weeks. Each week is a list of entries with a DailyMission, a
 * count, score and gold values, and strings, shaped like the daily mission entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ScriptableObjectWeekMission : ScriptableObject
{
    public List<WeekMission> weekMissions;
}

[Serializable]
public class WeekMission
{
    public List<ContentWeekMission> contentWeekMissions;
}

[Serializable]
public class ContentWeekMission
{
    public DailyMission dailyMission;
    public int countMission;
    public int score;
    public int gold;
    public List<string> mission;
}
