/// <summary>
/// The day of the mission week a DataMission belongs to.
/// </summary>
public enum Day
{
    Day1,
    Day2,
    Day3,
    Day4,
    Day5,
    Day6,
    Day7
}
