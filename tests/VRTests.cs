// VR mode and the VR gaze menu, on the headset stand-in.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VR;
using UnityStandardAssets.Characters.FirstPerson;
using VRStandardAssets.Menu;
using VRStandardAssets.Utils;
using Xunit;

/// <summary>
/// Each test builds a scene through Scene, which adds the rig after the scene's own objects, then
/// drives the rig with taps, frames and head moves and checks its cameras, canvases and fields.
/// </summary>
public class VRTests : EngineTest
{
    /// <summary>
    /// The lookup by name runs on every access, so after a scene load it returns the script in the
    /// newly loaded scene.
    /// </summary>
    static VRCameraScript Rig => GameObject.Find("VRTurnOnOff").GetComponent<VRCameraScript>();

    /// <summary>The VR rig beside a scene: the flat camera, the VR cameras under a tracked parent, the canvases, the device manager.</summary>
    public static void AddRig()
    {
        // Every rig object is made at the scene root except VRCamera, which sits under Tracked
        // because the head-tracking test reads that parent's rotation and position.
        var rig = Parts.Make("VRTurnOnOff", null).AddComponent<VRCameraScript>();
        rig.camera = Parts.Make("Camera", null, typeof(Camera), typeof(FirstPersonController));
        rig.camera2 = Parts.Make("Camera2", null, typeof(FirstPersonController));
        var tracked = Parts.Make("Tracked", null);
        rig.VRCamera = Parts.Make("VRCamera", tracked.transform, typeof(Camera), typeof(VREyeRaycaster));
        Parts.Make("PauseHint", rig.VRCamera.transform);
        rig.VRCamera2 = Parts.Make("VRCamera2", null, typeof(VRCameraFade));
        // Index 0 is the LoadScreen's canvas and index 1 a new HUD canvas; the level test relies
        // on this order. A LoadScreen must already exist, which is why Scene runs the scene's
        // build before AddRig.
        rig.VRcanvas = new[] { Object.FindObjectOfType<LoadScreen>() }.Select(l => l.GetComponent<Canvas>())
            .Append(Parts.Make("HUD", null, typeof(Canvas)).GetComponent<Canvas>()).ToArray();
        // GetField looks these up by name, so each must match a public instance field of
        // VRCameraScript; for any other name GetField returns null and the SetValue call throws.
        foreach (var name in new[] { "cameraForHands", "FirstPersonController", "cameraForHands2", "FirstPersonController2" })
            typeof(VRCameraScript).GetField(name).SetValue(rig, Parts.Make(name, null));
        // The panel's Image starts disabled so the menu test can see VR mode turn it on.
        var special = Parts.Make("SpecialPanel", null, typeof(Image));
        special.GetComponent<Image>().enabled = false;
        Parts.Make("Device", null).AddComponent<VRDeviceManager>();
        Parts.Make("Tracking", null).AddComponent<VRTrackingReset>();
        var ui = Parts.Make("CameraUI", null).AddComponent<VRCameraUI>();
        Parts.Set(ui, "m_Canvas", Parts.Make("CameraCanvas", null, typeof(Canvas)).GetComponent<Canvas>());
    }

    /// <summary>
    /// The build order matters: the scene's objects come first, then the rig that searches for
    /// them.
    /// </summary>
    static void Scene(string name, System.Action build)
    {
        Engine.RegisterScene(name, () => { build(); AddRig(); });
        Load(name);
    }

    [Fact]
    public void VRModeInTheMenuSwitchesCamerasAndCanvases()
    {
        Scene("Menu", MenuScenes.BuildMenu);
        Assert.False(Rig.VRCamera.activeSelf);
        // VRMode toggles: this tap turns VR on and swaps to the VR cameras and world-space
        // canvases, and the second tap reverses it.
        Tap("VRMode");
        Assert.True(VRSettings.enabled);
        Assert.True(Rig.VRCamera.activeSelf && Rig.VRCamera2.activeSelf && !Rig.camera.activeSelf);
        Assert.All(Rig.VRcanvas, c => Assert.Equal(RenderMode.WorldSpace, c.renderMode));
        Assert.True(GameObject.Find("SpecialPanel").GetComponent<Image>().enabled);
        Assert.False(Cursor.visible);
        Tap("VRMode");
        Assert.False(VRSettings.enabled);
        Assert.True(Rig.camera.activeSelf && !Rig.VRCamera.activeSelf);
        // Leaving VR gives each canvas a localScale of 1.47875 on every axis rather than one.
        Assert.All(Rig.VRcanvas, c => Assert.Equal(new Vector3(1.47875f, 1.47875f, 1.47875f), c.transform.localScale));
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void VRModeIsIgnoredWhileTheFadeRuns()
    {
        Scene("Menu", MenuScenes.BuildMenu);
        Tap("VRMode");
        var fade = Rig.VRCamera2.GetComponent<VRCameraFade>();
        // While this fade runs the next tap leaves VR on; after 1.6 seconds the fade is over and a
        // tap is accepted again.
        fade.StartCoroutine(fade.BeginFadeOut(true));
        Tap("VRMode");
        Assert.True(VRSettings.enabled);
        Engine.Seconds(1.6f);
        Tap("VRMode");
        Assert.False(VRSettings.enabled);
    }

    [Fact]
    public void InALevelVRMovesHandsAndCameraAndHeadTrackingDrivesTheRig()
    {
        // VR is on before the load, so the rig starts in VR when the level is built.
        VRSettings.enabled = true;
        Scene("level2", MenuScenes.BuildLoadScreen);
        var rig = Rig;
        Assert.True(rig.VRCamera.activeSelf);
        Assert.Equal(new Vector3(0.238f, 1.494f, 0), rig.FirstPersonController2.transform.localPosition);
        Assert.True(rig.camera.GetComponent<FirstPersonController>().VRMode && rig.camera2.GetComponent<FirstPersonController>().VRMode);
        Assert.Equal(new Vector3(0.02091869f, 0.02091869f, 0.02091869f), rig.VRcanvas[0].transform.localScale);

        // The head turns 30 degrees and moves one unit forward; the tracked parent takes the
        // opposite pose, yaw 360 − 30 = 330 and position (0, 0, −1).
        InputTracking.MoveHead(Quaternion.Euler(0, 30, 0), new Vector3(0, 0, 1));
        Engine.Frame();
        Assert.Equal(330, rig.VRCamera.transform.parent.eulerAngles.y, 1);
        Assert.Equal(new Vector3(0, 0, -1), rig.VRCamera.transform.parent.position);
        // R resets the tracked parent to the origin.
        Tap(KeyCode.R);
        Assert.Equal(Vector3.zero, rig.VRCamera.transform.parent.position);
        InputTracking.MoveHead(Quaternion.identity, new Vector3(0, 0, 3));
        // While paused, a further head move of three units is not applied to the parent.
        Engine.Pause(true);
        Engine.Frame();
        Assert.Equal(Vector3.zero, rig.VRCamera.transform.parent.position);

        Time.timeScale = 0;
        Engine.Frame();
        // Child 0 is PauseHint, the only child AddRig gives VRCamera; a frame at time scale zero
        // shows it.
        Assert.True(rig.VRCamera.transform.GetChild(0).gameObject.activeSelf);
        Time.timeScale = 1;
        VRSettings.enabled = false;
        // With VR already off, ChangeState returns the HUD canvas to screen-space overlay and the
        // hands camera to the origin.
        rig.ChangeState();
        Assert.False(rig.VRCamera.activeSelf);
        Assert.Equal(RenderMode.ScreenSpaceOverlay, rig.VRcanvas[1].renderMode);
        Assert.Equal(Vector3.zero, rig.cameraForHands.transform.localPosition);
    }

    [Fact]
    public void OneDeviceManagerSurvivesSceneLoadsAndTheCameraUIDrawsOnTop()
    {
        Scene("Menu", MenuScenes.BuildMenu);
        var first = Object.FindObjectOfType<VRDeviceManager>();
        Assert.Same(first, VRDeviceManager.Instance);
        var ui = GameObject.Find("CameraCanvas").GetComponent<Canvas>();
        Assert.Equal(32767, ui.sortingOrder);
        Assert.True(ui.enabled);
        Scene("level1", MenuScenes.BuildLoadScreen);
        // A frame passes before counting, so the manager that the new rig brings has had an update
        // in which to be removed; the one from the menu stays as Instance.
        Engine.Frame();
        Assert.Single(Object.FindObjectsOfType(typeof(VRDeviceManager)));
        Assert.Same(first, VRDeviceManager.Instance);
    }
}

/// <summary>
/// Buttons stand five units along z from where the eyes look, ten units apart in height; Gaze moves
/// the eyes in front of one of them.
/// </summary>
public class GazeMenuTests : EngineTest
{
    /// <summary>A gaze button straight ahead of the VR camera at the given height, with its radial.</summary>
    static MenuButton Button(string action, float height, Transform parent)
    {
        var box = PlayerScenes.Box("Gaze" + action, new Vector3(0, height, 5), parent);
        var button = box.AddComponent<MenuButton>();
        Parts.Set(button, "m_SceneToLoad", action);
        Parts.Set(button, "m_InteractiveItem", box.AddComponent<VRInteractiveItem>());
        Parts.Set(button, "m_SelectionRadial", Parts.Make("Radial" + action, null).AddComponent<SelectionRadial>());
        // Fade and Eyes are found by name, so both must exist before Button runs; Menu and the
        // level builder create them first.
        Parts.Set(button, "m_CameraFade", GameObject.Find("Fade").GetComponent<VRCameraFade>());
        button.vrcam = GameObject.Find("Eyes");
        return button;
    }

    static SelectionRadial Radial(string action) => GameObject.Find("Radial" + action).GetComponent<SelectionRadial>();

    static void Menu(System.Action build, params string[] actions)
    {
        Engine.RegisterScene("Menu", () =>
        {
            build();
            Parts.Make("Fade", null, typeof(VRCameraFade));
            var eyes = Parts.Make("Eyes", null, typeof(Camera), typeof(VREyeRaycaster));
            // The eyes start at height 100, above the buttons at heights 0, 10 and so on, so
            // nothing is gazed at until Gaze moves them.
            eyes.transform.position = new Vector3(0, 100, 0);
            var parent = Object.FindObjectOfType<MainMenu>().transform;
            for (int i = 0; i < actions.Length; i++) Button(actions[i], 10 * i, parent);
        });
        Load("Menu");
    }

    /// <summary>
    /// The eyes go five units behind the button on z at its height, so the button is straight ahead
    /// along the camera's default forward axis.
    /// </summary>
    static void Gaze(string action) => GameObject.Find("Eyes").transform.position = GameObject.Find("Gaze" + action).transform.position - new Vector3(0, 0, 5);

    [Fact]
    public void NewFillsUnderGazeAndLoadsLevel0AfterTheFade()
    {
        Menu(MenuScenes.BuildMenu, "New");
        Gaze("New");
        // After two frames the radial has only started, between 0.01 and 0.1; at two seconds the
        // fade runs but the load screen waits until 1.6 seconds more.
        Engine.Frames(2);
        Assert.InRange(Radial("New").Fill, 0.01f, 0.1f);
        Engine.Seconds(2);
        Assert.True(GameObject.Find("Fade").GetComponent<VRCameraFade>().IsFading);
        Assert.False(LoadScreen.Instance.isShowScreen);
        Engine.Seconds(1.6f);
        Assert.True(LoadScreen.Instance.isShowScreen);
        RunUntilScene("level0", 2);
    }

    [Fact]
    public void LookingAwayHidesTheRadialAndNothingHappens()
    {
        Menu(MenuScenes.BuildMenu, "Exit");
        Gaze("Exit");
        Engine.Seconds(1.5f);
        // Looking away after 1.5 seconds drops the fill to zero, and a fresh gaze needs its full
        // time again before Exit quits.
        GameObject.Find("Eyes").transform.position = new Vector3(0, 100, 0);
        Engine.Frame();
        Assert.Equal(0, Radial("Exit").Fill);
        Engine.Seconds(3);
        Assert.False(Engine.HasQuit);
        Gaze("Exit");
        Engine.Seconds(4);
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void LanguageButtonsSwitchTheLanguage()
    {
        Menu(MenuScenes.BuildMenu, "English", "Russian");
        Gaze("English");
        Engine.Seconds(4);
        Assert.Equal(1, PlayerPrefs.GetInt("english"));
        Assert.Equal("New Game", MainMenu.Instance.Btn_NewGame.GetComponentInChildren<Text>().text);
        Gaze("Russian");
        Engine.Seconds(4);
        // The default of −1 tells a stored zero apart from a missing key.
        Assert.Equal(0, PlayerPrefs.GetInt("english", -1));
    }

    [Fact]
    public void ADisabledButtonIgnoresGaze()
    {
        Menu(MenuScenes.BuildMenu, "New");
        // With the MenuButton component disabled, four seconds of gaze neither fills the radial
        // nor starts loading.
        GameObject.Find("GazeNew").GetComponent<MenuButton>().enabled = false;
        Gaze("New");
        Engine.Seconds(4);
        Assert.Equal(0, Radial("New").Fill);
        Assert.False(LoadScreen.Instance.isShowScreen);
    }

    [Fact]
    public void InALevelRestartReloadsAndContinue2ResumesThePause()
    {
        Engine.RegisterScene("level1", () =>
        {
            LevelScenes.Pause();
            // The pause menu is renamed so the scene has an object called PauseMenuVR.
            GameObject.Find("PauseMenu").name = "PauseMenuVR";
            Parts.Make("Fade", null, typeof(VRCameraFade));
            Parts.Make("Eyes", null, typeof(Camera), typeof(VREyeRaycaster)).transform.position = new Vector3(0, 100, 0);
            Button("Continue2", 0, null);
            Button("Restart", 10, null);
        });
        Load("level1");
        var pause = PauseMenu.Instance;
        pause.pause = true;
        // Setting pause and then calling ChangeState puts the level into its paused state before
        // Continue2 is gazed at.
        pause.ChangeState();
        Gaze("Continue2");
        Engine.Seconds(2.1f);
        Assert.False(pause.pause);
        Assert.Equal(1, Time.timeScale);
        // Time scale is forced to zero so the test can see Restart set it back to one.
        Time.timeScale = 0;
        Gaze("Restart");
        Engine.Seconds(2.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(LoadScreen.Instance.isShowScreen);
        Engine.Seconds(2);
        // Unity's overloaded equality reports a destroyed object as null, which shows the reload
        // removed the old pause menu.
        Assert.True(pause == null);
        Assert.Equal("level1", Engine.ActiveScene);
    }
}
