// Level 1, level 2 part 1, level 2, route hint.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

/// <summary>
/// Base for the story tests. Each test registers a builder for a scene name, loads it, and lets two
/// frames pass before it acts.
/// </summary>
public abstract class StoryTest : EngineTest
{
    /// <summary>
    /// build runs inside the scene factory, so made stays default(T) until LoadScene calls it. The
    /// two frames give the level's start-up logic time to run, including its saves and restores,
    /// before any assertion.
    /// </summary>
    protected static T Level<T>(string scene, System.Func<T> build)
    {
        T made = default;
        Engine.RegisterScene(scene, () => made = build());
        Engine.LoadScene(scene);
        Engine.Frames(2);
        return made;
    }

    /// <summary>
    /// Taps the input named Use once.
    /// </summary>
    protected static void Use() => Tap("Use");

    /// <summary>
    /// Looked up on every access, since loading a scene again creates a new Player.
    /// </summary>
    protected static Player ThePlayer => Object.FindObjectOfType<Player>();
    protected static string Prompt(GameObject text) => text.GetComponent<Text>().text;

    /// <summary>
    /// Facing alone is not enough; the frame afterwards lets the level update its prompt for the
    /// new target before the test reads it.
    /// </summary>
    protected static void LookAt(string name)
    {
        StoryScenes.Face(ThePlayer, GameObject.Find(name));
        Engine.Frame();
    }
}

public class Level1Tests : StoryTest
{
    [Fact]
    public void TheRadioTutorialFreesThePlayerAndEachStoryObjectDoesItsStep()
    {
        // english set to 1 selects the English prompts. Tests that leave it unset get the Russian
        // ones.
        PlayerPrefs.SetInt("english", 1);
        var level = Level("level1", StoryScenes.Level1);
        var player = ThePlayer;
        var radio = player.radio.GetComponent<Radio>();
        // The player starts disabled with walk speed 0, and stays that way until the second radio
        // tutorial is accepted.
        Assert.False(player.enabled);
        // z -55 is near TutorialSphereRadioSignal at z -60. Turning the radio on there is expected
        // to start the second tutorial.
        player.transform.position = new Vector3(0, 1, -55);
        radio.gameObject.SetActive(true);
        Engine.Frame();
        Assert.True(level.CanvasTutorial_2.activeSelf && level.SecondTutorialCall2);
        Assert.Equal(0, player.GetComponent<FirstPersonController>().m_WalkSpeed);
        // 9.5 seconds of engine time moves the tutorial on to its third text.
        Engine.Seconds(9.5f);
        Assert.True(level.Text3Tutorial_2.activeSelf);
        // The radio is tuned to station 1, which is 12. The player is then shifted by the gap
        // between radio.objects[1] and the point ten units along the radio's forward, after the
        // rotation has been set.
        radio.frequency = radio.radiostationfrequency[1];
        player.transform.rotation = Quaternion.LookRotation(new Vector3(1, 1, 1));
        player.transform.position += radio.objects[1].transform.position - (radio.transform.position + radio.transform.forward * 10);
        Engine.Frame();
        Assert.True(level.Text5Tutorial_2.activeSelf);
        Use();
        // Accepting the tutorial is expected to activate ActivateFonar, and 0.4 s later the player
        // and the flashlight are on, with walk speed 3.25.
        Assert.True(level.Tutorial2Accepted && level.ActivateFonar.activeSelf);
        Engine.Seconds(0.4f);
        Assert.True(player.enabled && player.flashlight.activeSelf);
        Assert.Equal(3.25f, player.GetComponent<FirstPersonController>().m_WalkSpeed);

        LookAt("FirstObject");
        Assert.Equal("Turn on", Prompt(level.playerText));
        Use();
        Assert.True(GameObject.Find("FirstObjectUsed").GetComponent<AudioSource>().isPlaying);
        // Using FirstObject plays the sound on the object now named FirstObjectUsed and sets
        // achievement 2.
        Assert.Equal(1, Achievement(2));

        LookAt("SecondObject");
        Assert.Equal("Take", Prompt(level.playerText));
        Use();
        // Each story object used raises NoiseMain by one: SecondObject gives 2 and ThirdObject
        // gives 3. SecondObject also shows the save image, opens door and sets Zapis to 1.
        Assert.Equal(2, PlayerPrefs.GetInt("NoiseMain"));
        Assert.True(level.saveImage.activeSelf);
        Assert.False(level.door.GetComponent<DoorScript>().closed);
        Assert.Equal(1, PlayerPrefs.GetInt("Zapis"));

        LookAt("ThirdObject");
        Use();
        Assert.Equal(3, PlayerPrefs.GetInt("NoiseMain"));
        Assert.True(level.sparks.activeSelf);

        // SeventhObject answers the phone. Its animator runs, achievement 3 is set, and the
        // animator is off again after 1.5 s.
        LookAt("SeventhObject");
        Assert.Equal("Answer", Prompt(level.playerText));
        Use();
        Assert.True(level.TelephoneAnimation.GetComponent<Animator>().enabled);
        Assert.Equal(1, Achievement(3));
        Engine.Seconds(1.5f);
        Assert.False(level.TelephoneAnimation.GetComponent<Animator>().enabled);

        LookAt("FourthObject");
        Assert.Equal("Open", Prompt(level.playerText));
        Use();
        Assert.True(level.explosion.GetComponent<Animator>().enabled && level.FifthObject.activeSelf);
        Assert.Equal(1, Achievement(4));

        // FifthObject ends the level with the final animation, a disabled player and achievement
        // 9. Activating final is then expected to lead to level0_2 and to write PastObj.
        LookAt("FifthObject");
        Use();
        Assert.True(level.Level1FinalAnimation.activeSelf);
        Assert.False(player.enabled);
        Assert.Equal(1, Achievement(9));
        level.final.SetActive(true);
        RunUntilScene("level0_2", 3);
        Assert.Equal("", PlayerPrefs.GetString("PastObj", "x"));
    }

    [Fact]
    public void TheFirstTutorialWantsTheTutorialStationThenUse()
    {
        var level = Level("level1", StoryScenes.Level1);
        var player = ThePlayer;
        var radio = player.radio.GetComponent<Radio>();
        // Standing on TutorialSphere starts the first tutorial.
        player.transform.position = level.TutorialSphere.transform.position;
        Engine.Frame();
        Assert.True(level.FirstTutorialCall && level.Text1Tutorial_1.activeSelf);
        Engine.Seconds(9.5f);
        Assert.True(level.Text2Tutorial_1.activeSelf);
        radio.gameObject.SetActive(true);
        Engine.Frame();
        Assert.True(level.Text3Tutorial_1.activeSelf);
        // A Use before tuning does nothing. Frequency 8, station index 6, makes Use accept the
        // tutorial, close its canvas and set the run speed to 5.2.
        Use();
        Assert.False(level.TutorialAccepted);
        radio.frequency = 8;
        Use();
        Assert.True(level.TutorialAccepted);
        Assert.False(level.CanvasTutorial_1.activeSelf);
        Assert.Equal(5.2f, player.GetComponent<FirstPersonController>().m_RunSpeed);
    }

    [Theory]
    [InlineData(1, 158.49f, false)]
    [InlineData(2, 142.293f, false)]
    [InlineData(3, 145.108f, true)]
    public void SavedProgressIsRestored(int progress, float x, bool sparks)
    {
        // NoiseMain chooses the restore point, and each case expects its own player x. From 2
        // upward SecondObject is gone and door is open, and sparks are on only at 3. In every case
        // door2 is open and Intro and SixthObject are gone.
        PlayerPrefs.SetInt("NoiseMain", progress);
        PlayerPrefs.SetInt("KeysForTelephone", 1);
        var level = Level("level1", StoryScenes.Level1);
        Assert.Equal(x, ThePlayer.transform.position.x, 2);
        Assert.True(ThePlayer.enabled && level.Radio.activeSelf);
        Assert.Null(GameObject.Find("Intro"));
        Assert.Null(GameObject.Find("SixthObject"));
        Assert.False(level.door2.GetComponent<DoorScript>().closed);
        Assert.Equal(progress > 1, GameObject.Find("SecondObject") == null);
        Assert.Equal(progress > 1, !level.door.GetComponent<DoorScript>().closed);
        Assert.Equal(sparks, level.sparks.activeSelf);
    }

    [Fact]
    public void PromptsAreRussianAndUseWaitsWhilePaused()
    {
        // The english key is left unset, so the prompts are the Russian ones.
        PlayerPrefs.SetInt("NoiseMain", 1);
        var level = Level("level1", StoryScenes.Level1);
        LookAt("SecondObject");
        Assert.Equal("Взять", Prompt(level.playerText));
        // With timeScale 0 the Use tap must not take SecondObject. After timeScale goes back to 1,
        // using SixthObject opens door2.
        Time.timeScale = 0;
        Use();
        Assert.NotNull(GameObject.Find("SecondObject"));
        Time.timeScale = 1;
        LookAt("SixthObject");
        Use();
        Assert.False(level.door2.GetComponent<DoorScript>().closed);
    }

    [Fact]
    public void TheObjectiveAdvancesAndIsSavedAndRestored()
    {
        PlayerPrefs.SetInt("NoiseMain", 1);
        var level = Level("level1", StoryScenes.Level1);
        var objective = level.GetComponent<MainObjectSwitch>();
        var radio = level.Radio.GetComponent<Radio>();
        // At progress 1 the objective on station 1 is FirstObject.
        Assert.Equal("FirstObject", radio.objects[1].name);
        // Each call with an object adds one entry to the saved string, giving "0,2" and then
        // "0,2,1". The objective on station 1 then moves to SecondObject, with its frequency
        // expected within 2 to 18.
        objective.NextMainObject(GameObject.Find("ThirdObject"));
        Assert.Equal("0,2", objective.SavePastObjStr());
        objective.NextMainObject(GameObject.Find("FirstObject"));
        Assert.Equal("0,2,1", objective.SavePastObjStr());
        Assert.Equal("SecondObject", radio.objects[1].name);
        Assert.InRange(radio.radiostationfrequency[1], 2, 18);
        // Called without an argument, it advances the station 1 objective to FourthObject.
        objective.NextMainObject();
        Assert.Equal("FourthObject", radio.objects[1].name);

        // Using SecondObject saves PastObj as "0,2,1,3". A fresh load of level1 is expected to
        // restore the same string and FourthObject on station 1.
        LookAt("SecondObject");
        Use();
        Assert.Equal("0,2,1,3", PlayerPrefs.GetString("PastObj"));
        var restored = Level("level1", StoryScenes.Level1).GetComponent<MainObjectSwitch>();
        Assert.Equal("0,2,1,3", restored.SavePastObjStr());
        Assert.Equal("FourthObject", GameObject.Find("MainScript").GetComponent<FirstLevelMainScript>().Radio.GetComponent<Radio>().objects[1].name);
    }

    [Fact]
    public void NatureIsQuieterInside()
    {
        var level = Level("level1", StoryScenes.Level1);
        level.Nature_sound.Play();
        // z -90 is inside the House trigger box, and z -120 is outside it.
        ThePlayer.transform.position = new Vector3(0, 1, -90);
        Engine.Frames(2);
        Assert.Equal(0.1f, level.Nature_sound.volume);
        ThePlayer.transform.position = new Vector3(0, 1, -120);
        Engine.Frames(2);
        Assert.Equal(1, level.Nature_sound.volume);
    }
}

public class Level2Part1Tests : StoryTest
{
    /// <summary>
    /// The scroll axis is held for a single frame and then zeroed, so each call counts as one step
    /// of the given amount.
    /// </summary>
    static void Wheel(float amount)
    {
        Engine.SetAxis("Mouse ScrollWheel", amount);
        Engine.Frame();
        Engine.SetAxis("Mouse ScrollWheel", 0);
    }

    [Fact]
    public void TheStandsTheControlPanelAndObject7LeadToTheEnd()
    {
        PlayerPrefs.SetInt("english", 1);
        var level = Level("level2part1", StoryScenes.Level2Part1);
        // Loading this level saves NoiseMain as 5 by itself.
        Assert.Equal(5, PlayerPrefs.GetInt("NoiseMain"));

        var player = ThePlayer;
        LookAt("Object1");
        Assert.Equal("Use", Prompt(level.playerText.gameObject));
        Use();
        Assert.True(level.camera1.activeSelf);
        Assert.False(player.gameObject.activeSelf);
        // One step of 4 is expected to take frequency1 from 2 to 6, with radiostation2 at volume 1
        // and noise at 0.
        Wheel(4);
        Assert.Equal(6, level.frequency1);
        Assert.Equal(1, level.radiostation2.volume);
        Assert.Equal(0, level.noise.volume);
        Use();
        Assert.False(level.camera1.activeSelf);
        Assert.True(player.gameObject.activeSelf);
        Assert.False(level.gapAnimation.GetComponent<Animator>().enabled);
        // Setting frequency3 and frequency4 to the same value, 7, is expected to start the gap
        // animation on the next frame.
        level.frequency3 = 7; level.frequency4 = 7;
        Engine.Frame();
        Assert.True(level.gapAnimation.GetComponent<Animator>().enabled);

        LookAt("Object7");
        Assert.Equal("No electricity", Prompt(level.playerText.gameObject));
        // The panels must be used in the level's chosen order, RandomContollPasworld1 to 3. Each
        // correct press turns the matching lamp's emission white, and after all three
        // LevelOfContollPanel is 3 and the ControlPanels sound plays.
        foreach (var panel in new[] { level.RandomContollPasworld1, level.RandomContollPasworld2, level.RandomContollPasworld3 })
        {
            StoryScenes.Face(ThePlayer, level.ListOfControlPanels[panel]);
            Engine.Frame();
            Use();
            Assert.Equal(Color.white, level.ListOfLapsToActivate[panel].GetComponent<Renderer>().material.GetColor("_EmissionColor"));
        }
        Assert.Equal(3, level.LevelOfContollPanel);
        Assert.True(GameObject.Find("ControlPanels").GetComponent<AudioSource>().isPlaying);
        LookAt("Object7");
        Use();
        Assert.True(level.object7.GetComponent<Animator>().enabled);
        Assert.Equal("Object7Used", level.object7.name);
        Engine.Seconds(1.2f);

        // The talking animation is enabled by hand first. Using Object6 is then expected to start
        // the final animation, disable the player, bring walk speed to 0 after 0.4 s, and lead to
        // level2.
        level.TalkingAboutMonsterAnim.GetComponent<Animator>().enabled = true;
        LookAt("Object6");
        Assert.Equal("Open", Prompt(level.playerText.gameObject));
        Use();
        Assert.True(level.Level2FinalAnimation.activeSelf);
        Assert.False(ThePlayer.enabled);
        Engine.Seconds(0.4f);
        Assert.Equal(0, player.GetComponent<FirstPersonController>().m_WalkSpeed);
        RunUntilScene("level2", 3);
    }

    [Fact]
    public void AWrongPanelPressResetsTheSequence()
    {
        var level = Level("level2part1", StoryScenes.Level2Part1);
        // The first correct press counts 1. Pressing the third panel in the order out of turn
        // drops the count to 0 and turns the first lamp's emission back to black.
        StoryScenes.Face(ThePlayer, level.ListOfControlPanels[level.RandomContollPasworld1]);
        Engine.Frame();
        Use();
        Assert.Equal(1, level.LevelOfContollPanel);
        StoryScenes.Face(ThePlayer, level.ListOfControlPanels[level.RandomContollPasworld3]);
        Engine.Frame();
        Use();
        Assert.Equal(0, level.LevelOfContollPanel);
        Assert.Equal(new Color(0, 0, 0), level.ListOfLapsToActivate[level.RandomContollPasworld1].GetComponent<Renderer>().material.GetColor("_EmissionColor"));
    }

    [Fact]
    public void KeysUnlockTheDoorAndTheRecordGivesAchievementFive()
    {
        var level = Level("level2part1", StoryScenes.Level2Part1);
        // Object5 gives the keys: door opens and the keys sound plays. Enabling RecordWithUSSR
        // then brings USSRWow and achievement 5 within 1.2 s, and a save afterwards writes Future
        // as 1.
        LookAt("Object5");
        Assert.Equal("Взять ключи", Prompt(level.playerText.gameObject));
        Use();
        Assert.False(level.door.GetComponent<DoorScript>().closed);
        Assert.True(level.keys.GetComponent<AudioSource>().isPlaying);
        level.RecordWithUSSR.GetComponent<Animator>().enabled = true;
        Engine.Seconds(1.2f);
        Assert.True(level.USSRWowBool && level.USSRWow.GetComponent<Animator>().enabled);
        Assert.Equal(1, Achievement(5));
        level.SaveGame("NoiseMain", 5);
        Assert.Equal(1, PlayerPrefs.GetInt("Future"));
    }

    [Fact]
    public void TheMonsterTriggerSavesProgressSix()
    {
        Level("level2part1", StoryScenes.Level2Part1);
        // z -30 is the TriggerForMonster box.
        ThePlayer.transform.position = new Vector3(0, 1, -30);
        Engine.Frames(2);
        Assert.Equal(6, PlayerPrefs.GetInt("NoiseMain"));
        Assert.True(GameObject.Find("MonsterAppears").GetComponent<Animator>().enabled);
        Assert.Null(GameObject.Find("TriggerForMonster"));
        Assert.Null(GameObject.Find("Intro"));
    }

    [Fact]
    public void SavesRestoreTheCodeDoorTheFutureAndTheStateAfterTheMonster()
    {
        // NoiseMain 6 with CodeDoor1 and Future set restores the keypad's door as enabled and
        // open, USSRWowBool as true and object7 under the name object7used. The player is placed
        // at a fixed x, and Intro is gone.
        PlayerPrefs.SetInt("NoiseMain", 6);
        PlayerPrefs.SetInt("CodeDoor1", 1);
        PlayerPrefs.SetInt("Future", 1);
        var level = Level("level2part1", StoryScenes.Level2Part1);
        Assert.Equal(6, PlayerPrefs.GetInt("NoiseMain"));
        var door = level.KeyPad.transform.parent.GetComponent<DoorScript>();
        Assert.True(door.doorEnable && !door.closed);
        Assert.True(level.USSRWowBool);
        Assert.Equal("object7used", level.object7.name);
        Assert.Equal(66.988f, ThePlayer.transform.position.x, 2);
        Assert.Null(GameObject.Find("Intro"));
    }
}

public class Level2Tests : StoryTest
{
    /// <summary>
    /// Looked up by name each time; the monster from MonsterScenes is the object named Monster.
    /// </summary>
    static MoveNavMesh Monster => GameObject.Find("Monster").GetComponent<MoveNavMesh>();

    [Fact]
    public void SwitchesCountLightsUntilTheOverloadEndsTheLevel()
    {
        PlayerPrefs.SetInt("english", 1);
        var level = Level("level2", StoryScenes.Level2);
        var count = level.Player.GetComponent<CountLightOn>();
        // Loading level 2 saves NoiseMain as 7.
        Assert.Equal(7, PlayerPrefs.GetInt("NoiseMain"));
        Assert.Equal("Lights on:", count.questText.text.Split(' ').Take(2).Aggregate((a, b) => a + " " + b));
        foreach (var name in new[] { "Switch0", "Switch1" })
        {
            LookAt(name);
            Use();
        }
        // Two switches give LightOn 2 and light Switch1's first point light, with the _EMISSION
        // keyword on its parent's material.
        Assert.Equal(2, count.LightOn);
        Assert.True(GameObject.Find("Switch1").GetComponent<TriggerLight>().pointLights[0].enabled);
        Assert.Contains("_EMISSION", GameObject.Find("Switch1").GetComponent<TriggerLight>().pointLights[0].transform.parent.GetComponent<Renderer>().material.keywords);
        // The third switch reaches CriticalOn 3. The test expects overloaded set, all three switch
        // lights and the static lamp off, and CountLightOn disabled itself 0.4 s later.
        LookAt("Switch2");
        Use();
        Assert.True(count.overloaded);
        Assert.All(new[] { "Switch0", "Switch1", "Switch2" }, n => Assert.False(GameObject.Find(n).GetComponent<TriggerLight>().pointLights[0].enabled));
        Assert.False(count.StatLight.GetComponentInChildren<Light>().enabled);
        Engine.Seconds(0.4f);
        Assert.False(count.enabled);
        Assert.True(level.EndOfLevel2Animation.GetComponent<Animator>().enabled && level.LightsOFFAnim.GetComponent<Animator>().enabled);

        // The second end animation is enabled by hand. The test then expects walk speed 0,
        // achievement 10 and the Menu scene.
        level.EndOfLevel2Animation2.GetComponent<Animator>().enabled = true;
        Engine.Seconds(0.4f);
        Assert.Equal(0, level.Player.GetComponent<FirstPersonController>().m_WalkSpeed);
        Engine.Seconds(0.9f);
        Assert.Equal(1, Achievement(10));
        RunUntilScene("Menu", 3);
    }

    [Fact]
    public void TheBreachCaptureNeedsTheCreatureInside()
    {
        var level = Level("level2", StoryScenes.Level2);
        var player = ThePlayer;
        LookAt("Object1");
        // The prompt is Russian because english is unset. While the monster is away from the gap,
        // Use leaves the player active.
        Assert.Equal("Существо должно быть внутри разрыва", level.playerText.text);
        Use();
        Assert.True(player.gameObject.activeSelf);
        // Warping the agent onto the gap's position is enough for the next frame's prompt to
        // change. Use then hides both the player and the monster.
        Monster.GetComponent<UnityEngine.AI.NavMeshAgent>().Warp(level.gap.transform.position);
        Engine.Frame();
        Assert.Equal("Использовать", level.playerText.text);
        Use();
        Assert.False(player.gameObject.activeSelf || level.monster.activeSelf);
        Assert.True(level.monsterInGapAnimation.GetComponent<Animator>().enabled);
        Engine.Seconds(1.3f);
        // After 1.3 s NoiseMain is 8, Zastavka is active and the gap is hidden.
        Assert.Equal(8, PlayerPrefs.GetInt("NoiseMain"));
        Assert.True(level.Zastavka.activeSelf);
        Assert.False(level.gap.activeSelf);
    }

    [Fact]
    public void TheCutsceneWaypointsLightInTurn()
    {
        var level = Level("level2", StoryScenes.Level2);
        level.Zastavka.SetActive(true);
        // Each point's light comes on once Player2 stands on it. After the fifth, Zastavka is off,
        // the floor animation runs, and 1.3 s later NoiseMain is 9 and PlayerTryedToCatchMonster
        // is set.
        for (int i = 1; i <= 5; i++)
        {
            var point = GameObject.Find("Point" + i);
            level.Player2.transform.position = point.transform.position;
            Engine.Seconds(0.4f);
            Assert.True(point.GetComponent<Light>().enabled);
        }
        Assert.False(level.Zastavka.activeSelf);
        Assert.True(level.playerOnFloorAnimation.GetComponent<Animator>().enabled);
        Engine.Seconds(1.3f);
        Assert.Equal(9, PlayerPrefs.GetInt("NoiseMain"));
        Assert.True(level.PlayerTryedToCatchMonster);
    }

    [Fact]
    public void TheCodeTerminalNeedsTheCreatureAwayAndLowLight()
    {
        PlayerPrefs.SetInt("NoiseMain", 9);
        var level = Level("level2", StoryScenes.Level2);
        LookAt("Object3");
        Assert.Equal("Ввести код", level.playerText.text);
        // moveMod 0 is expected to switch the prompt to the creature-nearby warning. With moveMod
        // back at 1, Use saves 10, hides the monster during ExitRoomTryingCode, and then restores
        // it along with walk speed 3.25.
        Monster.moveMod = 0;
        Engine.Frame();
        Assert.Equal("Нельзя использовать, существо рядом", level.playerText.text);
        Monster.moveMod = 1;
        Use();
        Assert.Equal(10, PlayerPrefs.GetInt("NoiseMain"));
        Assert.False(level.monster.activeSelf);
        Assert.True(level.ExitRoomTryingCode.GetComponent<Animator>().enabled);
        Engine.Seconds(0.4f);
        Assert.Equal(0, level.Player.GetComponent<FirstPersonController>().m_WalkSpeed);
        Engine.Seconds(1.3f);
        Assert.True(level.monster.activeSelf);
        Assert.Equal(3.25f, level.Player.GetComponent<FirstPersonController>().m_WalkSpeed);
    }

    [Theory]
    [InlineData(7, 0, true)]
    [InlineData(8, 0, false)]
    [InlineData(9, 97.551f, true)]
    [InlineData(10, 55.759f, true)]
    public void SavedProgressIsRestored(int progress, float x, bool playerActive)
    {
        // In each case loading leaves NoiseMain unchanged and sets a fixed player x, and the
        // player is inactive only at 8. CodeDoor2 opens the keypad's door. From 8 upward Switch1
        // is lit and the gap is hidden, and Object3Used exists only at 10.
        PlayerPrefs.SetInt("NoiseMain", progress);
        PlayerPrefs.SetInt("CodeDoor2", 1);
        PlayerPrefs.SetInt("Switch1", 1);
        var level = Level("level2", StoryScenes.Level2);
        Assert.Equal(progress, PlayerPrefs.GetInt("NoiseMain"));
        Assert.Equal(playerActive, level.Player.activeSelf);
        Assert.Equal(x, level.Player.transform.position.x, 2);
        Assert.False(level.KeyPad.transform.parent.GetComponent<DoorScript>().closed);
        Assert.Equal(progress >= 8, GameObject.Find("Switch1").GetComponent<TriggerLight>().pointLights[0].enabled);
        Assert.Equal(progress >= 8, !level.gap.activeSelf);
        Assert.Equal(progress == 10, GameObject.Find("Object3Used") != null);
    }

    [Fact]
    public void TheAttackTriggerPlacesAndWakesTheMonster()
    {
        var level = Level("level2", StoryScenes.Level2);
        // The monster is turned off first, so turning it on at MonsterPlace (5, 0, -45) can only
        // be the trigger's doing.
        level.monster.SetActive(false);
        ThePlayer.transform.position = new Vector3(0, 1, -40);
        Engine.Frames(2);
        Assert.True(level.monster.activeSelf);
        Assert.Equal(new Vector3(5, 0, -45), level.monster.transform.position);
        Assert.Null(GameObject.Find("AttackTrigger"));
    }
}

public class RouteHintTests : StoryTest
{
    [Fact]
    public void ACheckpointSetsTheTargetAndHoldingVFadesTheLineInAndOut()
    {
        FindPathToTarget route = null;
        GameObject player = null;
        // A custom build on the level1 name with no story script: a player, a route holding a
        // LineRenderer and a NavMeshAgent, two targets, and a checkpoint at z 10 with ActivateThis
        // set to 1.
        Level("level1", () =>
        {
            player = Parts.Make("Player", null);
            route = Parts.Make("Route", player.transform, typeof(LineRenderer), typeof(UnityEngine.AI.NavMeshAgent)).AddComponent<FindPathToTarget>();
            route.ThislineRenderer = route.GetComponent<LineRenderer>();
            route.NMAT = route.GetComponent<UnityEngine.AI.NavMeshAgent>();
            // Red is the emission the line fades up to. After the two start frames the test
            // expects transparent black instead.
            route.GetComponent<LineRenderer>().material.SetColor("_EmissionColor", Color.red);
            route.TargetsToChack = new System.Collections.Generic.List<GameObject> { Parts.Make("Target0", null), Parts.Make("Target1", null) };
            route.TargetsToChack[1].transform.position = new Vector3(0, 0, 20);
            var check = Parts.Make("Check", null).AddComponent<DistanceToPlayerChack>();
            check.PlayerG = player;
            check.ActivateThis = 1;
            check.transform.position = new Vector3(0, 0, 10);
            return route;
        });
        var material = route.GetComponent<LineRenderer>().material;
        Assert.Null(route.TargetToFallowTarget);
        Assert.Equal(new Color(0, 0, 0, 0), material.GetColor("_EmissionColor"));
        // z 8 is 2 units from the checkpoint. From there the route target is expected to be
        // Target1, and the line to end at (0, 1, 20), the target's position raised by 1 in y.
        player.transform.position = new Vector3(0, 0, 8);
        Engine.Frames(2);
        Assert.Equal("Target1", route.TargetToFallowTarget.name);
        Assert.Equal(new Vector3(0, 1, 20), route.ThislineRenderer.positions.Last());
        // While V is held the red channel is expected to be between 0.4 and 0.6 after 0.5 s and
        // fully red after 1.1 s. After release it falls below 0.01 within 1.1 s.
        Engine.Press(KeyCode.V);
        Engine.Seconds(0.5f);
        Assert.InRange(material.GetColor("_EmissionColor").r, 0.4f, 0.6f);
        Engine.Seconds(0.6f);
        Assert.Equal(Color.red, material.GetColor("_EmissionColor"));
        Engine.Release(KeyCode.V);
        Engine.Seconds(1.1f);
        Assert.True(material.GetColor("_EmissionColor").r < 0.01f);
    }
}
