// Options screen, pause and defeat screen, intro cutscenes, localised subtitles.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class OptionsTests : EngineTest
{
    static bl_AllOptions Options => bl_AllOptions.Instance;
    /// <summary>
    /// Reads the text of a Text field of the options component by reflection, public or not, so
    /// labels with no public access can be checked. A misspelt name makes GetField return null, and
    /// the call then throws.
    /// </summary>
    static string Label(string field) => ((Text)typeof(bl_AllOptions).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(Options)).text;

    [Fact]
    public void SavedOptionsApplyOnStartAndApplySavesAndCloses()
    {
        // Saved choices are set before the menu loads. The checks below expect AntiAliasing index
        // 1 to give 2 samples, VSyncCount 2 to give 2, volume 0.3 to show "30%", and
        // ResolutionScreen 1 with ResolutionMode 0 to give 1280 by 720 windowed.
        PlayerPrefs.SetInt("english", 1);
        PlayerPrefs.SetInt("QualityLevel", 2);
        PlayerPrefs.SetInt("AntiAliasing", 1);
        PlayerPrefs.SetInt("VSyncCount", 2);
        PlayerPrefs.SetFloat("Volumen", 0.3f);
        PlayerPrefs.SetInt("ResolutionScreen", 1);
        PlayerPrefs.SetInt("ResolutionMode", 0);
        Load("Menu");
        Click("Options");
        // The asserts follow one more frame, so values applied during that frame count.
        Engine.Frame();
        Assert.Equal(2, QualitySettings.currentLevel);
        Assert.Equal(2, QualitySettings.antiAliasing);
        Assert.Equal(2, QualitySettings.vSyncCount);
        Assert.Equal(0.3f, AudioListener.volume, 4);
        Assert.Equal("30%", Label("VolumenText"));
        Assert.Equal("Simple", Options.GetComponent<EnglishOptions>().OptionText17.text);
        Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));

        // One step up from level 2 gives 3. Apply then saves 3, closes options and hands the
        // selection back to New Game.
        Options.GameQuality(true);
        Assert.Equal(3, QualitySettings.currentLevel);
        Click("Apply");
        Assert.Equal(3, PlayerPrefs.GetInt("QualityLevel"));
        Assert.False(MainMenu.Instance.OptionsGO.activeSelf);
        Assert.True(MainMenu.Instance.MenuButtons.activeSelf);
        Assert.Same(MainMenu.Instance.Btn_NewGame.gameObject, EventSystem.current.currentSelectedGameObject);
    }

    /// <summary>
    /// Each setting starts at an end of its range, so one press past that end shows the wrap.
    /// </summary>
    [Fact]
    public void EachArrowWrapsAroundBothWays()
    {
        PlayerPrefs.SetInt("QualityLevel", 5);
        PlayerPrefs.SetInt("AntiAliasing", 0);
        PlayerPrefs.SetInt("AnisoTropic", 0);
        PlayerPrefs.SetInt("VSyncCount", 2);
        PlayerPrefs.SetInt("TextureLimit", 3);
        PlayerPrefs.SetInt("BlendWeight", 0);
        Load("Menu");
        Click("Options");
        // Quality runs from 0 to 5: up from 5 wraps to 0, and down from 0 comes back to 5.
        Options.GameQuality(true);
        Assert.Equal(0, QualitySettings.currentLevel);
        Options.GameQuality(false);
        Assert.Equal(5, QualitySettings.currentLevel);
        // Down from anti-aliasing index 0 wraps to 8 samples, the last choice.
        Options.AntiAliasing(false);
        Assert.Equal(8, QualitySettings.antiAliasing);
        Options.AntiStropic(false);
        Assert.Equal(AnisotropicFiltering.ForceEnable, QualitySettings.anisotropicFiltering);
        // Up from vSync 2 wraps to 0, and up from texture limit 3 also wraps to 0.
        Options.VSyncCount(true);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Options.TextureQuality(true);
        Assert.Equal(0, QualitySettings.masterTextureLimit);
        // Three steps down from the default cascade count land on 4.
        Options.ShadowCascades(false);
        Options.ShadowCascades(false);
        Options.ShadowCascades(false);
        Assert.Equal(4, QualitySettings.shadowCascades);
        Options.blendWeights(false);
        Assert.Equal(BlendWeights.FourBones, QualitySettings.blendWeights);
        // Up shows 1024 X 576, and down from there wraps to 1920 X 1080.
        Options.Resolution(true);
        Assert.Equal("1024 X 576", Label("ResolutionText"));
        Options.Resolution(false);
        Assert.Equal("1920 X 1080", Label("ResolutionText"));
    }

    [Fact]
    public void SlidersAndTogglesApplyAndLabel()
    {
        PlayerPrefs.SetInt("english", 1);
        Load("Menu");
        Click("Options");
        // The label shows a whole two-digit number while the setting keeps the fraction: a
        // distance of 7.2 shows "07", and a volume of 0.05 shows "05%".
        Options.ShadowDistance(7.2f);
        Assert.Equal(("07", 7.2f), (Label("ShadowDistanceText"), QualitySettings.shadowDistance));
        Options.Volumen(0.05f);
        Assert.Equal(("05%", 0.05f), (Label("VolumenText"), AudioListener.volume));
        Options.MouseSens(0.3f);
        Assert.Equal("30%", Label("MouseSensText"));
        Options.FullScreenMode(true);
        Assert.Equal("OFF", Label("FullScreenOnText"));
        // ShowFPS and Subs toggle from their defaults: the counter appears, and subtitles go off
        // and are saved as disable_subtitles 1.
        Options.ShowFPS();
        Assert.True(Options.FpsCounter.activeSelf);
        Options.Subs();
        Assert.Equal(("Off", 1), (Options.subsText.text, PlayerPrefs.GetInt("disable_subtitles")));
        Options.PauseSound(true);
        Assert.True(AudioListener.pause);
        // The default of 1 proves MusicOn was written as 0 rather than simply missing.
        Assert.Equal(0, PlayerPrefs.GetInt("MusicOn", 1));
        Assert.Equal(ShadowProjection.StableFit, QualitySettings.shadowProjection);
        // Select is lazy, so the three presses happen only when ToArray runs. They run in order,
        // and each tuple records the state right after its press. Projection and saved value
        // alternate between CloseFit with 0 and StableFit with 1.
        var presses = Enumerable.Range(0, 3).Select(_ => { Options.ShadowProjectionType(true); return (QualitySettings.shadowProjection, PlayerPrefs.GetInt("ShadowProjection")); });
        Assert.Equal(new[] { (ShadowProjection.CloseFit, 0), (ShadowProjection.StableFit, 1), (ShadowProjection.CloseFit, 0) }, presses.ToArray());
    }

    [Fact]
    public void ShadowAndFpsChoicesComeBackAfterARestart()
    {
        PlayerPrefs.SetInt("english", 1);
        Load("Menu");
        Click("Options");
        Assert.False(Options.FpsCounter.activeSelf);
        Options.ShadowCascades(true);
        Options.ShadowDistance(25);
        Options.ShadowProjectionType(true);
        Options.ShowFPS();
        Click("Apply");
        // After the reset, the three shadow settings are forced away from the chosen values, so
        // the checks below pass only if the saved choices are applied again on load.
        Engine.Reset();
        (QualitySettings.shadowCascades, QualitySettings.shadowDistance, QualitySettings.shadowProjection) = (4, 40, ShadowProjection.StableFit);
        PlayerPrefs.path = PlayerPrefs.path;
        MenuScenes.Register();
        Load("Menu");
        Click("Options");
        // One step up from the default cascade count gave 0, labelled "NO CASCADES", and distance
        // 25 shows "25".
        Assert.Equal((0, 25f, ShadowProjection.CloseFit), (QualitySettings.shadowCascades, QualitySettings.shadowDistance, QualitySettings.shadowProjection));
        Assert.Equal(("NO CASCADES", "25", "CLOSEFIT", "ON"), (Label("ShadowCascadeText"), Label("ShadowDistanceText"), Label("ShadowProjectionText"), Label("ShowFPSText")));
        Assert.True(Options.FpsCounter.activeSelf);
    }

    [Fact]
    public void TabsSwitchPanels()
    {
        Load("Menu");
        Click("Options");
        Click("AudioTab");
        // GameObject.Find returns only active objects, so this shows that Audio alone is open.
        Assert.Equal(new[] { false, true, false }, new[] { "Graphics", "Audio", "Controls" }.Select(n => GameObject.Find(n) != null));
        Assert.Equal("AUDIO", Label("TitlePanelText"));
        // The current tab's button is disabled while the others stay clickable, and tab index 1 is
        // saved as StartWindow.
        Assert.False(GameObject.Find("AudioTab").GetComponent<Button>().interactable);
        Assert.True(GameObject.Find("GraphicsTab").GetComponent<Button>().interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("StartWindow"));
    }

    [Fact]
    public void LabelsFollowTheLanguageWhenItChanges()
    {
        Load("Menu");
        Click("Options");
        var labels = Options.GetComponent<EnglishOptions>();
        // With no english pref set, the labels are Russian.
        Assert.Equal("Применить", labels.OptionText2.text);
        Assert.Equal("Вкл", Options.subsText.text);
        Click("Back");
        Click("LanguageEnglish");
        Click("Options");
        Engine.Frame();
        // Once the language switches, the same component's labels change without the scene being
        // reloaded.
        Assert.Equal("Apply", labels.OptionText2.text);
        Assert.Equal("On", Options.subsText.text);
        Assert.Equal("Off", Options.VSyncNames[0]);
    }

    [Fact]
    public void ApplyClosesThePauseMenusOptions()
    {
        // LevelScenes.Pause supplies the pause menu for level1, and Cancel opens it before
        // Options.
        Engine.RegisterScene("level1", LevelScenes.Pause);
        Load("level1");
        var pause = PauseMenu.Instance;
        Tap("Cancel");
        pause.Options();
        Assert.True(pause.OptionsGO.activeSelf);
        // Apply from the pause menu closes that menu's options panel and brings back its buttons,
        // not the main menu's.
        Options.SaveOptions();
        Assert.False(pause.OptionsGO.activeSelf);
        Assert.True(pause.Btn_Continue.activeSelf && pause.Btn_Exit.activeSelf);
    }

    [Fact]
    public void QuittingSavesTheOptions()
    {
        Load("Menu");
        Click("Options");
        Options.AntiAliasing(true);
        // The default of -1 tells a missing key apart from a saved 0. Quitting must write
        // AntiAliasing, which is 0 after one step up from the default.
        Application.Quit();
        PlayerPrefs.path = PlayerPrefs.path;
        Assert.Equal(0, PlayerPrefs.GetInt("AntiAliasing", -1));
    }
}

public class PauseTests : EngineTest
{
    static PauseMenu Pause => PauseMenu.Instance;

    static void Cancel() => Tap("Cancel");

    /// <summary>
    /// Looked up afresh on each access, so it follows scene reloads.
    /// </summary>
    static AudioSource Music => GameObject.Find("Music").GetComponent<AudioSource>();

    [Fact]
    public void CancelPausesAndResumesTheGameAndItsSounds()
    {
        Engine.RegisterScene("level1", LevelScenes.Pause);
        Load("level1");
        Music.Play();
        Assert.False(Pause.Btn_Continue.activeSelf);
        // Pausing stops time, shows the buttons with Continue selected, pauses the music and shows
        // the cursor.
        Cancel();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Pause.Btn_Continue.activeSelf && Pause.Btn_Exit.activeSelf && Pause.PauseText.activeSelf);
        Assert.Same(Pause.Btn_Continue, EventSystem.current.currentSelectedGameObject);
        Assert.False(Music.isPlaying);
        Assert.True(Cursor.visible);
        // Hovering plays HoverAudio as a one-shot on the menu's own source.
        Pause.OnPointerEnter();
        Assert.Same(Pause.HoverAudio, Pause.GetComponent<AudioSource>().lastOneShot);
        // A second Cancel undoes each of these changes.
        Cancel();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Pause.Btn_Continue.activeSelf);
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void ResumeUnpausesOnlyTheSourcesItPaused()
    {
        Engine.RegisterScene("level1", LevelScenes.Pause);
        Load("level1");
        var idle = Pause.GetComponent<AudioSource>();
        // Music starts while the game is paused and still plays after resuming, while the idle
        // source, never started, stays silent.
        Cancel();
        Music.Play();
        Cancel();
        Assert.False(idle.isPlaying);
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void RestartReloadsTheSceneOnce()
    {
        Engine.RegisterScene("level1", LevelScenes.Pause);
        Load("level1");
        var first = Pause;
        Cancel();
        Click("Btn_Restart");
        // The first click disables Restart, so the second click changes nothing.
        Assert.False(first.Btn_Restart.GetComponent<Button>().interactable);
        Click("Btn_Restart");
        Engine.Frames(3);
        // Unity's overloaded == reports the destroyed old menu as null after the reload, and the
        // new menu's button is clickable again.
        Assert.True(first == null);
        Assert.True(Pause.Btn_Restart.GetComponent<Button>().interactable);
    }

    [Fact]
    public void ExitAndFreeTownResetTimeAndLoadThroughTheLoadingScreen()
    {
        Engine.RegisterScene("level1", LevelScenes.Pause);
        Load("level1");
        Cancel();
        // freeworld is not registered here, so its load fails with a logged error. Time scale must
        // already be back to 1 by then.
        Pause.FreeTown();
        Assert.Equal(1, Time.timeScale);
        Engine.Seconds(2);
        Assert.Contains(Engine.Log, l => l.StartsWith("Error: Scene 'freeworld'"));

        Load("level1");
        Cancel();
        Pause.Exit();
        Assert.Equal(1, Time.timeScale);
        // Exit goes through the loading screen and ends at Menu.
        Assert.True(LoadScreen.Instance.isShowScreen);
        RunUntilScene("Menu", 2);
    }

    [Fact]
    public void OptionsSwapsPanelAndButtons()
    {
        Engine.RegisterScene("level1", LevelScenes.Pause);
        Load("level1");
        Cancel();
        // Options works as a toggle: the first call swaps to the panel with Option selected, and
        // the second swaps back.
        Pause.Options();
        Assert.True(Pause.OptionsGO.activeSelf);
        Assert.False(Pause.Btn_Continue.activeSelf || Pause.Btn_Restart.activeSelf || Pause.PauseText.activeSelf);
        Assert.Same(Pause.Btn_Option.gameObject, EventSystem.current.currentSelectedGameObject);
        Pause.Options();
        Assert.False(Pause.OptionsGO.activeSelf);
        Assert.True(Pause.Btn_Continue.activeSelf && Pause.Btn_Restart.activeSelf);
    }

    [Theory]
    [InlineData("level1", 1, "You died")]
    [InlineData("level1", 0, "Вы погибли")]
    [InlineData("level2", 1, "You died \n 1.The creature sees badly")]
    public void DefeatIgnoresCancelAndSaysThePlayerDied(string level, int english, string title)
    {
        PlayerPrefs.SetInt("english", english);
        Engine.RegisterScene(level, LevelScenes.Pause);
        Load(level);
        // The defeat menu is activated only after it is found, and GameObject.Find skips inactive
        // objects, so it is looked up among the canvas children instead.
        var defeat = Resources_FindDefeat();
        defeat.gameObject.SetActive(true);
        Engine.Frame();
        // Cancel leaves a defeat menu unpaused, so the test sets pause itself before calling
        // ChangeState.
        Cancel();
        Assert.False(defeat.pause);
        defeat.pause = true;
        defeat.ChangeState();
        // The title follows the language and the level, with level2 adding a hint after a newline.
        // Continue stays hidden and Restart is selected.
        Assert.StartsWith(title, defeat.PauseText.GetComponent<Text>().text);
        Assert.False(defeat.Btn_Continue.activeSelf);
        Assert.Same(defeat.Btn_Restart, EventSystem.current.currentSelectedGameObject);
    }

    static PauseMenu Resources_FindDefeat()
    {
        var canvas = GameObject.Find("Canvas").transform;
        // Returns the first child whose PauseMenu has defeat set.
        return Enumerable.Range(0, canvas.childCount).Select(i => canvas.GetChild(i).GetComponent<PauseMenu>()).First(m => m.defeat);
    }

    [Fact]
    public void RussianLabelsWhenEnglishIsOff()
    {
        Engine.RegisterScene("level1", LevelScenes.Pause);
        Load("level1");
        // Without the english pref, the pause labels are Russian.
        Assert.Equal("Рестарт", Pause.Btn_Restart.GetComponent<Text>().text);
        Assert.Equal("Пауза", Pause.PauseText.GetComponent<Text>().text);
    }
}

public class IntroTests : EngineTest
{
    static IntroLevelMainSctipt Intro => Object.FindObjectOfType<IntroLevelMainSctipt>();

    [Fact]
    public void Level0SetsAchievementOneAndLoadsLevel1WhenTheCutsceneEnds()
    {
        Engine.RegisterScene("level0", LevelScenes.Intro);
        Load("level0");
        // At 29 s the scene is still level0. Just past 30 s the cutscene has ended: achievement 1
        // is set, the intro script is disabled and level1 follows.
        Engine.Seconds(29);
        Assert.Equal("level0", Engine.ActiveScene);
        Engine.Seconds(1.1f);
        Assert.Equal(1, Achievement(1));
        Assert.False(Intro.enabled);
        RunUntilScene("level1", 2);
    }

    [Fact]
    public void Level0_2SavesProgressFourAndHidesTheCanvasAfterTheSaveIcon()
    {
        Engine.RegisterScene("level0_2", LevelScenes.Intro);
        Load("level0_2");
        // Progress 4 is saved at load, and the save icon and canvas are shown.
        Assert.Equal(4, PlayerPrefs.GetInt("NoiseMain"));
        Assert.True(Intro.saveImage.activeSelf && Intro.canvas.activeSelf);
        // The canvas is still up at 1.5 s and hidden by 2.1 s.
        Engine.Seconds(1.5f);
        Assert.True(Intro.canvas.activeSelf);
        Engine.Seconds(0.6f);
        Assert.False(Intro.canvas.activeSelf);
        Engine.Seconds(28);
        RunUntilScene("level2part1", 2);
    }

    [Fact]
    public void JumpSkipsOnlyWhileTheHintShows()
    {
        Engine.RegisterScene("level0", LevelScenes.Intro);
        Load("level0");
        var skip = Intro.canvasSkip.GetComponent<Animator>();
        // Pressing Jump while the hint child is inactive only plays the Skipping animation and
        // leaves the intro running.
        Engine.Press("Jump"); Engine.Frame(); Engine.Release("Jump");
        Assert.True(skip.enabled);
        Assert.True(skip.GetCurrentAnimatorStateInfo(0).IsName("Skipping"));
        Assert.True(Intro.enabled);
        // Once the hint is shown, Jump stops the intro and level1 loads.
        Intro.canvasSkip.transform.GetChild(0).gameObject.SetActive(true);
        Engine.Press("Jump"); Engine.Frame();
        Assert.False(Intro.enabled);
        RunUntilScene("level1", 2);
    }
}

public class SubtitleTests : EngineTest
{
    static English Subtitles => Object.FindObjectOfType<English>();

    [Theory]
    [InlineData("level0", "Do you see that star?")]
    [InlineData("level1", "I am an ordinary radio amateur.")]
    public void EnglishSetsTheScenesLinesAndVoices(string scene, string firstLine)
    {
        PlayerPrefs.SetInt("english", 1);
        Engine.RegisterScene(scene, LevelScenes.Subtitles);
        Load(scene);
        // English replaces text1 with the scene's English line, and level0 also sets the matching
        // voice clip.
        Assert.StartsWith(firstLine, Subtitles.text1.text);
        if (scene == "level0")
            Assert.Same(Subtitles.audio1, Subtitles.text1.GetComponent<AudioSource>().clip);
    }

    [Theory]
    [InlineData("level0")]
    [InlineData("level1")]
    public void RussianKeepsTheScenesOwnLines(string scene)
    {
        PlayerPrefs.SetInt("english", 0);
        Engine.RegisterScene(scene, LevelScenes.Subtitles);
        Load(scene);
        // With english at 0, text1 keeps the text it had in the scene.
        Assert.Equal("русский text1", Subtitles.text1.text);
    }
}
