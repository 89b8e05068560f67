// The host's scenes for the menu flow: the first-start language screen and "Menu", each built as
// the plainest objects that carry the real scripts and the fields they read, and the story scenes
// the menu loads, left empty.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MenuScenes
{
    public const string LanguageScreen = "Language";
    public static readonly string[] StoryScenes = { "level0", "level1", "level0_2", "level2part1", "level2" };

    public static void Register()
    {
        Engine.RegisterScene(LanguageScreen, BuildLanguageScreen);
        Engine.RegisterScene("Menu", BuildMenu);
        // Each story scene gets a builder that does nothing, so loading one creates no objects
        // from this class.
        foreach (var scene in StoryScenes) Engine.RegisterScene(scene, () => { });
    }

    /// <summary>
    /// Builds a UI object whose components begin with RectTransform and then follow the given
    /// types. For example, Ui("Canvas", null, typeof(Canvas)) gets RectTransform then Canvas. A
    /// null parent leaves it at the root. Unlike Parts.Make, its local position and rotation are
    /// not reset.
    /// </summary>
    static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name, components.Length == 0 ? new[] { typeof(RectTransform) } : Prepend(components));
        g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Copies the types into an array one longer, with RectTransform first: [Image, Button] becomes
    /// [RectTransform, Image, Button].
    /// </summary>
    static Type[] Prepend(Type[] components)
    {
        var all = new Type[components.Length + 1];
        all[0] = typeof(RectTransform);
        components.CopyTo(all, 1);
        return all;
    }

    static Text Label(string name, string text, Transform parent)
    {
        var label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The button object carries Image and Button, and its caption is a child named "Text". Later
    /// lookups with GetComponentInChildren&lt;Text&gt; find that caption. The lambda is needed
    /// because onClick.AddListener takes a UnityAction, which a System.Action cannot be converted
    /// to.
    /// </summary>
    static Button MakeButton(string name, string label, Transform parent, Action onClick)
    {
        var button = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        Label("Text", label, button.transform);
        button.onClick.AddListener(() => onClick());
        return button;
    }

    public static void BuildLoadScreen()
    {
        // Both BuildLanguageScreen and BuildMenu call this, so each of those scenes builds its own
        // root LoadScreen object. Picture makes one Image child under it.
        var screen = Ui("LoadScreen", null, typeof(Canvas)).AddComponent<LoadScreen>();
        Image Picture(string name) => Ui(name, screen.transform, typeof(Image)).GetComponent<Image>();
        screen.BlackImage = Picture("Black");
        screen.FonImage = Picture("Fon");
        screen.CharImage = Picture("Char");
        screen.Logo = Picture("Logo");
        screen.LoadingBorder = Picture("LoadingBorder");
        ((RectTransform)screen.LoadingBorder.transform).offsetMax = new Vector2(600, 20);
        screen.LoadingLine = Picture("LoadingLine");
        ((RectTransform)screen.LoadingLine.transform).pivot = new Vector2(0, 0.5f);
        ((RectTransform)screen.LoadingLine.transform).offsetMax = new Vector2(0, 20);
        screen.Krug = Picture("Krug");
        // Of all the pictures, only Krug gets an Animator.
        screen.Krug.gameObject.AddComponent<Animator>();
        // Art makes a bare named Sprite. Five image-and-character pairs fill the New… fields.
        Sprite Art(string name) => new Sprite { name = name };
        screen.NewImageTiman = Art("ImageTiman"); screen.NewCharTiman = Art("CharTiman");
        screen.NewImagePoh = Art("ImagePoh"); screen.NewCharPoh = Art("CharPoh");
        screen.NewImageKarina = Art("ImageKarina"); screen.NewCharKarina = Art("CharKarina");
        screen.NewImageAnton = Art("ImageAnton"); screen.NewCharAnton = Art("CharAnton");
        screen.NewImageChurki = Art("ImageChurki"); screen.NewCharChurki = Art("CharChurki");
        // The audio sits on its own "LoadingMusic" child under the screen, not on the screen
        // object.
        screen.LoadingAudio = new GameObject("LoadingMusic").AddComponent<AudioSource>();
        screen.LoadingAudio.transform.parent = screen.transform;
    }

    public static void BuildLanguageScreen()
    {
        // Each screen makes its own EventSystem, because Unity UI needs one in the scene to route
        // pointer input to buttons.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var canvas = Ui("Canvas", null, typeof(Canvas)).transform;
        // The AudioSource is passed as a constructor type, so it exists before SelectLang is
        // added.
        var select = new GameObject("SelectLang", typeof(AudioSource)).AddComponent<SelectLang>();
        select.SelectLangOn = true;
        select.HoverAudio = new AudioClip("Hover");
        select.ClickAudio = new AudioClip("Click");
        // The buttons call SelectLang's English and Russian methods. Only their GameObjects are
        // stored in the fields.
        select.EnglishBtn = MakeButton("English", "English", canvas, select.English).gameObject;
        select.RussianBtn = MakeButton("Russian", "Русский", canvas, select.Russian).gameObject;
        select.EnglishAttention = Label("EnglishAttention", "Headphones are recommended", canvas).gameObject;
        select.RussianAttention = Label("RussianAttention", "Рекомендуется играть в наушниках", canvas).gameObject;
        BuildLoadScreen();
    }

    /// <summary>The options screen: bl_AllOptions and EnglishOptions on one object, three tabs.</summary>
    public static bl_AllOptions BuildSettings(Transform parent)
    {
        var settings = Parts.Make("Settings", parent, typeof(RectTransform));
        var all = settings.AddComponent<bl_AllOptions>();
        all.ApplyOnStart = true;
        // Fill gives every empty public or [SerializeField] field of bl_AllOptions a fresh object
        // under Settings, as long as its type is one Fill handles. The field named PlayerWitFPC is
        // the one exception and stays empty.
        Parts.Fill(all, settings.transform, "PlayerWitFPC");
        var labels = settings.AddComponent<EnglishOptions>();
        // OptionText2 is set before Fill, and Fill skips fields that already hold a live object,
        // so the Apply button's own caption is kept. Clicking Apply calls SaveOptions.
        labels.OptionText2 = MakeButton("Apply", "Применить", settings.transform, all.SaveOptions).GetComponentInChildren<Text>();
        Parts.Fill(labels, settings.transform);
        var panels = new[] { "Graphics", "Audio", "Controls" };
        var tabs = new Button[panels.Length];
        for (int i = 0; i < panels.Length; i++)
        {
            // id copies i so each lambda keeps its own index. The loop variable is shared across
            // iterations, so capturing i directly would make every tab call ChangeWindow(3).
            int id = i;
            tabs[i] = MakeButton(panels[i] + "Tab", panels[i], settings.transform, () => all.ChangeWindow(id));
        }
        // Panels and PanelButtons are arrays, and Fill never sets array fields, so they are
        // assigned by reflection here. Set also reaches private fields. Panel and tab line up by
        // index: GraphicsTab calls ChangeWindow(0), which matches the Graphics panel.
        Parts.Set(all, "Panels", Array.ConvertAll(panels, p => Parts.Make(p, settings.transform, typeof(RectTransform))));
        Parts.Set(all, "PanelButtons", tabs);
        return all;
    }

    public static void BuildMenu()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var canvas = Ui("Canvas", null, typeof(Canvas)).transform;
        var menu = new GameObject("MainMenu", typeof(AudioSource)).AddComponent<MainMenu>();
        menu.HoverAudio = new AudioClip("Hover");
        menu.ClickAudio = new AudioClip("Click");
        // MenuButtons is a container with only a RectTransform. The four main buttons are its
        // children.
        menu.MenuButtons = Ui("MenuButtons", canvas);
        var buttons = menu.MenuButtons.transform;
        menu.Btn_Continue = MakeButton("Continue", "Продолжить", buttons, menu.Continue);
        menu.Btn_NewGame = MakeButton("NewGame", "Новая игра", buttons, menu.NewGame);
        menu.Btn_Options = MakeButton("Options", "Настройки", buttons, menu.Options);
        menu.Btn_Exit = MakeButton("Exit", "Выход", buttons, menu.Exit);
        // The VR canvas starts disabled. Program's Show skips any button whose parent Canvas is
        // disabled, so these buttons are not listed until it is enabled.
        var vrCanvas = Ui("VRCanvas", null, typeof(Canvas));
        vrCanvas.GetComponent<Canvas>().enabled = false;
        var vrButtons = Ui("VRMenuButtons", vrCanvas.transform).transform;
        // The VR buttons call the same MainMenu methods as the flat ones. There is no VR Options
        // button.
        menu.Btn_Continue2 = MakeButton("Continue2", "Продолжить", vrButtons, menu.Continue);
        menu.Btn_NewGame2 = MakeButton("NewGame2", "Новая игра", vrButtons, menu.NewGame);
        menu.Btn_Exit2 = MakeButton("Exit2", "Выход", vrButtons, menu.Exit);
        menu.VRText = Label("VRText", "", canvas);
        menu.VRText2 = Label("VRText2", "", canvas);
        // The language buttons are stored in no field. They can be reached only by name, for
        // example by clicking "LanguageEnglish" from Program's command line.
        MakeButton("LanguageEnglish", "English", canvas, menu.English);
        MakeButton("LanguageRussian", "Русский", canvas, menu.Russian);
        menu.Logo_ru = Ui("Logo_ru", canvas, typeof(Image)).GetComponent<Image>();
        menu.Logo_en = Ui("Logo_en", canvas, typeof(Image)).GetComponent<Image>();

        menu.OptionsGO = Ui("OptionsPanel", canvas);
        var options = menu.OptionsGO.transform;
        var optionsTitle = Label("OptionsTitle", "Настройки", options);
        var subtitles = Label("Subtitles", "субтитры", options);
        var volume = Label("SoundVolume", "Громкость", options);
        // The OK button calls the same Options method as the Options button.
        menu.Btn_Option = MakeButton("Back", "OK", options, menu.Options);
        BuildSettings(options);

        // GetComponentInChildren with true also finds captions on inactive objects. English gets
        // the four main buttons' captions as text1 to text4 and the three options labels as text5
        // to text7.
        var english = new GameObject("English").AddComponent<English>();
        english.text1 = menu.Btn_Continue.GetComponentInChildren<Text>(true);
        english.text2 = menu.Btn_NewGame.GetComponentInChildren<Text>(true);
        english.text3 = menu.Btn_Options.GetComponentInChildren<Text>(true);
        english.text4 = menu.Btn_Exit.GetComponentInChildren<Text>(true);
        english.text5 = optionsTitle;
        english.text6 = subtitles;
        english.text7 = volume;
        BuildLoadScreen();
    }
}
