// The game's data files (src/Data), read into the assets the scene hands to the scripts, the way
// Unity loads a ScriptableObject asset.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

public class BowData
{
    public string name;
    public float damage;
    public string kind;
}

public class OutfitData
{
    public string name;
    public int hpAdded;
    public float hpUpgraded;
    public int costUpgrade;
    public MissionToAchiveOutFit mission;
    public int countMission;
}

public static class GameData
{
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions
    {
        IncludeFields = true,
        Converters = { new JsonStringEnumConverter() }
    };

    public static T Load<T>(string file)
        => JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)), options);
}
