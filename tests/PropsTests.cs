// FPS readouts, hand sway, hint text, scene props, debug readouts,
// mesh examples, resolution log.
using System.Linq;
using ProBuilder2.Common;
using ProBuilder2.Examples;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using VRStandardAssets.Utils;
using Xunit;

public class PropsTests : EngineTest
{
    /// <summary>
    /// Same as Build in the player tests, except it returns right after Load and steps no extra
    /// frames.
    /// </summary>
    static T Scene<T>(System.Func<T> build)
    {
        T made = default;
        Engine.RegisterScene("level1", () => made = build());
        Load("level1");
        return made;
    }

    [Fact]
    public void TheReadoutsShowFrameTimeAndRateAndFTogglesTheVRCounter()
    {
        var (fps, vr) = Scene(() =>
        {
            var counter = Parts.Make("Fps", null).AddComponent<bl_FramesPerSeconds>();
            Parts.Set(counter, "FPSText", Parts.Make("FpsText", null, typeof(Text)).GetComponent<Text>());
            return (counter, Parts.Make("VRFps", null, typeof(Text)).AddComponent<VRFPSCounter>());
        });
        // At a steady 20 ms frame, which is 50 frames per second, three seconds give "20.0 MS"
        // with 49 to 51 FPS. The VR counter shows 49 or 50.
        Engine.Seconds(3);
        Assert.Matches(@"^20\.0 MS \((49|50|51) FPS\)$", GameObject.Find("FpsText").GetComponent<Text>().text);
        Assert.Matches(@"^(49|50) fps$", vr.GetComponent<Text>().text);
        // Pressing F hides the VR counter's text.
        Engine.Press(KeyCode.F);
        Engine.Frame();
        Assert.False(vr.GetComponent<Text>().enabled);
    }

    /// <summary>
    /// The hand rig is a body with a controller walking at 2.5. Its hands child carries rotation
    /// and freeze scripts, and a sway child moves between a rest point at 0 and a low point at y
    /// -0.1.
    /// </summary>
    static (FreezRotation freeze, ShakeHands shake, GameObject body) Hands()
    {
        var body = Parts.Make("Body", null, typeof(FirstPersonController));
        body.GetComponent<FirstPersonController>().m_WalkSpeed = 2.5f;
        var hands = Parts.Make("Hands", body.transform);
        var rotation = hands.AddComponent<MovementRotationForHands>();
        rotation.GameObjectToSaveRotationX = rotation.GameObjectToSaveRotationY = body;
        var freeze = hands.AddComponent<FreezRotation>();
        freeze.ObjectToChackSpeed = body;
        var shake = Parts.Make("Sway", hands.transform).AddComponent<ShakeHands>();
        shake.ObjectToChackSpeed = body;
        shake.PositionToMove.Add(Parts.Make("Rest", hands.transform));
        shake.PositionToMove.Add(Parts.Make("Low", hands.transform));
        shake.PositionToMove[1].transform.localPosition = new Vector3(0, -0.1f, 0);
        return (freeze, shake, body);
    }

    [Fact]
    public void HandsBobWhileWalkingAndReturnAndFreezeWhenStill()
    {
        var (freeze, shake, body) = Scene(Hands);
        Engine.SetAxis("Vertical", 1);
        Engine.Seconds(0.5f);
        Assert.True(freeze.Walk && shake.ShakeWhenWalk);
        Assert.True(shake.enabled && freeze.MovementRotationForHandsC.enabled);
        Assert.True(shake.transform.localPosition.y < -0.01f);
        // Within 0.1 s of stopping, the walk and run flags clear and both the sway and the
        // rotation script are disabled.
        Engine.SetAxis("Vertical", 0);
        Engine.Seconds(0.1f);
        Assert.False(freeze.Walk || freeze.Run || shake.enabled || freeze.MovementRotationForHandsC.enabled);
        // A 20-degree yaw put on the still hands is reset to 0 on the next frame.
        freeze.transform.localRotation = Quaternion.Euler(0, 20, 0);
        Engine.Frame();
        Assert.Equal(0, Mathf.DeltaAngle(0, freeze.transform.localEulerAngles.y), 1);
        Engine.SetAxis("Vertical", 1);
        Engine.Frames(3);
        Engine.SetAxis("Vertical", 0);
        // The freeze script is turned off and sway is forced on after a short walk. Over two
        // seconds the sway eases back toward rest, and its walk flag stays off.
        freeze.enabled = false;
        shake.enabled = true;
        Engine.Frame();
        float away = Mathf.Abs(shake.transform.localPosition.y);
        Engine.Seconds(2);
        Assert.True(Mathf.Abs(shake.transform.localPosition.y) < away && !shake.ShakeWhenWalk);
    }

    [Fact]
    public void HandsTurnAgainstAQuickTurnAndSettleBack()
    {
        var (freeze, shake, body) = Scene(Hands);
        // Freeze is disabled so it cannot zero the rotation the test measures. The 0.4 s wait lets
        // the rotation script settle first.
        freeze.enabled = false;
        var hands = freeze.GetComponent<MovementRotationForHands>();
        hands.enabled = true;
        Engine.Seconds(0.4f);
        body.transform.Rotate(new Vector3(0, -40, 0));
        // The loop waits up to 20 frames for the measured Y difference after the -40 turn to pass
        // 12.
        for (int i = 0; i < 20 && hands.DifferentsY <= 12; i++) Engine.Frame();
        Assert.True(hands.DifferentsY > 12);
        // Five frames later the hands have turned positive, against the turn. Within four seconds
        // they return to 0.
        Engine.Frames(5);
        Assert.True(Mathf.DeltaAngle(0, hands.transform.localEulerAngles.y) > 1);
        Engine.Seconds(4);
        Assert.Equal(0, Mathf.DeltaAngle(0, hands.transform.localEulerAngles.y), 0);
    }

    [Fact]
    public void TheHandHidesPastTheAnimationsCutOff()
    {
        var arm = Scene(() =>
        {
            var a = Parts.Make("Arms", null, typeof(Animator)).AddComponent<ArmDisabler>();
            a.NameOfAnimation.Add("Change");
            // "Change" gets a hide time of 0.5. The third argument of Play below is the normalized
            // time within that clip.
            a.TimeToHideHand.Add(0.5f);
            a.HandToHide = Parts.Make("Hand", null, typeof(SkinnedMeshRenderer));
            a.HandToHide.GetComponent<SkinnedMeshRenderer>().materials = new[] { new Material(), new Material() };
            return a;
        });
        var animator = arm.GetComponent<Animator>();
        // At 0.2 the hand stays visible, and past the cut-off at 0.6 it is hidden.
        animator.Play("Change", 0, 0.2f);
        Engine.Frames(2);
        Assert.True(arm.HandToHide.activeSelf);
        animator.Play("Change", 0, 0.6f);
        Engine.Frame();
        Assert.False(arm.HandToHide.activeSelf);
        // With MatChange set, the hand's second material is transparent, with alpha 0, inside the
        // clip. Past its end, at 1.1, it is opaque again.
        arm.MatChange = true;
        arm.HandToHide.SetActive(true);
        Engine.Frame();
        Assert.Equal(0, arm.HandToHide.GetComponent<SkinnedMeshRenderer>().materials[1].color.a);
        animator.Play("Change", 0, 1.1f);
        Engine.Frame();
        Assert.Equal(1, arm.HandToHide.GetComponent<SkinnedMeshRenderer>().materials[1].color.a);
    }

    [Fact]
    public void TheHintShowsPulsesRedFadesAndHides()
    {
        var hint = Scene(() =>
        {
            var canvas = Parts.Make("Tutorial", null, typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster));
            var h = Parts.Make("Hint", canvas.transform, typeof(Text)).AddComponent<TutorialTextAnimation>();
            h.TextToChange = h.GetComponent<Text>();
            h.TimerOnline = true;
            return h;
        });
        var text = hint.TextToChange;
        Assert.True(text.enabled && text.GetComponentInParent<Canvas>().enabled);
        // After one second the text pulses red: red is full, green is below 1 and alpha is still
        // 1.
        Engine.Seconds(1);
        Assert.True(text.color.r == 1 && text.color.g < 1 && text.color.a == 1);
        // By 7.3 s the text has started fading. By 7.9 s both the text and its canvas are
        // disabled.
        Engine.Seconds(6.3f);
        Assert.True(text.color.a < 1);
        Engine.Seconds(0.6f);
        Assert.False(text.enabled || text.GetComponentInParent<Canvas>().enabled);
    }

    [Fact]
    public void PointLightsChangeOncePerRequestAndTheFanSpins()
    {
        var (lights, fan) = Scene(() =>
        {
            Parts.Make("Point light", null).AddComponent<Light>();
            Parts.Make("Spot", null).AddComponent<Light>();
            var fanRotate = Parts.Make("Fan", null).AddComponent<fanRotate>();
            fanRotate.rotationSpeed = new Vector3(0, 90, 0);
            var controller = Parts.Make("Lights", null).AddComponent<PointLightController>();
            // A 0.5 change turns the point light's default intensity of 1 into 1.5 and its default
            // range of 10 into 15. The light named Spot keeps intensity 1.
            controller.IntensivityIncreaseOrDeacreseInPercentege = 0.5f;
            return (controller, fanRotate);
        });
        float before = fan.transform.localEulerAngles.y;
        lights.LaunchChangeLightIncesiveInPercentage = true;
        lights.LaunchChangeLightRangeInPercentage = true;
        Engine.Frames(3);
        Assert.Equal((1.5f, 15f), (GameObject.Find("Point light").GetComponent<Light>().intensity, GameObject.Find("Point light").GetComponent<Light>().range));
        // Both request flags are cleared after one application, so the change happens once per
        // request.
        Assert.Equal(1, GameObject.Find("Spot").GetComponent<Light>().intensity);
        Assert.False(lights.LaunchChangeLightIncesiveInPercentage || lights.LaunchChangeLightRangeInPercentage);
        // The three earlier frames add 0.06 s at 20 ms each. Together with 0.94 s that is one
        // second, and at 90 degrees a second the fan turns 90 degrees.
        Engine.Seconds(0.94f);
        Assert.Equal(90, fan.transform.localEulerAngles.y - before, 0);
    }

    [Fact]
    public void TheDebugReadoutsShowTheMonsterAndLogACube()
    {
        Engine.RegisterScene("level2", () =>
        {
            var (player, monster) = MonsterScenes.Level(new Vector3(0, 0, 40));
            var info = Parts.Make("Info", null, typeof(Text)).AddComponent<ShowInfo>();
            info._MNM = monster;
            info._enemy = monster.GetComponent<Enemy>();
            info._player = player;
            info._infoText = info.GetComponent<Text>();
            var probe = Parts.Make("Probe", null).AddComponent<test>();
            probe.cameraForRay = player.cameraForRay;
            PlayerScenes.Box("Cube", new Vector3(0, 1.8f, 2));
        });
        // The monster starts 40 units away. After one second the info text has four lines: the
        // second reports a distance starting with 16, and the third reports movement mode 1.
        Load("level2");
        Engine.Seconds(1);
        var lines = GameObject.Find("Info").GetComponent<Text>().text.Split('\n');
        Assert.Equal(4, lines.Length);
        Assert.StartsWith("Дистация до игрока: 16", lines[1]);
        Assert.Equal("Режим движдения: 1", lines[2]);
        // The probe logs its fixed text with the cube placed ahead of the player's ray camera.
        Assert.Contains("asfasfasfasfasf", Engine.Log);
    }

    [Fact]
    public void TheCubesCornerGroupsGetEvenlySpacedHues()
    {
        Scene(() => Parts.Make("Hue", null).AddComponent<HueCube>());
        var cube = Object.FindObjectOfType<pb_Object>();
        // The cube has eight shared-index groups, one per corner. Every vertex in a group carries
        // that group's colour.
        Assert.Equal(8, cube.sharedIndices.Length);
        var hues = cube.sharedIndices.Select(g => cube.colors[g.array[0]]).ToArray();
        Assert.All(cube.sharedIndices, g => Assert.All(g.array, i => Assert.Equal(cube.colors[g.array[0]], cube.colors[i])));
        // The eight hues are spaced 45 degrees apart. Group 1 at 45 degrees gives (1, 0.75, 0),
        // group 2 at 90 gives (0.5, 1, 0), and group 7 at 315 gives (1, 0, 0.75).
        Assert.Equal(new Color(1, 0, 0), hues[0]);
        Assert.Equal(new Color(1, 0.75f, 0), hues[1]);
        Assert.Equal(new Color(0.5f, 1, 0), hues[2]);
        Assert.Equal(new Color(1, 0, 0.75f), hues[7]);
    }

    [Fact]
    public void TheFaceNearestTheMoverTurnsBlueAndTheLastOneWhiteAgain()
    {
        var mover = Scene(() =>
        {
            Parts.Make("Camera", null, typeof(Camera)).tag = "MainCamera";
            return Parts.Make("Mover", null).AddComponent<HighlightNearestFace>();
        });
        var plane = Object.FindObjectOfType<pb_Object>();
        // The mover's plane has 676 faces, a 26 by 26 grid, and the camera is moved to (25, 40, 0)
        // above it.
        Assert.Equal(676, plane.faces.Length);
        Assert.Equal(new Vector3(25, 40, 0), Camera.main.transform.position);
        // Exactly one face is blue at a time. The face is read by the colour of its first distinct
        // vertex.
        pb_Face Blue() => plane.faces.Single(f => plane.colors[f.distinctIndices[0]] == Color.blue);
        var first = Blue();
        var local = plane.transform.InverseTransformPoint(mover.transform.position);
        // The centre is the average of the face's four distinct vertices. It lies within one unit
        // of the mover in x and z, in the plane's local space.
        var centre = first.distinctIndices.Aggregate(Vector3.zero, (s, i) => s + plane.vertices[i]) / 4;
        Assert.True(Mathf.Abs(centre.x - local.x) <= 1 && Mathf.Abs(centre.z - local.z) <= 1);
        // After 20 s the mover has reached a different face. The old face is white again.
        Engine.Seconds(20);
        Assert.NotSame(first, Blue());
        Assert.Equal(Color.white, plane.colors[first.distinctIndices[0]]);
    }

    [Fact]
    public void ShowCurrentResolutionLogsWidthAndHeight()
    {
        // At a 1024 by 576 screen, the call writes exactly one line in this colour-tagged format.
        new ScreenResolution().ShowCurrentResolution();
        Assert.Equal("<color=green>[SETTINGS]</color> (Build only) Display resolution: 1024x576", Engine.Log.Single());
    }
}
