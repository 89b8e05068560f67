// The tests' story levels: each level's main script with the objects and names it looks up,
// the player rig, the loading screen and pause menus, and the stats object.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each LevelN method runs inside a registered scene factory. It builds the player rig, the level's
/// main script on an object named MainScript, and every object that the script or the tests reach
/// by field or by GameObject.Find. Names such as Object1, Switch1 and Point1 therefore have to
/// match what the tests look up.
/// </summary>
public static class StoryScenes
{
    /// <summary>An object whose animation the level starts (its animator off until then).</summary>
    public static GameObject Anim(string name, bool active = true)
    {
        var g = Parts.Make(name, null, typeof(Animator), typeof(AudioSource));
        g.GetComponent<Animator>().enabled = false;
        // Inactive objects made here can only be reached through the field they are stored in,
        // because GameObject.Find skips inactive objects.
        g.SetActive(active);
        return g;
    }

    /// <summary>A story object the player looks at: a box at the given place, with a sound and an animator.</summary>
    public static GameObject Thing(string name, Vector3 at)
    {
        var g = PlayerScenes.Box(name, at);
        g.AddComponent<AudioSource>();
        // The animator starts disabled, and the tests read its enabled flag as the sign that the
        // object was used, as with object7 after Use.
        g.AddComponent<Animator>().enabled = false;
        return g;
    }

    /// <summary>Puts the player two metres in front of the object, looking at its middle.</summary>
    public static void Face(Player player, GameObject target)
    {
        // The player is reactivated first because level 2 part 1 deactivates it while a stand
        // camera is in use.
        player.gameObject.SetActive(true);
        player.transform.rotation = Quaternion.identity;
        // The offset is taken with identity rotation. For a Thing at (10, 1, 10), the player ends
        // up at (10, 0.2, 8).
        player.transform.position = target.transform.position - new Vector3(0, 0.8f, 2);
    }

    /// <summary>
    /// This is the shared start for level 1 and level 2 part 1: LevelScenes.Pause setup, a Stats
    /// object for the achievement calls, then the player. Level2 builds its player through
    /// MonsterScenes and gets no Stats object from this file.
    /// </summary>
    static Player Common()
    {
        LevelScenes.Pause();
        new GameObject("Stats").AddComponent<SteamStatsAndAchievements>();
        return PlayerScenes.Player();
    }

    /// <summary>
    /// A bare object with only an AudioSource, for stations, signals and ambience that the tests
    /// check by volume or isPlaying.
    /// </summary>
    static AudioSource Source(string name) => Parts.Make(name, null, typeof(AudioSource)).GetComponent<AudioSource>();

    /// <summary>
    /// Put on the main object so that level.GetComponent&lt;MainObjectSwitch&gt;() finds it. A
    /// trailing null in objectives is passed on exactly as given.
    /// </summary>
    static MainObjectSwitch Objectives(GameObject main, Radio radio, params GameObject[] objectives)
    {
        var objective = main.AddComponent<MainObjectSwitch>();
        objective.Radio = radio;
        objective.mainObjests = objectives;
        objective.radiostationSounds = new[] { Source("Signal1"), Source("Signal2") };
        return objective;
    }

    public static FirstLevelMainScript Level1()
    {
        var player = Common();
        var radio = player.radio.GetComponent<Radio>();
        // There are seven stations with frequencies 4, 12, 19, 19, 19, 19, 8, and indexes 2 to 5
        // share 19. The second tutorial test tunes to index 1, which is 12, and the first tutorial
        // test tunes to 8, which is index 6.
        radio.radiostation = Enumerable.Range(0, 7).Select(i => Source("Station" + i)).ToArray();
        radio.radiostationfrequency = new[] { 4f, 12f, 19f, 19f, 19f, 19f, 8f };
        // The seven entries start empty. The tests expect radio.objects[1] to hold the current
        // objective once the level has started.
        radio.objects = new GameObject[7];
        var main = new GameObject("MainScript");
        var level = main.AddComponent<FirstLevelMainScript>();
        // Seven boxes along x at 0, 10, up to 60, all at y 1 and z 10, named in the order the
        // tests look them up.
        var things = new[] { "FirstObject", "SecondObject", "ThirdObject", "FourthObject", "FifthObject", "SixthObject", "SeventhObject" }
            .Select((name, i) => Thing(name, new Vector3(10 * i, 1, 10))).ToArray();
        // Only the first four things are objectives, followed by a null. The objective test
        // expects FirstObject, SecondObject, then FourthObject on station 1 as it advances.
        Objectives(main, radio, things[0], things[1], things[2], things[3], null);
        level.player = player.gameObject;
        level.fonar = player.flashlight;
        level.Radio = player.radio;
        level.cameraForRay = player.cameraForRay;
        level.CameraG = player.cameraForRay.GetComponent<Camera>();
        level.ThirdObject = things[2];
        level.FifthObject = things[4];
        // FifthObject starts inactive, and the test expects it to be active after FourthObject is
        // used.
        things[4].SetActive(false);
        level.door = PlayerScenes.Door(new Vector3(-10, 0, 0)).gameObject;
        level.door2 = PlayerScenes.Door(new Vector3(-20, 0, 0)).gameObject;
        // Both doors start closed. Tests expect SecondObject to open door, and SixthObject or a
        // restored save to open door2.
        level.door.GetComponent<DoorScript>().closed = level.door2.GetComponent<DoorScript>().closed = true;
        level.TelephoneAnimation = Anim("TelephoneAnimation");
        level.explosion = Anim("Explosion");
        level.saveImage = Anim("SaveImage", false);
        // SaveImage starts inactive but with its animator on, unlike the other Anim objects. The
        // tests check its activeSelf after a save.
        level.saveImage.GetComponent<Animator>().enabled = true;
        level.IntroLevel1 = Parts.Make("Intro", null, typeof(CanvasGroup), typeof(Animator));
        // These fields are set by reflection from the name list, so each name must match a public
        // field of FirstLevelMainScript exactly. Otherwise GetField returns null and SetValue
        // throws.
        foreach (var name in new[] { "telephoneCheker", "sparks", "Trigger5", "Level1FinalAnimation", "final", "ActivateFonar" })
            typeof(FirstLevelMainScript).GetField(name).SetValue(level, Anim(name, false));
        level.TutorialSphere = Parts.Make("TutorialSphere", null);
        // Both tutorial spheres sit on the z axis, at -30 and -60. The tutorial tests move the
        // player onto the first one and to z -55 for the second.
        level.TutorialSphere.transform.position = new Vector3(0, 1, -30);
        level.TutorialSphereRadioSignal = Parts.Make("TutorialSphereRadioSignal", null);
        level.TutorialSphereRadioSignal.transform.position = new Vector3(0, 1, -60);
        level.Nature_sound = Source("Nature");
        Parts.Fill(level, main.transform);
        // A trigger box at z -90 carries SoundVolume and points back at MainScript. The nature
        // test expects volume 0.1 inside it and 1 again at z -120.
        var inside = PlayerScenes.Box("House", new Vector3(0, 1, -90)).AddComponent<SoundVolume>();
        inside.GetComponent<BoxCollider>().isTrigger = true;
        inside.MainScript = main;
        return level;
    }

    public static Level2Part1MainScript Level2Part1()
    {
        var player = Common();
        var main = new GameObject("MainScript");
        var level = main.AddComponent<Level2Part1MainScript>();
        level.Player = player.gameObject;
        // Both fields share the player's radio object.
        level.Radio = level.canChange = player.radio;
        level.cameraForRay = player.cameraForRay;
        // Stands Object1 to Object4 sit at x 10 to 40, each with a child wheel held by UseMeBaby.
        // The matching camera1 to camera4 fields are set by reflection to inactive objects, and
        // using Object1 is expected to activate camera1 and hide the player.
        for (int i = 1; i <= 4; i++)
        {
            var stand = Thing("Object" + i, new Vector3(10 * i, 1, 10));
            stand.AddComponent<UseMeBaby>().Obj1 = Parts.Make("Wheel" + i, stand.transform);
            typeof(Level2Part1MainScript).GetField("camera" + i).SetValue(level, Anim("Camera" + i, false));
        }
        // Object5 is stored on no field, so the keys test reaches it by name.
        Thing("Object5", new Vector3(50, 1, 10));
        level.Object6 = Thing("Object6", new Vector3(60, 1, 10));
        level.object7 = Thing("Object7", new Vector3(70, 1, 10));
        level.door = PlayerScenes.Door(new Vector3(-10, 0, 0)).gameObject;
        level.door.GetComponent<DoorScript>().closed = true;
        var panels = Parts.Make("ControlPanels", null, typeof(AudioSource));
        // Three panels sit under ControlPanels, whose AudioSource the test expects to play after
        // all three are pressed. The three lists are filled at the same index i, so
        // ListOfControlPanels[k] belongs with ListOfLapsToActivate[k] and
        // ListOfControlPanelsIndex[k] equals k.
        for (int i = 0; i < 3; i++)
        {
            var panel = Parts.Make("Panel" + i, panels.transform);
            Parts.Make("Glow", panel.transform, typeof(Renderer));
            level.ListOfControlPanels.Add(PlayerScenes.Box("ControlPannel", new Vector3(10 * i, 1, 30), panel.transform));
            level.ListOfLapsToActivate.Add(Parts.Make("Lamp" + i, null, typeof(Renderer)));
            level.ListOfControlPanelsIndex.Add(i);
        }
        // The keypad with code 1234 is reparented under the door it opens, so tests reach that
        // door through KeyPad.transform.parent.
        level.KeyPad = PlayerScenes.Keypad(new Vector3(-30, 1, 0), player, PlayerScenes.Door(new Vector3(-30, 0, 5)), 1234).gameObject;
        level.KeyPad.transform.parent = level.KeyPad.GetComponent<KeypadScript>().doorScriptOpen.transform;
        level.gapAnimation = Anim("GapAnimation");
        level.keys = Anim("Keys");
        level.TalkingAboutMonsterAnim = Anim("TalkingAboutMonster");
        level.RecordWithUSSR = Anim("RecordWithUSSR");
        level.USSRWow = Anim("USSRWow");
        level.saveImage = Anim("SaveImage", false);
        level.saveImage.GetComponent<Animator>().enabled = true;
        // Like SaveImage, the final animation starts inactive with its animator already enabled.
        level.Level2FinalAnimation = Anim("Level2FinalAnimation", false);
        level.Level2FinalAnimation.GetComponent<Animator>().enabled = true;
        level.IntroAnimation = Parts.Make("Intro", null, typeof(Animator));
        level.IntroAnimation.GetComponent<Animator>().StateLengths[""] = 60;
        foreach (var name in new[] { "radioOnly", "radioOnly2", "radioOnly3", "TutorialAdvice" })
            typeof(Level2Part1MainScript).GetField(name).SetValue(level, Anim(name, false));
        // The frequencies are 2, 6, 10 and 14. The stand test scrolls by 4 and expects frequency1
        // to become 2 + 4 = 6.
        level.frequency1 = 2; level.frequency2 = 6; level.frequency3 = 10; level.frequency4 = 14;
        Parts.Fill(level, main.transform);
        // Trigger box at z -30. The test expects entering it to save progress 6, start
        // MonsterAppears and remove the trigger object.
        var trigger = PlayerScenes.Box("TriggerForMonster", new Vector3(0, 1, -30)).AddComponent<Level2Part1MonsterTrigger>();
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        trigger.player = player.gameObject;
        trigger.anim = Anim("MonsterAppears");
        return level;
    }

    public static Level2MainScript Level2()
    {
        // The player and the monster come from MonsterScenes.Level, not from Common.
        var (player, monster) = MonsterScenes.Level(new Vector3(0, 0, 60), 1);
        var count = player.gameObject.AddComponent<CountLightOn>();
        // With CriticalOn at 3, the test expects the third lit switch to set overloaded and turn
        // every switch light off.
        count.CriticalOn = 3;
        var canvas = Parts.Make("QuestCanvas", null, typeof(Canvas));
        count.questText = Parts.Make("Quest", canvas.transform, typeof(Text)).GetComponent<Text>();
        count.IntLight = Parts.Make("Light", null);
        count.StatLight = Parts.Make("StaticLight", null);
        Parts.Make("Lamp", count.StatLight.transform).AddComponent<Light>();
        var main = new GameObject("MainScript");
        var level = main.AddComponent<Level2MainScript>();
        level.Player = player.gameObject;
        level.monster = monster.gameObject;
        level.canChange = player.radio;
        level.cameraForRay = player.cameraForRay;
        var switches = Enumerable.Range(0, 3).Select(i => PlayerScenes.Switch(new Vector3(10 * i, 1, 20))).ToArray();
        // Each switch is renamed for lookup and starts with its first point light off.
        for (int i = 0; i < 3; i++) { switches[i].name = "Switch" + i; switches[i].pointLights[0].enabled = false; }
        level.switcher = switches[0].gameObject;
        level.gap = Parts.Make("Gap", null);
        level.gap.transform.position = new Vector3(0, 0, 40);
        // The gap sits at z 40 and is scaled by 6. The capture test warps the monster onto its
        // position.
        level.gap.transform.localScale = new Vector3(6, 6, 6);
        level.Object2 = Parts.Make("Object2Target", null);
        Thing("Object1", new Vector3(30, 1, 10));
        Thing("Object3", new Vector3(40, 1, 10));
        // The objectives are looked up by name right after creation, and a trailing null follows
        // them as in level 1.
        Objectives(main, player.radio.GetComponent<Radio>(), GameObject.Find("Object1"), GameObject.Find("Object3"), null);
        level.KeyPad = PlayerScenes.Keypad(new Vector3(-30, 1, 0), player, PlayerScenes.Door(new Vector3(-30, 0, 5)), 1234).gameObject;
        level.KeyPad.transform.parent = level.KeyPad.GetComponent<KeypadScript>().doorScriptOpen.transform;
        // These six animation objects start active, while the five set in the next loop start
        // inactive.
        foreach (var name in new[] { "monsterInGapAnimation", "ExitRoomTryingCode", "playerOnFloorAnimation", "EndOfLevel2Animation", "LightsOFFAnim", "EndOfLevel2Animation2" })
            typeof(Level2MainScript).GetField(name).SetValue(level, Anim(name));
        level.saveImage = Anim("SaveImage", false);
        level.saveImage.GetComponent<Animator>().enabled = true;
        foreach (var name in new[] { "radioOnly", "radioOnly2", "radioOnly3", "Zastavka", "monsterComes" })
            typeof(Level2MainScript).GetField(name).SetValue(level, Anim(name, false));
        level.Player2 = Parts.Make("Player2", null);
        level.Player2.transform.position = new Vector3(0, 0, -100);
        // Five points at x 0, 10, up to 40 and z -100, with their lights off. The cutscene test
        // moves Player2 onto each in turn and expects its light to come on.
        var points = Enumerable.Range(1, 5).Select(i => Parts.Make("Point" + i, null, typeof(Light), typeof(AudioSource))).ToArray();
        for (int i = 0; i < 5; i++) { points[i].GetComponent<Light>().enabled = false; points[i].transform.position = new Vector3(10 * i, 0, -100); }
        level.Point = points[0];
        level.Point2 = points[1]; level.Point3 = points[2]; level.Point4 = points[3]; level.Point5 = points[4];
        level.radio2 = player.radio;
        var hint = Parts.Make("Tutorial3", null, typeof(Canvas), typeof(UnityEngine.UI.CanvasScaler), typeof(UnityEngine.UI.GraphicRaycaster));
        var hintText = Parts.Make("Hint", hint.transform, typeof(Text), typeof(CanvasGroup)).AddComponent<TutorialTextAnimation>();
        hintText.TextToChange = hintText.GetComponent<Text>();
        hintText.CanvasGG = hintText.GetComponent<CanvasGroup>();
        Parts.Fill(level, main.transform, "MonsterAudio");
        // Trigger box at z -40. The test expects entering it to activate the monster at
        // MonsterPlace (5, 0, -45) and remove the trigger.
        var attack = PlayerScenes.Box("AttackTrigger", new Vector3(0, 1, -40)).AddComponent<Level2TriggerForMonsterAttack>();
        attack.GetComponent<BoxCollider>().isTrigger = true;
        attack.player = player.gameObject;
        attack.monster = monster.gameObject;
        attack.monsterplace = Parts.Make("MonsterPlace", null);
        attack.monsterplace.transform.position = new Vector3(5, 0, -45);
        return level;
    }
}
