/*
 * Asset type that lists mission sets by Day. Each entry pairs a DailyMission with a count, score
 * and gold values, and a list of strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ScriptableObjectMission : ScriptableObject
{
	public List<DataMission> dataMissions;
}

[Serializable]
public class DataMission
{
	public Day day;
	public List<MissionConvertlanguage> mission;
}

[Serializable]
public class MissionConvertlanguage
{
	public DailyMission dailyMission;
	public int countMission;
	public int score;
	public int gold;
	public List<string> mission;
}
