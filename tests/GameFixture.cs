// Starts the game the way the host does, on fresh save data, for each test.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYER_PREFS", Path.Combine(Path.GetTempPath(), "stickman-tests-" + Environment.ProcessId + ".json"));
        Scenes.Register();
    }

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        LormeTix.Bridge.BridgeController.instance.AnswerPaid(false);
        Application.systemLanguage = SystemLanguage.English;
    }

    /// <summary>First launch: the loading scene seeds the save data and loads the game scene.</summary>
    protected static void Launch(float seconds = 2)
    {
        Engine.LoadScene(0);
        Engine.Run(seconds);
    }

    /// <summary>Starts the game again on the saved data, as a player reopening it does.</summary>
    protected static void Relaunch(float seconds = 2)
    {
        Engine.Reset();
        Launch(seconds);
    }

    /// <summary>A saved game: first launch, then the data the test sets, then a new start.</summary>
    protected static void LaunchWith(System.Action save)
    {
        Launch(0.1f);
        save();
        Relaunch();
    }

    protected static GameObject Find(string name) => Engine.Find(name);
    protected static T Find<T>(string name) where T : Component => Engine.Find(name).GetComponent<T>();
    /// <summary>A player's press or tap, which must reach its button.</summary>
    protected static void Press(string call, string arg = null) => Assert.StartsWith("pressed", Program.Press(call, arg));
    protected static void Tap(string name) => Assert.StartsWith("tapped", Program.Tap(name));
    protected static void AssertNoErrors() => Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors.Take(3)));
}
