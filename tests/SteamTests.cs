// Achievements and stats, the platform demo, on the Steam stand-in.
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

public class SteamTests : EngineTest
{
    /// <summary>
    /// Each name is defined with a title and text built from the name itself, so the GUI line
    /// checked in the drawing test reads the name followed by "&lt;name&gt; title - &lt;name&gt;
    /// text".
    /// </summary>
    static readonly string[] Achievements = { "ACH_Beginning", "ACH_Checkpoint", "ACH_Telephone", "ACH_Boom", "ACH_Future",
        "ACH_FirstDeath", "ACH_Suicide", "ACH_Developers", "ACH_Chapter1", "ACH_Chapter2" };

    /// <summary>
    /// Looked up again on each use, so it finds the component made by the scene that Platform
    /// loads. Unity returns null here before that scene has loaded.
    /// </summary>
    static SteamStatsAndAchievements Stats => Object.FindObjectOfType<SteamStatsAndAchievements>();

    /// <summary>
    /// The running flag, the achievements and the Stats_Deaths stat are set before the scene loads,
    /// so the components built by the scene factory find them already there. deaths seeds the stat,
    /// and maxDeaths goes to DefineStat as its third argument. The rejected-store test passes 11
    /// there and then writes 12.
    /// </summary>
    static void Platform(int deaths = 0, int? maxDeaths = null, bool running = true)
    {
        SteamClient.Running = running;
        foreach (var name in Achievements) SteamClient.DefineAchievement(name, name + " title", name + " text");
        SteamClient.DefineStat("Stats_Deaths", deaths, maxDeaths);
        Engine.RegisterScene("level1", () =>
        {
            new GameObject("SteamManager").AddComponent<SteamManager>();
            new GameObject("Stats").AddComponent<SteamStatsAndAchievements>();
            new GameObject("Client").AddComponent<SpaceWarClient>();
            new GameObject("Demo").AddComponent<SteamScript>();
        });
        Engine.LoadScene("level1");
    }

    /// <summary>
    /// Counts exact matches only, so the received-stats line must be given with its trailing
    /// newline, and a line logged twice counts 2.
    /// </summary>
    static int Count(string line) => Engine.Log.Count(l => l == line);

    [Fact]
    public void AMilestoneUnlocksItsAchievementOnceStatsHaveArrived()
    {
        Platform();
        Stats.ChangeAchive(1, 1);
        // One frame is not enough. The unlock waits until stats have been received, which the test
        // expects within the next four frames.
        Engine.Frame();
        Assert.False(SteamClient.Unlocked("ACH_Beginning"));
        Engine.Frames(4);
        Assert.Equal(1, Count("Received stats and achievements from Steam\n"));
        Assert.True(SteamClient.Unlocked("ACH_Beginning"));
        Assert.False(SteamClient.Unlocked("ACH_Checkpoint"));
        Assert.Equal(1, Count("Achievement 'ACH_Beginning' unlocked!"));
        // Repeating the same change and storing again must not log the unlock a second time, so
        // the count stays at 1.
        Stats.ChangeAchive(1, 1);
        Stats.StoreStats();
        Engine.Frames(4);
        Assert.Equal(1, Count("Achievement 'ACH_Beginning' unlocked!"));
    }

    [Theory]
    [InlineData(9, false)]
    [InlineData(10, true)]
    public void TheSuicideAchievementNeedsTenDeaths(int deaths, bool unlocked)
    {
        // No ChangeAchive call is made here. The deaths value seeded through Platform decides it
        // alone: 9 leaves ACH_Suicide locked and 10 unlocks it within five frames.
        Platform(deaths);
        Engine.Frames(5);
        Assert.Equal(unlocked, SteamClient.Unlocked("ACH_Suicide"));
    }

    [Fact]
    public void ARejectedStoreReloadsTheStats()
    {
        // Deaths start at 3, with 11 passed to the stat. ChangeAchive(7, 12) then leads to a
        // failed validation, and the test expects the stored stat still to read 3 and
        // Achievement(7) to read 3 after the reload.
        Platform(3, 11);
        Engine.Frames(3);
        Stats.ChangeAchive(7, 12);
        Engine.Frames(4);
        Assert.Equal(1, Count("StoreStats - some failed to validate"));
        Assert.Equal(3, SteamClient.StoredStat("Stats_Deaths"));
        Assert.True(SteamClient.Unlocked("ACH_Suicide"));
        Assert.Equal(3, Achievement(7));
    }

    [Fact]
    public void CallbacksForAnotherGameAreIgnored()
    {
        Platform();
        Engine.Frames(3);
        // Both callbacks carry game id 999. Neither the failing store nor the successful receive
        // may log anything, so the received line keeps its single count from start-up.
        SteamClient.Post(new UserStatsStored_t { m_nGameID = 999, m_eResult = EResult.k_EResultInvalidParam });
        SteamClient.Post(new UserStatsReceived_t { m_nGameID = 999, m_eResult = EResult.k_EResultOK });
        Engine.Frames(2);
        Assert.Equal(0, Count("StoreStats - some failed to validate"));
        Assert.Equal(1, Count("Received stats and achievements from Steam\n"));
    }

    [Fact]
    public void WithoutTheClientNothingHappens()
    {
        // With running false the scene still loads. The unlock, the held Steam key and the user-id
        // logging must all produce nothing, and the GUI shows only the not-initialized line.
        Platform(running: false);
        Stats.ChangeAchive(1, 1);
        Engine.Press("Steam");
        Engine.Frames(5);
        Assert.False(SteamClient.Unlocked("ACH_Beginning"));
        Assert.Equal(new[] { "Steamworks not Initialized" }, GUILayout.Lines);
        Assert.DoesNotContain(Engine.Log, l => l.Contains("Steam") || l == SteamClient.UserId.ToString());
    }

    [Fact]
    public void HoldingSteamDrawsStatsAndAchievementsAndTheResetButtonResets()
    {
        // Four deaths are expected to appear as stat_07: 4. ChangeAchive(2, 1) is expected to
        // appear as stat_02: 1 and to unlock ACH_Checkpoint.
        Platform(4);
        Engine.Frames(3);
        Stats.ChangeAchive(2, 1);
        Engine.Frames(3);
        // Nothing is drawn until Steam is held, and after release the lines are empty again.
        Assert.Empty(GUILayout.Lines);
        Engine.Press("Steam");
        Engine.Frame();
        Assert.Contains("stat_02: 1", GUILayout.Lines);
        Assert.Contains("stat_07: 4", GUILayout.Lines);
        Assert.Contains("ACH_CheckpointACH_Checkpoint title - ACH_Checkpoint text Achieved: True", GUILayout.Lines);
        Assert.True(SteamClient.Unlocked("ACH_Checkpoint"));
        // The reset button is expected to relock ACH_Checkpoint and put Stats_Deaths back to 0 in
        // the store on the next frame.
        GUILayout.Click("RESET STATS AND ACHIEVEMENTS");
        Engine.Frame();
        Assert.False(SteamClient.Unlocked("ACH_Checkpoint"));
        Assert.Equal(0, SteamClient.StoredStat("Stats_Deaths"));
        Engine.Release("Steam");
        Engine.Frame();
        Assert.Empty(GUILayout.Lines);
    }

    [Fact]
    public void TheDemoLogsTheUserTheOverlayAndThePlayerCount()
    {
        Platform();
        // Set before the first frame, so the count logged after pressing G reads 3.
        SteamClient.RunningClients = 3;
        Engine.Frame();
        Assert.Contains(SteamClient.UserId.ToString(), Engine.Log);
        SteamClient.SetOverlay(true);
        Engine.Frames(2);
        SteamClient.SetOverlay(false);
        Engine.Frames(2);
        // Exactly two overlay lines are expected, in order: one when the overlay opens and one
        // when it closes.
        Assert.Equal(new[] { "Steam Overlay has been activated", "Steam Overlay has been closed" }, Engine.Log.Where(l => l.StartsWith("Steam Overlay")));
        Engine.Press(KeyCode.G);
        Engine.Frames(3);
        Assert.Contains("The number of players playing your game: 3", Engine.Log);
    }
}
