// Look-and-use, switching items, flashlight, radio, doors, keypads,
// camera look and cursor, zone helpers.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class PlayerTests : EngineTest
{
    /// <summary>
    /// Registers a level1 scene whose builder stores its result in the captured local, loads it,
    /// and steps two frames so the built objects' per-frame logic has run before the caller
    /// asserts. It returns default if the builder never runs.
    /// </summary>
    static T Build<T>(System.Func<T> build)
    {
        T made = default;
        // The lambda only assigns made when LoadScene invokes the registered builder, so made is
        // read after the load and not before it.
        Engine.RegisterScene("level1", () => made = build());
        Engine.LoadScene("level1");
        Engine.Frames(2);
        return made;
    }

    [Fact]
    public void LookingAtADoorShowsItsPromptAndUseOpensIt()
    {
        // Set before the scene is built, so the first prompt the test reads is already the English
        // "Open".
        PlayerPrefs.SetInt("english", 1);
        // The door sits two units ahead at 0.8 height, so the player's unturned view falls on it
        // and its prompt shows from the first frames.
        var (player, door) = Build(() => (PlayerScenes.Player(), PlayerScenes.Door(new Vector3(0, 0.8f, 2))));
        Assert.True(player.canvas.activeSelf);
        Assert.Equal(("Open", true), (player.playerText.text, player.playerText.enabled));
        Tap("Use");
        Assert.True(door.open);
        Assert.True(door.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Close", player.playerText.text);
        // Four seconds lets the swing finish. The check rounds to whole degrees around the
        // 90-degree open angle.
        Engine.Seconds(4);
        Assert.Equal(90, door.transform.localEulerAngles.y, 0);

        // A 90-degree turn about Y points the view away from the door, so one frame later both the
        // canvas and the prompt are off.
        player.transform.Rotate(new Vector3(0, 90, 0));
        Engine.Frame();
        Assert.False(player.canvas.activeSelf);
        Assert.False(player.playerText.enabled);
    }

    /// <summary>
    /// Row 0 gives the non-English prompts and row 1 the English ones. A single player is walked
    /// past a door, a keypad and a switch to read each kind of prompt.
    /// </summary>
    [Theory]
    [InlineData(0, "Открыть", "Закрыть", "Использовать")]
    [InlineData(1, "Open", "Close", "Use")]
    public void EachPromptFollowsTheLanguage(int english, string open, string close, string use)
    {
        PlayerPrefs.SetInt("english", english);
        var player = Build(() => { var p = PlayerScenes.Player(); PlayerScenes.Door(new Vector3(0, 0.8f, 2)); return p; });
        Assert.Equal(open, player.playerText.text);
        Tap("Use");
        Assert.Equal(close, player.playerText.text);
        // Moving the frame to z -5 puts the door behind the player, so the next object placed two
        // units ahead is the one being looked at.
        GameObject.Find("DoorFrame").transform.position = new Vector3(0, 0.8f, -5);
        // The keypad's own door is placed at x 5, off to the side, so only the keypad is in the
        // line of sight. Engine.Build adds it to the scene that is already running.
        Engine.Build(() => PlayerScenes.Keypad(new Vector3(0, 0.8f, 2), player, PlayerScenes.Door(new Vector3(5, 0, 0)), 1234));
        Engine.Frame();
        Assert.Equal(use, player.playerText.text);
        GameObject.Find("Keypad").transform.position = new Vector3(0, 0.8f, -5);
        Engine.Build(() => PlayerScenes.Switch(new Vector3(0, 0.8f, 2)));
        // Keypad and switch share the same word, so the text is cleared first. Otherwise the
        // keypad's leftover prompt could pass the check.
        player.playerText.text = "";
        Engine.Frame();
        Assert.Equal(use, player.playerText.text);
    }

    [Fact]
    public void UseDoesNothingWhileTheGameIsPaused()
    {
        var door = Build(() => { PlayerScenes.Player(); return PlayerScenes.Door(new Vector3(0, 0.8f, 2)); });
        // A time scale of 0 stands for a paused game, and Use must then leave the door shut.
        Time.timeScale = 0;
        Tap("Use");
        Assert.False(door.open);
    }

    [Fact]
    public void UseTogglesAnEnabledSwitchOnly()
    {
        // The lamp is the switch's first point light. Its on state shows both in the light and in
        // the _EMISSION keyword on the material of the lamp's parent.
        var lever = Build(() => { PlayerScenes.Player(); return PlayerScenes.Switch(new Vector3(0, 0.8f, 2)); });
        var lamp = lever.pointLights[0];
        Tap("Use");
        Assert.False(lamp.enabled);
        Assert.DoesNotContain("_EMISSION", lamp.transform.parent.GetComponent<Renderer>().material.keywords);
        Tap("Use");
        Assert.True(lamp.enabled);
        Assert.Contains("_EMISSION", lamp.transform.parent.GetComponent<Renderer>().material.keywords);
        // With the switch component disabled, a third Use must leave the lamp on as the second Use
        // left it.
        lever.enabled = false;
        Tap("Use");
        Assert.True(lamp.enabled);
    }

    [Fact]
    public void ChangeSwapsTheItemsTwoSecondsAfterThePress()
    {
        // The flashlight is the starting item, which actItem being true records. It turns false
        // once the radio takes over.
        var player = Build(PlayerScenes.Player);
        Assert.True(player.actItem);
        Tap("Change");
        Assert.True(player.flashlight.GetComponent<Animator>().Parameters.ContainsKey("goEnd"));
        // The swap happens about two seconds after the press: the flashlight is still out at 1.8 s
        // and gone, with the radio out, by 2.1 s.
        Engine.Seconds(1.8f);
        Assert.True(player.flashlight.activeSelf);
        Engine.Seconds(0.3f);
        Assert.False(player.flashlight.activeSelf);
        Assert.True(player.radio.activeSelf);
        Assert.False(player.actItem);
    }

    [Fact]
    public void RecordsFallSilentWhenTheFlashlightComesOutAndItLightsOnceItsClipEnds()
    {
        // Two Change presses, each followed by 2.1 s so the swap completes, go flashlight to radio
        // and back to flashlight.
        var player = Build(PlayerScenes.Player);
        var record = GameObject.Find("Record").GetComponent<AudioSource>();
        // The volume is forced to 1 first, so the drop to 0 when the flashlight comes back can be
        // seen, along with the record's animator stopping.
        record.volume = 1;
        Tap("Change");
        Engine.Seconds(2.1f);
        Tap("Change");
        Engine.Seconds(2.1f);
        Assert.True(player.flashlight.activeSelf);
        Assert.Equal(0, record.volume);
        Assert.False(record.GetComponent<Animator>().enabled);
        // The extra second lets the flashlight's draw clip end. Only then does OnOff light it, and
        // 0.6 s covers its half-second delay.
        Engine.Seconds(1);
        Tap("OnOff");
        Engine.Seconds(0.6f);
        Assert.True(player.flashlight.GetComponent<Flashlight>().actLight.enabled);
    }

    [Fact]
    public void TheHandsIdleBlendFollowsWalking()
    {
        var player = Build(PlayerScenes.Player);
        // Half of the vertical axis counts as walking. The desired animation percentage then
        // equals that 0.5, and the hands' BlendIdle rises above 0. Releasing the axis returns it
        // to 0.
        Engine.SetAxis("Vertical", 0.5f);
        Engine.Seconds(1);
        Assert.True(player.Walk);
        Assert.Equal(0.5f, player.DesiredAnimationPercentage);
        Assert.True(player.flashlight.GetComponent<Animator>().GetFloat("BlendIdle") > 0);
        Engine.SetAxis("Vertical", 0);
        Engine.Seconds(1);
        Assert.False(player.Walk || player.Run);
        Assert.Equal(0, player.DesiredAnimationPercentage);
    }

    [Fact]
    public void OnOffTogglesTheFlashlightHalfASecondLaterOncePerAnimation()
    {
        var player = Build(PlayerScenes.Player);
        var flashlight = player.flashlight.GetComponent<Flashlight>();
        // The first tap only starts the "goOn" animation, and the light is still off right after
        // it.
        Tap("OnOff");
        Assert.False(flashlight.actLight.enabled);
        Assert.True(flashlight._animManager.Parameters.ContainsKey("goOn"));
        // This second tap lands inside the same animation and is ignored, so exactly one toggle
        // happens. The light is on after 0.5 s and still on a second later instead of flipping
        // back.
        Tap("OnOff");
        Engine.Seconds(0.5f);
        Assert.True(flashlight.actLight.enabled);
        Assert.True(flashlight.GetComponent<AudioSource>().isPlaying);
        Engine.Seconds(1);
        Assert.True(flashlight.actLight.enabled);
    }

    [Fact]
    public void AFlashlightWithoutALightStillSwitchesAndChanges()
    {
        // actLight is cleared inside the builder, before any frame runs. Switching must still play
        // its sound and Change must still bring out the radio.
        var player = Build(() => { var p = PlayerScenes.Player(); p.flashlight.GetComponent<Flashlight>().actLight = null; return p; });
        Tap("OnOff");
        Engine.Seconds(0.5f);
        Assert.True(player.flashlight.GetComponent<AudioSource>().isPlaying);
        Tap("Change");
        Engine.Seconds(2.1f);
        Assert.True(player.radio.activeSelf);
        // A null light that reached a member access would leave a NullReferenceException line in
        // the captured log.
        Assert.DoesNotContain(Engine.Log, line => line.Contains("NullReferenceException"));
    }

    [Fact]
    public void ZoomNarrowsTheBeamAndBothViewsAndReleaseRestores()
    {
        var player = Build(PlayerScenes.Player);
        var flashlight = player.flashlight.GetComponent<Flashlight>();
        Tap("OnOff");
        Engine.Seconds(1);
        // Holding Zoom for three seconds narrows the spot to 30 degrees, the view camera to 35 and
        // the hand camera to 40.
        Engine.SetAxis("Zoom", 1);
        Engine.Seconds(3);
        Assert.Equal(30, flashlight.actLight.spotAngle, 0);
        Assert.Equal(35, flashlight.onCamera.fieldOfView, 0);
        Assert.Equal(40, flashlight.handCamera.fieldOfView, 0);
        // After release, one second brings the spot back to 50 and the view camera to 60, within a
        // 0.1 tolerance.
        Engine.SetAxis("Zoom", 0);
        Engine.Seconds(1);
        Assert.Equal(50, flashlight.actLight.spotAngle, 1);
        Assert.Equal(60, flashlight.onCamera.fieldOfView, 1);
    }

    /// <summary>
    /// One Change plus 2.1 s completes the swap, so the radio is the held item before its component
    /// is returned.
    /// </summary>
    static Radio RadioInHand(Player player)
    {
        Tap("Change");
        Engine.Seconds(2.1f);
        return player.radio.GetComponent<Radio>();
    }

    [Fact]
    public void TheWheelTunesTheRadioAndAStationGrowsLouderNearItsFrequency()
    {
        var radio = RadioInHand(Build(PlayerScenes.Player));
        var station = radio.radiostation[0];
        // A 0.1 scroll held for 0.2 s lands on frequency 2.5. Station 0 peaks at 4, where its
        // volume is 1 and the noise is 0. At 2.5, which is 1.5 away from that peak, its volume is
        // 0.25.
        Engine.SetAxis("Mouse ScrollWheel", 0.1f);
        Engine.Seconds(0.2f);
        Engine.SetAxis("Mouse ScrollWheel", 0);
        Engine.Frame();
        Assert.Equal(2.5f, radio.frequency, 1);
        Assert.Equal(0.25f, station.volume, 1);
        radio.frequency = 4;
        Engine.Frame();
        Assert.Equal(1, station.volume, 2);
        Assert.Equal(0, radio.noise.volume, 2);
        // At 12.5 the noise is back at 0.25, off any station's peak.
        radio.frequency = 12.5f;
        Engine.Frame();
        Assert.Equal(0.25f, radio.noise.volume, 2);
    }

    [Fact]
    public void TheFrequencyWrapsAtBothEnds()
    {
        var radio = RadioInHand(Build(PlayerScenes.Player));
        // A downward scroll in one frame wraps the frequency to the top end, 20. An upward scroll
        // from 20 wraps it to 0.
        Engine.SetAxis("Mouse ScrollWheel", -0.1f);
        Engine.Frame();
        Assert.Equal(20, radio.frequency);
        Engine.SetAxis("Mouse ScrollWheel", 0.1f);
        Engine.Frame();
        Assert.Equal(0, radio.frequency);
    }

    [Fact]
    public void OnOffSilencesTheRadioAndStationOneLightsTheButtonGreen()
    {
        var radio = RadioInHand(Build(PlayerScenes.Player));
        // Frequency 12 is station one's. Being tuned there sets the button's emission to three
        // times green, which the switch-off later resets to black.
        radio.frequency = 12;
        Engine.Frame();
        Assert.Equal(Color.green * 3, radio.MatOfTheButton.GetColor("_EmissionColor"));
        // The 0.4 s waits space the two OnOff taps apart. The first tap turns the radio off and
        // mutes the noise, and the second turns it back on.
        Engine.Seconds(0.4f);
        Tap("OnOff");
        Assert.False(radio.RadioStatus);
        Assert.Equal(0, radio.noise.volume);
        Assert.Equal(Color.black, radio.MatOfTheButton.GetColor("_EmissionColor"));
        Engine.Seconds(0.4f);
        Tap("OnOff");
        Assert.True(radio.RadioStatus);
    }

    [Fact]
    public void TheMonstersStationFollowsItsDistanceAndDirection()
    {
        var radio = RadioInHand(Build(PlayerScenes.Player));
        var monster = Parts.Make("Monster_complete", null);
        // The monster is set as the radio's first tracked object. The volume of station 0 then
        // depends on the monster's distance along the radio's forward axis.
        radio.objects[0] = monster;
        monster.transform.position = radio.transform.position + new Vector3(0, 0, 10);
        Engine.Frame();
        // At 10 units ahead the volume is above 0.15. It is lower at 20 units and reaches 0 at 40.
        float ahead = radio.radiostation[0].volume;
        Assert.True(ahead > 0.15f);
        monster.transform.position = radio.transform.position + new Vector3(0, 0, 20);
        Engine.Frame();
        Assert.True(radio.radiostation[0].volume < ahead);
        monster.transform.position = radio.transform.position + new Vector3(0, 0, 40);
        Engine.Frame();
        Assert.Equal(0, radio.radiostation[0].volume);
    }

    [Fact]
    public void ARecordPlaysOnlyInsideItsSphere()
    {
        var player = Build(PlayerScenes.Player);
        var radio = RadioInHand(player);
        var record = radio.radiostation[2];
        // Frequency 17 tunes the record station. From the origin the player is outside its sphere,
        // so the record stays silent and the noise plays at full volume.
        radio.frequency = 17;
        Engine.Frame();
        Assert.False(record.isPlaying);
        Assert.Equal(1, radio.noise.volume);
        // At (0, -0.8, 28) the player is inside the sphere, and the record plays at full volume.
        // Going back to the origin stops it.
        player.transform.position = new Vector3(0, -0.8f, 28);
        Engine.Frame();
        Assert.True(record.isPlaying);
        Assert.Equal(1, record.volume, 2);
        player.transform.position = Vector3.zero;
        Engine.Frame();
        Assert.False(record.isPlaying);
    }

    [Fact]
    public void ADoorWithoutAFrameIsUsedThroughItsOwnScript()
    {
        var door = Build(() =>
        {
            PlayerScenes.Player();
            // A box named Door carries DoorScript and an AudioSource itself, with no surrounding
            // frame. Use must still open it.
            var leaf = PlayerScenes.Box("Door", new Vector3(0, 0.8f, 2), null, "Door");
            leaf.AddComponent<AudioSource>();
            return leaf.AddComponent<DoorScript>();
        });
        Tap("Use");
        Assert.True(door.open);
    }

    [Fact]
    public void ALockedDoorPlaysOnlyItsLockedSound()
    {
        var door = Build(() => PlayerScenes.Door(Vector3.zero));
        // When locked, ChangeDoorState leaves the door shut and plays only the parent frame's
        // sound, not the door's own.
        door.closed = true;
        door.ChangeDoorState();
        Assert.False(door.open);
        Assert.True(door.transform.parent.GetComponent<AudioSource>().isPlaying);
        Assert.False(door.GetComponent<AudioSource>().isPlaying);
        // Unlocked but with doorEnable false, the door still does not open.
        door.closed = false;
        door.doorEnable = false;
        door.ChangeDoorState();
        Assert.False(door.open);
    }

    [Fact]
    public void ClosingPlaysTheChildsSoundAndSwingsBack()
    {
        // The door opens, gets one second, then closes. Closing plays the sound on its first
        // child.
        var door = Build(() => PlayerScenes.Door(Vector3.zero));
        door.ChangeDoorState();
        Engine.Seconds(1);
        door.ChangeDoorState();
        Assert.True(door.transform.GetChild(0).GetComponent<AudioSource>().isPlaying);
        Engine.Seconds(4);
        // DeltaAngle folds a reading such as 359.9 to about -0.1, so the closed angle compares
        // against 0 across the 360 wrap.
        Assert.Equal(0, Mathf.DeltaAngle(0, door.transform.localEulerAngles.y), 0);
    }

    [Fact]
    public void DoorOrientationRecordsThePlayersSide()
    {
        var (player, door) = Build(() => (PlayerScenes.Player(), PlayerScenes.Door(new Vector3(0, 0, 5))));
        // The door is at z 5. The player at the origin is on one side, which reads false, and at z
        // 9 on the other, which reads true.
        door.DoorOrientation(player.gameObject);
        Assert.False(door.DoorSideBool);
        player.transform.position = new Vector3(0, 0, 9);
        door.DoorOrientation(player.gameObject);
        Assert.True(door.DoorSideBool);
    }

    [Fact]
    public void TheKeypadTakesTheRightCodeAndUnlocksItsDoor()
    {
        var (player, pad) = Build(() =>
        {
            var p = PlayerScenes.Player();
            // A Stats object is created because the right code reports achievement 8, read back at
            // the end.
            new GameObject("Stats").AddComponent<SteamStatsAndAchievements>();
            return (p, PlayerScenes.Keypad(new Vector3(0, 0.8f, 2), p, PlayerScenes.Door(new Vector3(5, 0, 0)), 1702));
        });
        // The keypad's door starts locked, with doorEnable false, and only the right code enables
        // it.
        Assert.False(pad.doorScriptOpen.doorEnable);
        // Use opens the keypad. The pad component is enabled, the first-person controller is
        // disabled, and the emission on the keypad's second child lights up. Within a second the
        // camera moves forward past z 1.3.
        Tap("Use");
        Assert.True(pad.enabled);
        Assert.False(player.GetComponent<FirstPersonController>().enabled);
        Assert.Contains("_EMISSION", pad.transform.GetChild(1).GetComponent<Renderer>().material.keywords);
        Engine.Seconds(1);
        Assert.True(Camera.main.transform.position.z > 1.3f);
        // This Submit and the three in the loop enter the four digits of 1702, moving the
        // selection with S and W between them. The fourth digit triggers the code check.
        Tap("Submit");
        foreach (var step in "S S Submit S Submit W W W Submit".Split(' '))
            if (step == "Submit") Tap(step); else Tap(System.Enum.Parse<KeyCode>(step));
        Assert.True(pad.doorScriptOpen.doorEnable);
        Assert.Equal(1, Achievement(8));
        // About a second after the right code, the camera is back near its start. The pad then
        // disables itself, hides its canvas and re-enables the controller.
        Engine.Seconds(1.1f);
        Assert.True(Camera.main.transform.position.z < 0.5f);
        Assert.False(pad.enabled);
        Assert.True(player.GetComponent<FirstPersonController>().enabled);
        Assert.False(pad.keypadCanvas.activeSelf);
    }

    [Fact]
    public void AWrongCodeClearsAndUseLeaves()
    {
        var (player, pad) = Build(() =>
        {
            var p = PlayerScenes.Player();
            return (p, PlayerScenes.Keypad(new Vector3(0, 0.8f, 2), p, PlayerScenes.Door(new Vector3(5, 0, 0)), 1702));
        });
        Tap("Use");
        // Holding Horizontal for one frame moves the selection one key right, so three Submits
        // type "222".
        Engine.SetAxis("Horizontal", 1);
        Engine.Frame();
        Engine.SetAxis("Horizontal", 0);
        for (int i = 0; i < 3; i++) Tap("Submit");
        Assert.Equal("222", pad.writeCode.text);
        // The fourth digit completes a wrong code, which clears the field and leaves the door
        // locked.
        Tap("Submit");
        Assert.Equal("", pad.writeCode.text);
        Assert.False(pad.doorScriptOpen.doorEnable);
        // The keypad is moved behind the player. Use still leaves keypad mode, so leaving does not
        // depend on looking at the pad.
        pad.transform.position = new Vector3(0, 0.8f, -5);
        Tap("Use");
        Engine.Seconds(1.1f);
        Assert.False(pad.enabled);
    }

    /// <summary>
    /// Builds a 2D pad with code 4321 and red selection. It has twelve buttons: buttons 1 to 9
    /// press their own digit, button 10 deletes and button 11 accepts.
    /// </summary>
    static Keypad2dScript Keypad2d()
    {
        return Build(() =>
        {
            var pad = Parts.Make("Keypad2d", null).AddComponent<Keypad2dScript>();
            pad.keypadCanvas = Parts.Make("KeypadCanvas", pad.transform);
            Parts.Fill(pad, pad.transform);
            pad.fpc = Parts.Make("Player", null).AddComponent<FirstPersonController>();
            pad.doorScriptOpen = PlayerScenes.Door(Vector3.zero);
            pad.code = 4321;
            pad.selColor = Color.red;
            for (int i = 0; i < 12; i++) Parts.Widget("Key" + i, pad.keypadCanvas.transform);
            var keys = pad.keypadCanvas.GetComponentsInChildren<Button>(true);
            // Copying i into n gives each listener its own digit. Capturing the shared loop
            // variable would hand every button its final value, 10.
            for (int i = 1; i < 10; i++) { int n = i; keys[i].onClick.AddListener(() => pad.PressNum(n)); }
            keys[10].onClick.AddListener(pad.PressDel);
            keys[11].onClick.AddListener(pad.PressAcc);
            return pad;
        });
    }

    [Fact]
    public void The2dKeypadMovesPressesAndOpens()
    {
        var pad = Keypad2d();
        Assert.False(pad.keypadCanvas.activeSelf);
        Assert.False(pad.doorScriptOpen.doorEnable);
        // The canvas starts hidden, with the door locked. The D, A and S moves and five Returns
        // enter 4321 and accept it, after which the pad closes and the controller returns.
        pad.keypadCanvas.SetActive(true);
        foreach (var key in new[] { KeyCode.D, KeyCode.D, KeyCode.D, KeyCode.D, KeyCode.Return, KeyCode.A, KeyCode.Return, KeyCode.A, KeyCode.Return,
                                     KeyCode.A, KeyCode.Return, KeyCode.S, KeyCode.S, KeyCode.S, KeyCode.D, KeyCode.Return })
            Tap(key);
        Assert.True(pad.doorScriptOpen.doorEnable);
        Assert.False(pad.enabled);
        Assert.False(pad.keypadCanvas.activeSelf);
        Assert.True(pad.fpc.enabled);
    }

    [Fact]
    public void The2dKeypadCapsFourDigitsAndDeletes()
    {
        var pad = Keypad2d();
        pad.PressDel();
        Assert.Equal("", pad.writeCode.text);
        // Only four digits are kept, so pressing 1 through 5 shows "1234". Delete on an empty
        // field leaves it empty.
        for (int i = 1; i <= 5; i++) pad.PressNum(i);
        Assert.Equal("1234", pad.writeCode.text);
        // Accepting a wrong four-digit code clears the field. Accepting the single digit 7 leaves
        // it in place.
        pad.PressAcc();
        Assert.Equal("", pad.writeCode.text);
        pad.PressNum(7);
        pad.PressAcc();
        Assert.Equal("7", pad.writeCode.text);
        // The E key leaves the pad and disables it.
        Tap(KeyCode.E);
        Assert.False(pad.enabled);
    }
}

public class LookAndZoneTests : EngineTest
{
    [Fact]
    public void TheMouseTurnsTheViewWithinItsClampsAfterTheDelay()
    {
        MouseLook_v2 look = null;
        Engine.RegisterScene("level1", () => look = Parts.Make("Head", null).AddComponent<MouseLook_v2>());
        Load("level1");
        Engine.SetAxis("Mouse X", 1);
        // The first 2.5 s of held Mouse X leave the yaw at 0. The next five seconds turn it until
        // it stops at the 40-degree clamp.
        Engine.Seconds(2.5f);
        Assert.Equal(0, look.transform.localEulerAngles.y, 1);
        Engine.Seconds(5);
        Assert.Equal(40, look.transform.localEulerAngles.y, 0);
        Engine.SetAxis("Mouse X", 0);
        // Holding Vertical at -1 for three seconds pitches the head to its 40-degree limit.
        Engine.SetAxis("Vertical", -1);
        Engine.Seconds(3);
        Assert.Equal(40, look.transform.localEulerAngles.x, 0);
    }

    [Fact]
    public void TheCursorStaysConfined()
    {
        Engine.RegisterScene("level1", () => Parts.Make("Cursor", null).AddComponent<lockcursour>());
        Load("level1");
        // The cursor lock is forced to None, and one frame later it is back to Confined.
        Cursor.lockState = CursorLockMode.None;
        Engine.Frame();
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
    }

    [Fact]
    public void ZoneHelpersReactToThePlayer()
    {
        AutoHider hider = null; TriggerDisableObjects zone = null; GameObject message = null, wall = null, shown = null, player = null;
        // The scene has a player at the origin, a hider with a 10-unit range and one listed
        // object, and triggers at z 20, 40 and 60. An activator switches on "Late" during the
        // load, after it has been set inactive.
        Engine.RegisterScene("level1", () =>
        {
            player = PlayerScenes.Box("Player (2)", Vector3.zero);
            player.AddComponent<CharacterController>();
            hider = Parts.Make("Hider", null).AddComponent<AutoHider>();
            hider.PlayerG = player;
            hider.DistanceToDisableObjects = 10;
            hider.ListOfObjectsToDisable.Add(Parts.Make("Far", null));
            zone = PlayerScenes.Box("Zone", new Vector3(0, 0, 20)).AddComponent<TriggerDisableObjects>();
            zone.GetComponent<BoxCollider>().isTrigger = true;
            zone.go1 = shown = Parts.Make("Shown", null);
            shown.SetActive(false);
            message = Parts.Make("Message", null);
            message.SetActive(false);
            var trigger = PlayerScenes.Box("Trigger", new Vector3(0, 0, 40)).AddComponent<Triggers>();
            trigger.GetComponent<BoxCollider>().isTrigger = true;
            trigger.message = message;
            var invisible = PlayerScenes.Box("Wall", new Vector3(0, 0, 60)).AddComponent<InvisibleWall>();
            invisible.GetComponent<BoxCollider>().isTrigger = true;
            invisible.player = player;
            invisible.les = wall = Parts.Make("Les", null, typeof(AudioSource), typeof(Animator));
            wall.GetComponent<Animator>().enabled = false;
            Parts.Make("Activator", null).AddComponent<CallActivation>().ObjectToActivate = Parts.Make("Late", null);
            GameObject.Find("Late").SetActive(false);
        });
        Load("level1");
        Assert.True(GameObject.Find("Late").activeSelf);

        // At z 20 the hider's listed object goes inactive and the zone shows go1. Two frames give
        // the trigger callbacks and updates time to run.
        player.transform.position = new Vector3(0, 0, 20);
        Engine.Frames(2);
        Assert.False(hider.ListOfObjectsToDisable[0].activeSelf);
        Assert.True(shown.activeSelf);
        // At z 40, leaving the zone hides go1, and the trigger shows its message. After that the
        // Trigger object can no longer be found.
        player.transform.position = new Vector3(0, 0, 40);
        Engine.Frames(2);
        Assert.False(shown.activeSelf);
        Assert.True(message.activeSelf);
        Assert.Null(GameObject.Find("Trigger"));
        // At z 60 the invisible wall starts the forest object's sound and enables its animator.
        player.transform.position = new Vector3(0, 0, 60);
        Engine.Frames(2);
        Assert.True(wall.GetComponent<AudioSource>().isPlaying && wall.GetComponent<Animator>().enabled);
        // Back at the origin, the hider re-activates its listed object.
        player.transform.position = Vector3.zero;
        Engine.Frames(2);
        Assert.True(hider.ListOfObjectsToDisable[0].activeSelf);
    }
}
