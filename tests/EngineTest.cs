// The tests' shared start: the engine is global state, so the tests run one at a time, each from
// an empty world, the host's scenes registered and fresh preferences in a temporary file.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    protected EngineTest()
    {
        Engine.Reset();
        PlayerPrefs.path = prefs;
        MenuScenes.Register();
    }

    public void Dispose() => File.Delete(prefs);

    /// <summary>Loads a scene and runs its first frames, so its scripts have started.</summary>
    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frames(2);
    }

    protected static void Tap(string button)
    {
        Engine.Press(button); Engine.Frame();
        Engine.Release(button); Engine.Frame();
    }

    protected static void Tap(KeyCode key)
    {
        Engine.Press(key); Engine.Frame();
        Engine.Release(key); Engine.Frame();
    }

    /// <summary>The milestone the stats object holds for an achievement number (set through ChangeAchive).</summary>
    protected static int Achievement(int n) => (int)typeof(SteamStatsAndAchievements).GetField("intAchive" + n, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
        .GetValue(UnityEngine.Object.FindObjectOfType<SteamStatsAndAchievements>());

    protected static void Click(string button) => Engine.Click(GameObject.Find(button).GetComponent<Button>());

    /// <summary>Runs frames until the scene is active, for at most the given game time.</summary>
    protected static void RunUntilScene(string scene, float seconds = 20)
    {
        for (float t = 0; t < seconds && Engine.ActiveScene != scene; t += Engine.FrameTime) Engine.Frame();
        Assert.Equal(scene, Engine.ActiveScene);
    }
}
