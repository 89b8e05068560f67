// The tests' player rig and the things it uses: the Player script on a first-person controller,
// its camera with the flashlight and the radio in hand, a prompt canvas; doors, keypads and
// light switches built as boxes in front of it.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static class PlayerScenes
{
    public static GameObject Box(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
    {
        var box = Parts.Make(name, parent, typeof(BoxCollider));
        box.transform.position = position;
        box.tag = tag;
        return box;
    }

    static Animator Idle(GameObject g)
    {
        var animator = g.AddComponent<Animator>();
        animator.Play("Idie");
        animator.NextStates["Start"] = "Idie";
        return animator;
    }

    /// <summary>The player at the origin looking along +z, the flashlight in hand and the radio put away.</summary>
    public static Player Player()
    {
        var body = Parts.Make("Player", null, typeof(CharacterController), typeof(FirstPersonController));
        body.tag = "Player";
        var view = Parts.Make("Camera", body.transform, typeof(Camera));
        view.tag = "MainCamera";
        view.transform.localPosition = new Vector3(0, 0.8f, 0);
        var hands = Parts.Make("Hands", view.transform);

        var flashlight = Parts.Make("Flashlight", hands.transform, typeof(AudioSource)).AddComponent<Flashlight>();
        flashlight._animManager = Idle(flashlight.gameObject);
        flashlight.actLight = Parts.Make("Light", flashlight.transform).AddComponent<Light>();
        flashlight.actLight.type = LightType.Spot;
        flashlight.actLight.spotAngle = 50;
        flashlight.actLight.enabled = false;
        flashlight.onCamera = view.GetComponent<Camera>();
        flashlight.handCamera = Parts.Make("HandCamera", view.transform, typeof(Camera)).GetComponent<Camera>();

        var radio = Parts.Make("Radio", hands.transform).AddComponent<Radio>();
        Idle(radio.gameObject);
        radio.ButtonToGlow = Parts.Make("Button", radio.transform, typeof(Renderer));
        radio.noise = Parts.Make("Noise", radio.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        var tower = Parts.Make("Tower", null);
        tower.transform.position = new Vector3(0, 0, 100);
        var record = Parts.Make("Record", null, typeof(AudioSource));
        Idle(record);
        Parts.Make("Disc", record.transform);
        record.GetComponent<AudioSource>().clip = new AudioClip("song", 60);
        var sphere = Parts.Make("RecordSphere", null);
        sphere.transform.position = new Vector3(0, 0, 30);
        sphere.transform.localScale = new Vector3(10, 10, 10);
        radio.radiostation = new[] { Parts.Make("Station", null, typeof(AudioSource)).GetComponent<AudioSource>(),
            Parts.Make("Signal", null, typeof(AudioSource)).GetComponent<AudioSource>(), record.GetComponent<AudioSource>() };
        radio.radiostationfrequency = new[] { 4f, 12f, 17f };
        radio.objects = new GameObject[] { null, tower, sphere };
        radio.gameObject.SetActive(false);

        var player = body.AddComponent<Player>();
        player.flashlight = flashlight.gameObject;
        player.radio = radio.gameObject;
        player.cameraForRay = view;
        player.canvas = Parts.Make("PromptCanvas", null, typeof(RectTransform), typeof(Canvas));
        player.playerText = Parts.Make("Prompt", player.canvas.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        player.canvas.SetActive(false);
        player.ObjectToChackSpeed = body;
        return player;
    }

    /// <summary>A door leaf hinged on a frame: the leaf carries the sounds, its first child the closing one, the frame the locked one.</summary>
    public static DoorScript Door(Vector3 position)
    {
        var frame = Parts.Make("DoorFrame", null, typeof(AudioSource));
        frame.transform.position = position;
        var leaf = Parts.Make("Door", frame.transform, typeof(AudioSource));
        Parts.Make("CloseSound", leaf.transform, typeof(AudioSource));
        Box("DoorPanel", position, leaf.transform, "Door").transform.localScale = new Vector3(1, 2, 0.1f);
        return leaf.AddComponent<DoorScript>();
    }

    /// <summary>A wall keypad: keys 0 to 9 as its children, with the door it unlocks.</summary>
    public static KeypadScript Keypad(Vector3 position, Player player, DoorScript door, int code)
    {
        var pad = Box("Keypad", position);
        for (int i = 0; i <= 9; i++)
            Parts.Make("Key" + i, pad.transform, typeof(Renderer));
        var keypad = pad.AddComponent<KeypadScript>();
        keypad.enabled = false;
        keypad.player = player.gameObject;
        player.gameObject.AddComponent<Animator>();
        keypad.doorScriptOpen = door;
        keypad.code = code;
        keypad.selColor = Color.red;
        keypad.cameraKeypad = Parts.Make("KeypadView", pad.transform).transform;
        keypad.cameraKeypad.position = position - new Vector3(0, 0, 0.5f);
        Parts.Fill(keypad, pad.transform);
        return keypad;
    }

    /// <summary>A light switch tagged Switch, with a lamp (its light's parent) carrying a renderer.</summary>
    public static TriggerLight Switch(Vector3 position)
    {
        var lever = Box("Switch", position, null, "Switch").AddComponent<TriggerLight>();
        var lamp = Parts.Make("Lamp", null, typeof(Renderer));
        lamp.GetComponent<Renderer>().material.mainTexture = new Texture2D { name = "metal" };
        lever.pointLights = new[] { Parts.Make("Point light", lamp.transform).AddComponent<Light>() };
        lever.pointTargets = new System.Collections.Generic.List<Transform> { lamp.transform };
        return lever;
    }
}
