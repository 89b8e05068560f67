// First-start language choice, main menu, loading screen, on the host's scenes.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from a reset engine with an empty preferences file, so "english" is unset.
/// GetInt with a default of -1 therefore tells a key that was never written from a stored 0.
/// </summary>
public class LanguageChoiceTests : EngineTest
{
    [Fact]
    public void EnglishIsStoredAndTheMenuLoadsFifteenSecondsLater()
    {
        Load(MenuScenes.LanguageScreen);
        Click("English");
        // English is stored as 1. The -1 default makes this fail if the click wrote nothing.
        Assert.Equal(1, PlayerPrefs.GetInt("english", -1));
        Assert.True(GameObject.Find("EnglishAttention").activeSelf);
        // GameObject.Find returns null for inactive or destroyed objects. So after the choice, the
        // other notice and both language buttons are no longer reachable.
        Assert.Null(GameObject.Find("RussianAttention"));
        Assert.Null(GameObject.Find("English"));
        Assert.Null(GameObject.Find("Russian"));

        // The wait is checked on both sides of fifteen seconds. At 14.9 s the loading screen is
        // still hidden, and at 15.1 s it is shown. Menu then has three more seconds of game time
        // to become active.
        Engine.Seconds(14.9f);
        Assert.False(LoadScreen.Instance.isShowScreen);
        Engine.Seconds(0.2f);
        Assert.True(LoadScreen.Instance.isShowScreen);
        RunUntilScene("Menu", 3);
    }

    [Fact]
    public void RussianStoresZeroAndShowsItsNotice()
    {
        Load(MenuScenes.LanguageScreen);
        Click("Russian");
        Assert.Equal(0, PlayerPrefs.GetInt("english", -1));
        Assert.NotNull(GameObject.Find("RussianAttention"));
        Assert.Null(GameObject.Find("EnglishAttention"));
    }

    [Fact]
    public void WithoutTheChoiceStartGoesStraightToTheWait()
    {
        // The builder turns SelectLangOn off before Load runs the first frames, so the script sees
        // the flag already off when it starts.
        Engine.RegisterScene("NoChoice", () =>
        {
            MenuScenes.BuildLanguageScreen();
            Object.FindObjectOfType<SelectLang>().SelectLangOn = false;
        });
        Load("NoChoice");
        Assert.Null(GameObject.Find("English"));
        // With the choice switched off, no button is needed: the delayed InvokeLoading is queued
        // at once and no language key is written.
        Assert.True(SelectLang.Instance.IsInvoking("InvokeLoading"));
        Assert.False(PlayerPrefs.HasKey("english"));
        // Seventeen seconds covers the fifteen-second wait plus the loading.
        RunUntilScene("Menu", 17);
    }

    [Fact]
    public void InvokeLoadingCancelsTheWaitAndLoadsAtOnce()
    {
        Load(MenuScenes.LanguageScreen);
        Click("English");
        // InvokeLoading is called by hand while its delayed call is still pending. The test
        // expects the pending call to be dropped, the script to be disabled and the loading screen
        // to show at once, so Menu arrives within two seconds instead of fifteen.
        SelectLang.Instance.InvokeLoading();
        Assert.False(SelectLang.Instance.IsInvoking("InvokeLoading"));
        Assert.False(SelectLang.Instance.enabled);
        Assert.True(LoadScreen.Instance.isShowScreen);
        RunUntilScene("Menu", 2);
    }
}

public class MainMenuTests : EngineTest
{
    /// <summary>
    /// Menu is read through Instance on each use, so it refers to the menu of the scene the current
    /// test loaded.
    /// </summary>
    static MainMenu Menu => MainMenu.Instance;

    [Fact]
    public void ContinueLoadsTheSavedLevel()
    {
        // The progress must be stored before Load so the menu reads it when it starts, and that
        // makes Continue interactable.
        PlayerPrefs.SetInt("NoiseMain", 5);
        Load("Menu");
        Assert.True(Menu.Btn_Continue.interactable);
        Click("Continue");
        // The buttons and the cursor are hidden before the scene changes, and progress 5 leads to
        // level2part1.
        Assert.False(Menu.MenuButtons.activeSelf);
        Assert.False(Cursor.visible);
        RunUntilScene("level2part1", 3);
    }

    /// <summary>
    /// Several progress values share a scene: 1 and 3 both give level1, and 5 and 6 both give
    /// level2part1. Continue is called directly, so the button's interactable state plays no part
    /// here.
    /// </summary>
    [Theory]
    [InlineData(0, "level0")]
    [InlineData(1, "level1")]
    [InlineData(3, "level1")]
    [InlineData(4, "level0_2")]
    [InlineData(5, "level2part1")]
    [InlineData(6, "level2part1")]
    [InlineData(7, "level2")]
    public void ContinueMapsProgressToItsScene(int progress, string scene)
    {
        PlayerPrefs.SetInt("NoiseMain", progress);
        Load("Menu");
        Menu.Continue();
        RunUntilScene(scene, 3);
    }

    [Fact]
    public void ContinueIsNotInteractableWithoutProgress()
    {
        // With no stored progress, Continue is not interactable. Clicking it leaves the menu
        // buttons shown, so no loading began.
        Load("Menu");
        Assert.False(Menu.Btn_Continue.interactable);
        Click("Continue");
        Assert.True(Menu.MenuButtons.activeSelf);
    }

    [Fact]
    public void NewGameZeroesTheProgressKeysAndLoadsLevel0()
    {
        // Each key is seeded with 3, so reading 0 afterwards proves New Game wrote it. The -1
        // default would show a missing key.
        foreach (var key in new[] { "NoiseMain", "Future", "CodeDoor1", "CodeDoor2", "Telephone", "KeysForTelephone", "Zapis" })
            PlayerPrefs.SetInt(key, 3);
        Load("Menu");
        Click("NewGame");
        Assert.All(new[] { "NoiseMain", "Future", "CodeDoor1", "CodeDoor2", "Telephone", "KeysForTelephone", "Zapis" },
            key => Assert.Equal(0, PlayerPrefs.GetInt(key, -1)));
        Assert.False(Menu.enabled);
        RunUntilScene("level0", 3);
    }

    [Fact]
    public void OptionsSwapsButtonsAndPanelAndSelectsAButton()
    {
        Load("Menu");
        Assert.False(Menu.OptionsGO.activeSelf);
        // Opening the options hides the buttons and selects Btn_Option. Back reverses this and
        // selects Btn_NewGame, so a gamepad user keeps a focused button.
        Click("Options");
        Assert.True(Menu.OptionsGO.activeSelf);
        Assert.False(Menu.MenuButtons.activeSelf);
        Assert.Same(Menu.Btn_Option.gameObject, EventSystem.current.currentSelectedGameObject);
        Click("Back");
        Assert.False(Menu.OptionsGO.activeSelf);
        Assert.True(Menu.MenuButtons.activeSelf);
        Assert.Same(Menu.Btn_NewGame.gameObject, EventSystem.current.currentSelectedGameObject);
    }

    [Fact]
    public void LanguageButtonsRelabelTheMenu()
    {
        // The test starts in English, switches to Russian (stored as 0) and back. Each switch
        // relabels the buttons, and the English switch also restores the VR hint.
        PlayerPrefs.SetInt("english", 1);
        Load("Menu");
        string Label(Button b) => b.GetComponentInChildren<Text>().text;
        Assert.Equal("New Game", Label(Menu.Btn_NewGame));
        Click("LanguageRussian");
        Assert.Equal(0, PlayerPrefs.GetInt("english", -1));
        Assert.Equal("Новая игра", Label(Menu.Btn_NewGame));
        Assert.Equal("Выход", Label(Menu.Btn_Exit2));
        Click("LanguageEnglish");
        Assert.Equal("Continue", Label(Menu.Btn_Continue));
        Assert.StartsWith("Press V button", Menu.VRText.text);
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        Load("Menu");
        // Exit marks the engine as quit and writes "Exit" to the log.
        Click("Exit");
        Assert.True(Engine.HasQuit);
        Assert.Contains("Exit", Engine.Log);
    }

    [Fact]
    public void ContinueSoundsPlayOnlyWhileItIsInteractable()
    {
        // With no progress, Continue starts non-interactable, so its interactable hooks play
        // nothing. The plain hover hook plays HoverAudio either way. lastOneShot keeps the last
        // clip passed to PlayOneShot.
        Load("Menu");
        var source = Menu.GetComponent<AudioSource>();
        Menu.OnPointerInteractableEnter();
        Menu.OnPointerInteractableDown();
        Assert.Null(source.lastOneShot);
        Menu.OnPointerEnter();
        Assert.Same(Menu.HoverAudio, source.lastOneShot);
        // Once Continue is interactable, the same press hook plays ClickAudio.
        Menu.Btn_Continue.interactable = true;
        Menu.OnPointerInteractableDown();
        Assert.Same(Menu.ClickAudio, source.lastOneShot);
    }

    [Fact]
    public void ShiftWithAFunctionKeyWritesThatProgress()
    {
        Load("Menu");
        // Keys stay held across frames until released. F7 alone writes nothing. Adding LeftShift
        // writes 7 on the next frame. Swapping F7 for F10 while Shift is still held writes 10, so
        // the value follows the function key's number.
        Engine.Press(KeyCode.F7);
        Engine.Frame();
        Assert.False(PlayerPrefs.HasKey("NoiseMain"));
        Engine.Press(KeyCode.LeftShift);
        Engine.Frame();
        Assert.Equal(7, PlayerPrefs.GetInt("NoiseMain"));
        Engine.Release(KeyCode.F7);
        Engine.Press(KeyCode.F10);
        Engine.Frame();
        Assert.Equal(10, PlayerPrefs.GetInt("NoiseMain"));
    }

    [Fact]
    public void AGamepadAxisReselectsAButtonWhenNoneIsSelected()
    {
        Load("Menu");
        // One more frame after Load confirms that nothing is selected yet. Pushing "Gamepad Y" to
        // -1 then selects Btn_NewGame2.
        Engine.Frame();
        Assert.Null(EventSystem.current.currentSelectedGameObject);
        Engine.SetAxis("Gamepad Y", -1);
        Engine.Frame();
        Assert.Same(Menu.Btn_NewGame2.gameObject, EventSystem.current.currentSelectedGameObject);

        Click("Options");
        // The axis is still -1 because it was never reset. With the options panel open, clearing
        // the selection brings back Btn_Option rather than a main-menu button.
        EventSystem.current.SetSelectedGameObject(null);
        Engine.Frame();
        Assert.Same(Menu.Btn_Option.gameObject, EventSystem.current.currentSelectedGameObject);
    }
}

public class LoadingScreenTests : EngineTest
{
    /// <summary>
    /// The bar's width is compared with fractions of the border's width, so the check does not
    /// depend on the border's size.
    /// </summary>
    static RectTransform Bar => (RectTransform)LoadScreen.Instance.LoadingLine.transform;
    static float Border => ((RectTransform)LoadScreen.Instance.LoadingBorder.transform).rect.width;

    [Fact]
    public void FakeLoadingShowsTheOverlayFillsTheBarAndLoadsTheScene()
    {
        Load("Menu");
        var screen = LoadScreen.Instance;
        // FakeLoading shows the overlay, mutes the listener while the loading audio plays past the
        // mute through ignoreListenerVolume, and picks one of the five background and character
        // pairs.
        screen.FakeLoading("level1");
        Assert.True(screen.BlackImage.enabled && screen.FonImage.enabled && screen.CharImage.enabled && screen.Logo.enabled);
        Assert.True(screen.Krug.GetComponent<Animator>().enabled);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(screen.LoadingAudio.isPlaying && screen.LoadingAudio.ignoreListenerVolume);
        var pairs = new[] { (screen.NewImageTiman, screen.NewCharTiman), (screen.NewImagePoh, screen.NewCharPoh),
            (screen.NewImageKarina, screen.NewCharKarina), (screen.NewImageAnton, screen.NewCharAnton), (screen.NewImageChurki, screen.NewCharChurki) };
        Assert.Contains((screen.FonImage.sprite, screen.CharImage.sprite), pairs);

        // At 0.7 s the bar is 5 % of the border, and at 1.3 s it is 10 % while Menu is still
        // active. The last argument of Assert.Equal is the decimal precision. Level1 must then be
        // active within another 0.3 s.
        Engine.Seconds(0.7f);
        Assert.Equal(Border * 0.05f, Bar.rect.width, 3);
        Engine.Seconds(0.6f);
        Assert.Equal(Border * 0.10f, Bar.rect.width, 3);
        Assert.Equal("Menu", Engine.ActiveScene);
        RunUntilScene("level1", 0.3f);
    }

    [Fact]
    public void TheBarHoldsAt95WhenTheSceneCannotLoad()
    {
        Load("Menu");
        // "Timan" is not a registered scene, yet the name still picks the Timan sprite pair. After
        // twelve seconds the engine has logged the load error, PercentIncrease is no longer
        // invoked, the bar holds at 95 % and Menu stays active.
        LoadScreen.Instance.FakeLoading("Timan");
        Assert.Equal("ImageTiman", LoadScreen.Instance.FonImage.sprite.name);
        Assert.Equal("CharTiman", LoadScreen.Instance.CharImage.sprite.name);
        Engine.Seconds(12);
        Assert.Contains(Engine.Log, line => line.StartsWith("Error: Scene 'Timan' couldn't be loaded"));
        Assert.False(LoadScreen.Instance.IsInvoking("PercentIncrease"));
        Assert.Equal(Border * 0.95f, Bar.rect.width, 3);
        Assert.Equal("Menu", Engine.ActiveScene);
    }

    [Fact]
    public void ASecondCallWhileShownIsIgnored()
    {
        Load("Menu");
        LoadScreen.Instance.FakeLoading("level2");
        Engine.Seconds(0.5f);
        // A second call while the screen is shown changes nothing, so level2 loads, not level0.
        LoadScreen.Instance.FakeLoading("level0");
        RunUntilScene("level2", 2);
    }

    [Fact]
    public void AnUnknownNameKeepsTheSprites()
    {
        Load("Menu");
        var screen = LoadScreen.Instance;
        // The sprite is set beforehand. A name that matches no character leaves it untouched.
        screen.FonImage.sprite = screen.NewImagePoh;
        screen.FakeLoading("Elsewhere");
        Assert.Same(screen.NewImagePoh, screen.FonImage.sprite);
    }
}
