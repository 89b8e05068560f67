// The tests' level scenes: the plainest objects that carry a level's pause and defeat menus, the
// intro cutscene script or the subtitles script, with the loading screen and an event system.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class LevelScenes
{
    static Transform Canvas()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        MenuScenes.BuildLoadScreen();
        return Parts.Make("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
    }

    /// <summary>A level with a pause menu (its options screen inside) and a defeat menu, inactive.</summary>
    public static void Pause()
    {
        var canvas = Canvas();
        foreach (var name in new[] { "PauseMenu", "DefeatMenu" })
        {
            var menu = Parts.Make(name, canvas, typeof(RectTransform), typeof(AudioSource)).AddComponent<PauseMenu>();
            Parts.Fill(menu, menu.transform);
            menu.Btn_Continue.GetComponent<Button>().onClick.AddListener(menu.Continue);
            menu.Btn_Restart.GetComponent<Button>().onClick.AddListener(menu.Restart);
            menu.Btn_Exit.GetComponent<Button>().onClick.AddListener(menu.Exit);
            MenuScenes.BuildSettings(menu.OptionsGO.transform);
            menu.defeat = name == "DefeatMenu";
            menu.gameObject.SetActive(!menu.defeat);
        }
        Parts.Make("Music", null, typeof(AudioSource));
    }

    /// <summary>An intro cutscene: the animation, the skip hint (its first child) and the save icon.</summary>
    public static void Intro()
    {
        var canvas = Canvas();
        new GameObject("Stats").AddComponent<SteamStatsAndAchievements>();
        var intro = Parts.Fill(new GameObject("Intro").AddComponent<IntroLevelMainSctipt>(), canvas);
        intro.anim.AddComponent<Animator>().StateLengths[""] = 30;
        intro.canvasSkip.AddComponent<Animator>();
        Parts.Make("Hint", intro.canvasSkip.transform).SetActive(false);
        intro.saveImage.AddComponent<Animator>().StateLengths["Save"] = 2;
        intro.saveImage.SetActive(false);
    }

    /// <summary>The subtitles: every line a Text with a voice source, under two voiced parents.</summary>
    public static void Subtitles()
    {
        var english = new GameObject("English").AddComponent<English>();
        foreach (var field in typeof(English).GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(english, new AudioClip(field.Name));
            if (field.FieldType != typeof(Text)) continue;
            var speaker = Parts.Make("Speaker", null, typeof(AudioSource));
            var line = Parts.Make(field.Name, Parts.Make("Panel", speaker.transform, typeof(AudioSource)).transform, typeof(Text), typeof(AudioSource));
            line.GetComponent<Text>().text = "русский " + field.Name;
            field.SetValue(english, line.GetComponent<Text>());
        }
    }
}
