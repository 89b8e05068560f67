// The start: registers the menu flow's scenes, loads the first-start language screen, runs the
// frame loop and clicks in turn the buttons named on the command line (for example
// `English NewGame`), letting each screen's load finish between clicks. `Shift+F1` to `Shift+F10`
// hold those keys for a frame. It prints each scene that becomes active and the buttons it shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static string shown = "";

    static int Main(string[] args)
    {
        MenuScenes.Register();
        Engine.LoadScene(MenuScenes.LanguageScreen);
        RunUntilSettled();
        foreach (var name in args)
        {
            if (Engine.HasQuit) break;
            if (name.StartsWith("Shift+F") && Enum.TryParse<KeyCode>(name.Substring(6), out var key))
            {
                Engine.Press(KeyCode.LeftShift); Engine.Press(key);
                Engine.Frame();
                Engine.Release(KeyCode.LeftShift); Engine.Release(key);
                Console.WriteLine($"pressed {name}");
            }
            else
            {
                var button = GameObject.Find(name)?.GetComponent<Button>();
                if (button == null) { Console.WriteLine($"no button \"{name}\" on screen"); return 1; }
                Console.WriteLine(button.interactable ? $"click {name}" : $"click {name} (not interactable)");
                Engine.Click(button);
            }
            RunUntilSettled();
        }
        Application.Quit();
        return 0;
    }

    // Runs frames while a load is under way (at most a minute of game time), printing each scene
    // that becomes active once its scripts have started.
    static void RunUntilSettled()
    {
        for (int frame = 0, quiet = 0; frame < 3000 && !Engine.HasQuit && quiet < 10; frame++)
        {
            Engine.Frame();
            quiet++;
            if (Engine.ActiveScene != shown) { shown = Engine.ActiveScene; quiet = 0; }
            else if (quiet == 2) Show();
            if (LoadScreen.Instance != null && LoadScreen.Instance.isShowScreen
                || SelectLang.Instance != null && (SelectLang.Instance.IsInvoking("InvokeLoading") || !SelectLang.Instance.enabled))
                quiet = 2;
        }
    }

    static void Show()
    {
        Console.WriteLine($"scene: {shown}");
        foreach (Button button in UnityEngine.Object.FindObjectsOfType(typeof(Button)))
            if (button.GetComponentInParent<Canvas>().enabled && button.GetComponentInChildren<Text>().text != "")
            Console.WriteLine($"  [{button.GetComponentInChildren<Text>().text}]" + (button.interactable ? "" : " (not interactable)"));
    }
}
