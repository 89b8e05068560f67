/*
 * Drives an options screen by reading saved choices from PlayerPrefs, pushing them into Unity's
 * QualitySettings, Screen and AudioListener, and mirroring each one on a UI Text label.
 * LoadAndApply is the central path: it runs from Awake and Start when ApplyOnStart is set, and
 * again from Update whenever the stored "english" key differs from the cached lang, so every label
 * is rebuilt in the other language. Button handlers keep a Current* index per option that wraps
 * around its option count, and some toggles write PlayerPrefs at once. SaveOptions writes the
 * remaining indices, applies the resolution and hides the options panel in whichever pause, defeat
 * or main menu is present.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class bl_AllOptions : MonoBehaviour
{
    /// <summary>
    /// Panels and PanelButtons are read with the same index by WaitForSwitch, so they must be in
    /// the same order and hold an entry for every window id passed to ChangeWindow.
    /// </summary>
    [Header("Panels")]
    [SerializeField]private GameObject[] Panels;
    [SerializeField] private Button[] PanelButtons;
    [SerializeField] private Animator PanelAnimator;
    /// <summary>
    /// Last volume passed to Volumen, in the slider's 0 to 1 range; LoadAndApply restores it from
    /// "Volumen" with 0.5 when the key is absent.
    /// </summary>
    private float _volumen;
    /// <summary>
    /// 1 selects English label text and 0 selects Russian; any other value leaves the on/off labels
    /// as they were.
    /// </summary>
    private int lang;

    /// <summary>
    /// Set only on a first run, when DefineResolution finds no saved "ResolutionScreen" key.
    /// </summary>
    private int ResolutionsLength;
    [Header("Settings")]
    public bool ApplyOnStart;
    /// <summary>
    /// When false, ApplyResolution and LoadAndApply always request windowed mode whatever
    /// useFullScreen holds.
    /// </summary>
    public bool AutoApplyResolution = true;
    /// <summary>
    /// Window shown by Awake; LoadAndApply replaces it with the "StartWindow" key that ChangeWindow
    /// stores, and it runs first in Awake when ApplyOnStart is set.
    /// </summary>
    public int StartWindow = 0;
    [Space(5)]
    public bool AudioOn = true;
    /// <summary>
    /// Checked only in OnApplicationQuit.
    /// </summary>
    public bool SaveOnDisable = true;
    /// <summary>
    /// The Default* values are fallbacks handed to PlayerPrefs.GetInt in LoadAndApply when a key
    /// has never been saved.
    /// </summary>
    [SerializeField] [Range(0, 4)] private int DefaultQuality = 1;
    [SerializeField] [Range(0, 17)] private int DefaultResolution = 17;
    [SerializeField] [Range(0, 3)] private int DefaultAntiAliasing = 3;
    [SerializeField] [Range(0, 2)] private int DefaultAnisoTropic = 2;
    [SerializeField] [Range(0, 2)] private int DefaultVSync = 0;
    [SerializeField] [Range(0, 4)] private int DefaultBlendWeight = 2;
    [SerializeField] [Range(0, 40)] private int DefaultShadowDistance = 40;
    [Header("References")]
    public Text QualityText;
    /// <summary>
    /// Index into QualitySettings.names, used as the quality level.
    /// </summary>
    private int CurrentQuality;
    public Text AnisotropicText;
    private int CurrentAS;
    public Text AntiAliasingText;
    [Header("Options Name")]
    [SerializeField] private string[] AntiAliasingNames = new string[] { "X0", "X2", "X4", "X8" };
    private int CurrentAA;
    /// <summary>
    /// Label source for CurrentAA; entry i lines up with the sample counts 0, 2, 4 and 8 that
    /// AntiAliasing and LoadAndApply set for i = 0..3.
    /// </summary>
    [SerializeField] private string[] AntiAliasingNames2 = new string[] { "X0", "X2", "X4", "X8" };
    public Text vSyncText;
    /// <summary>
    /// Index i is both the label and the vSyncCount value applied, so entry 0 means no sync and
    /// entry 2 means every second blank.
    /// </summary>
    [SerializeField]public string[] VSyncNames = new string[] { "Don't Sync", "Every V Blank", "Every Second V Blank" };
    private int CurrentVSC = 0;
    public Text blendWeightsText;
    private int CurrentBW = 4;
    public Text ResolutionText;
    private int CurrentRS = 0;
    [SerializeField] private Text FullScreenOnText;
    private bool useFullScreen;
    [SerializeField]private Text TextureLimitText;
    /// <summary>
    /// Index i equals masterTextureLimit, where each step halves texture size, so entry 0 is full
    /// size and entry 3 is one eighth.
    /// </summary>
    [SerializeField] public string[] TextureQualityNames = new string[] { "FULL RES", "HALF RES", "QUARTER RES", "EIGHTH RES" };
    private int CurrentTL = 3;
    [SerializeField]private Text ShadowCascadeText;
    [SerializeField] private string[] ShadowCascadeNames = new string[] { "NO CASCADES", "TWO CASCADES", "FOUR CASCADES" };
    private int CurrentSC = 4;
    /// <summary>
    /// Maps the CurrentSC index 0..2 to the cascade count 0, 2 or 4 sent to QualitySettings;
    /// ShadowCascadeNames is read with the same index.
    /// </summary>
    private int[] ShadowCascadeOptions = new int[] { 0, 2, 4 };
    [SerializeField] public Text ShowFPSText;
    [SerializeField] private bool _showFPS = false;
    [SerializeField] private Text ShadowDistanceText;
    [SerializeField] private Slider ShadowDistanceSlider;
    private float cacheShadowDistance;
    [SerializeField]private Text ShadowProjectionText;
    private bool shadowProjection = true;
    [SerializeField] private Text PauseText;
    [SerializeField] private Text VolumenText;
    [SerializeField] private Slider VolumenSlider;
    [SerializeField] private Text TitlePanelText;
    [SerializeField] private Text MouseSensText;
    [SerializeField] private Slider MouseSensSlider;
    /// <summary>
    /// After LoadAndApply this holds the raw value read from "MouseSens" (0.3 by default); after
    /// MouseSens it holds ten times the slider value.
    /// </summary>
    [HideInInspector]public float _MouseSens;
    /// <summary>
    /// Largest width times height seen by DefineResolution; starting at 0 lets the first resolution
    /// always win the first comparison.
    /// </summary>
    private int DisplayResolution = 0;
    private int maxWidth;
    private int maxHeight;
    public bool SubsOn;
    public Text subsText;
    public GameObject FpsCounter;
    public GameObject PlayerWitFPC;
    private static bl_AllOptions myInstance;
    /// <summary>
    /// Lazily finds the first bl_AllOptions in the scene and caches it; it stays null, and the
    /// search repeats on each access, while none exists.
    /// </summary>
    public static bl_AllOptions Instance
    {
        get
        {
            if(myInstance == null) { myInstance = FindObjectOfType(typeof(bl_AllOptions)) as bl_AllOptions; }
            return myInstance;
        }
    }
    private void Awake()
    {
        if (ApplyOnStart)
        {
            LoadAndApply();
        }
        ChangeWindow(StartWindow);
    }
    /// <summary>
    /// The cursor is locked here and in every Update, and LoadAndApply runs a second time when
    /// ApplyOnStart is set.
    /// </summary>
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        if (ApplyOnStart)
        {
            LoadAndApply();
        }
    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing "english" key, so a first run shows Russian
    /// labels; LoadAndApply reassigns lang from the key, so the reload happens once per change
    /// rather than every frame.
    /// </summary>
    private void Update()
    {
        Cursor.lockState = CursorLockMode.Locked;
        if (lang != PlayerPrefs.GetInt("english"))
        {
            if (PlayerPrefs.GetInt("english") == 1)
            {
                lang = 1;
            }
            if (PlayerPrefs.GetInt("english") == 0)
            {
                lang = 0;
            }
            LoadAndApply();
        }        
    }
    /// <summary>
    /// Keeps the largest resolution by area: with 1280x720 (921600) followed by 1920x1080
    /// (2073600), maxWidth and maxHeight end as 1920 and 1080.
    /// </summary>
    void DefineResolution()
    {
        Resolution[] list = Screen.resolutions;
        foreach (var res in list)
        {
            if ((res.width * res.height) > DisplayResolution)
            {
                DisplayResolution = res.width * res.height;
                maxWidth = res.width;
                maxHeight = res.height;
            }
        }
        // LoadAndApply reads CurrentRS before calling here, so on a first run this replaces the
        // DefaultResolution fallback with the last index of Screen.resolutions and stores it.
        if (!PlayerPrefs.HasKey("ResolutionScreen"))
        {
            ResolutionsLength = list.Length;
            CurrentRS = ResolutionsLength - 1;
            PlayerPrefs.SetInt("ResolutionScreen", CurrentRS);
        }
    }
    void OnDisable()
    {
    }
    void OnApplicationQuit()
    {
        if(SaveOnDisable)
        SaveOptions();
    }
    /// <summary>
    /// The id is stored so the next LoadAndApply reopens this panel, and the "Change" animation
    /// restarts from time 0 on layer 0. StartCoroutine runs WaitForSwitch up to its first yield at
    /// once, so the panel swap is complete when this returns.
    /// </summary>
    public void ChangeWindow(int _id)
    {
        PlayerPrefs.SetInt("StartWindow", _id);
        PanelAnimator.Play("Change", 0, 0);
        StartCoroutine(WaitForSwitch(_id));
    }
    /// <summary>
    /// Re-enables every tab button, then disables the pressed one so it reads as the current tab.
    /// </summary>
    public void ChangeSelectionButton(Button b)
    {
        for (int i = 0; i < PanelButtons.Length; i++)
        {
            PanelButtons[i].interactable = true;
        }
        b.interactable = false;
    }
    /// <summary>
    /// A missing "MusicOn" key counts as 1, so audio starts unpaused; this reads the same key that
    /// PauseSound writes.
    /// </summary>
    private void CheckSoundVolume()
    {
        if (PlayerPrefs.GetInt("MusicOn", 1) == 1)
        {
            AudioOn = true;
            AudioListener.pause = false;
            if (lang == 1)
            {
                PauseText.text = "ON";
            }
            else if (lang == 0)
            {
                PauseText.text = "Вкл";
            }
        }
        else
        {
            AudioOn = false;
            AudioListener.pause = true;
            if (lang == 1)
            {
                PauseText.text = "OFF";
            }
            else if (lang == 0)
            {
                PauseText.text = "Выкл";
            }
        }
    }
    /// <summary>
    /// A "disable_subtitles" value of 0, or a missing key, means subtitles are on; Subs writes the
    /// same key.
    /// </summary>
    void subsCheck()
    {
        if(PlayerPrefs.GetInt("disable_subtitles", 0) == 0)
        {
            SubsOn = true;
            if (lang == 1)
            {
                subsText.text = "On";
            }
            else if (lang == 0)
            {
                subsText.text = "Вкл";
            }
        }
        else
        {
            SubsOn = false;
            if (lang == 1)
            {
                subsText.text = "Off";
            }
            else if (lang == 0)
            {
                subsText.text = "Выкл";
            }
        }
    }
    /// <summary>
    /// Steps the quality level with wraparound: with six levels, forward from 5 gives 0 and
    /// backward from 0 gives 5. The level is applied right away, and the index is also handed to
    /// EnglishOptions.QualityLoad on the same GameObject.
    /// </summary>
    public void GameQuality(bool mas)
    {
        if (mas)
            CurrentQuality = (CurrentQuality + 1) % QualitySettings.names.Length;
        else
        {
            if (CurrentQuality != 0)
                CurrentQuality = (CurrentQuality - 1) % QualitySettings.names.Length;
            else CurrentQuality = QualitySettings.names.Length - 1;
        }
        QualityText.text = QualitySettings.names[CurrentQuality].ToUpper();
        QualitySettings.SetQualityLevel(CurrentQuality);
        GetComponent<EnglishOptions>().QualityLoad(CurrentQuality);
    }
    /// <summary>
    /// Cycles the three filtering modes; the label is the enum name in capitals, for example
    /// "FORCEENABLE".
    /// </summary>
    public void AntiStropic(bool b)
    {
        if (b)
            CurrentAS = (CurrentAS + 1) % 3;
        else
        {
            if (CurrentAS != 0)
                CurrentAS = (CurrentAS - 1) % 3;
            else CurrentAS = 2;
        }
        switch (CurrentAS)
        {
            case 0:
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
                AnisotropicText.text = AnisotropicFiltering.Disable.ToString().ToUpper();
                break;
            case 1:
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
                AnisotropicText.text = AnisotropicFiltering.Enable.ToString().ToUpper();
                break;
            case 2:
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
                AnisotropicText.text = AnisotropicFiltering.ForceEnable.ToString().ToUpper();
                break;
        }
        GetComponent<EnglishOptions>().AnisoLoad(CurrentAS);
    }
    /// <summary>
    /// The argument is ignored and the flag simply flips; the screen mode changes only when
    /// ApplyResolution runs, and the flag is saved under "ResolutionMode" by SaveOptions.
    /// </summary>
    public void FullScreenMode(bool use)
    {
        if (useFullScreen)
            useFullScreen = false;
        else
            useFullScreen = true;
        if (lang == 1)
        {
            FullScreenOnText.text = (useFullScreen) ? "ON" : "OFF";
        }
        else if(lang == 0)
        {
            FullScreenOnText.text = (useFullScreen) ? "Вкл" : "Выкл";
        }
    }
    /// <summary>
    /// Index 0..3 wraps in both directions; backward from 0 gives 3, which sets 8 samples.
    /// </summary>
    public void AntiAliasing(bool b)
    {
        if (b)
            CurrentAA = (CurrentAA + 1) % 4;
        else
        {
            if (CurrentAA != 0)
                CurrentAA = (CurrentAA - 1) % 4;
            else
                CurrentAA = 3;
        }
        AntiAliasingText.text = AntiAliasingNames2[CurrentAA].ToUpper();
        switch (CurrentAA)
        {
            case 0:
                QualitySettings.antiAliasing = 0;
                break;
            case 1:
                QualitySettings.antiAliasing = 2;
                break;
            case 2:
                QualitySettings.antiAliasing = 4;
                break;
            case 3:
                QualitySettings.antiAliasing = 8;
                break;
        }
    }
    /// <summary>
    /// Shows or hides the FpsCounter object at once; the choice is persisted under "ShowFPS" only
    /// by SaveOptions.
    /// </summary>
    public void ShowFPS()
    {
        _showFPS = !_showFPS;
        FpsCounter.SetActive(_showFPS);
        if(lang == 1)
        {
            ShowFPSText.text = (_showFPS) ? "ON" : "OFF";
        }
        else if(lang == 0)
        {
            ShowFPSText.text = (_showFPS) ? "Вкл" : "Выкл";
        }
    }
    /// <summary>
    /// The argument is ignored; each call flips AudioOn, pauses or resumes all audio, and saves
    /// "MusicOn" immediately so CheckSoundVolume restores it next time.
    /// </summary>
    public void PauseSound(bool b)
    {
        if (AudioOn)
        {
            AudioOn = false;
            AudioListener.pause = true;
            PlayerPrefs.SetInt("MusicOn", 0);
            if (lang == 1)
            {
                PauseText.text = "OFF";
            }
            else if (lang == 0)
            {
                PauseText.text = "Выкл";
            }
            PlayerPrefs.Save();
        }
        else
        {
            AudioOn = true;
            AudioListener.pause = false;
            PlayerPrefs.SetInt("MusicOn", 1);
            if (lang == 1)
            {
                PauseText.text = "ON";
            }
            else if (lang == 0)
            {
                PauseText.text = "Вкл";
            }
            PlayerPrefs.Save();
        }   
    }
    /// <summary>
    /// The label is the percentage padded to two digits: 0.75 gives "75%", 0.05 gives "05%" and 1.0
    /// gives "100%". The value is set in PlayerPrefs but not flushed to disk here.
    /// </summary>
    public void Volumen(float v)
    {
        AudioListener.volume = v;
        _volumen = v;
        VolumenText.text = (_volumen*100.0f).ToString("00")+"%";
        PlayerPrefs.SetFloat("Volumen", _volumen);
    }
    /// <summary>
    /// The wrapped index 0..2 is applied directly as the vSyncCount.
    /// </summary>
    public void VSyncCount(bool b)
    {
        if (b)
            CurrentVSC = (CurrentVSC + 1) % 3;
        else
        {
            if (CurrentVSC != 0)
                CurrentVSC = (CurrentVSC - 1) % 3;
            else CurrentVSC = 2;
        }
        vSyncText.text = VSyncNames[CurrentVSC].ToUpper();
        switch (CurrentVSC)
        {
            case 0:
                QualitySettings.vSyncCount = 0;
                break;
            case 1:
                QualitySettings.vSyncCount = 1;
                break;
            case 2:
                QualitySettings.vSyncCount = 2;
                break;
        }
    }
    /// <summary>
    /// Flips subtitles, writes "disable_subtitles" as 1 for off or 0 for on, and saves immediately.
    /// </summary>
    public void Subs()
    {
        if (SubsOn)
        {
            SubsOn = false;
            if (lang == 1)
            {
                subsText.text = "Off";
            }
            else if (lang == 0)
            {
                subsText.text = "Выкл";
            }
            PlayerPrefs.SetInt("disable_subtitles", 1);
        }
        else
        {
            SubsOn = true;
            if (lang == 1)
            {
                subsText.text = "On";
            }
            else if (lang == 0)
            {
                subsText.text = "Вкл";
            }
            PlayerPrefs.SetInt("disable_subtitles", 0);
        }
        PlayerPrefs.Save();
    }
    /// <summary>
    /// The wrapped index 0..3 is applied directly as masterTextureLimit; forward from 3 gives 0,
    /// which is full size.
    /// </summary>
    public void TextureQuality(bool b)
    {
        if (b)
            CurrentTL = (CurrentTL + 1) % 4;
        else
        {
            if (CurrentTL != 0)
                CurrentTL = (CurrentTL - 1) % 4;
            else CurrentTL = 3;
        }
        QualitySettings.masterTextureLimit = CurrentTL;
        TextureLimitText.text = TextureQualityNames[CurrentTL];
    }
    /// <summary>
    /// Index wraps over 0..2 and is mapped through ShadowCascadeOptions; backward from 0 gives 2,
    /// which is four cascades.
    /// </summary>
    public void ShadowCascades(bool b)
    {
        if (b)
            CurrentSC = (CurrentSC + 1) % 3;
        else
        {
            if (CurrentSC != 0)
                CurrentSC = (CurrentSC - 1) % 3;
            else CurrentSC = 2;
        }
        QualitySettings.shadowCascades = ShadowCascadeOptions[CurrentSC];
        ShadowCascadeText.text = ShadowCascadeNames[CurrentSC];
    }
    /// <summary>
    /// Cycles one, two and four bones per vertex; the index is persisted under "BlendWeight" only
    /// by SaveOptions.
    /// </summary>
    public void blendWeights(bool b)
    {
        if (b)
            CurrentBW = (CurrentBW + 1) % 3;
        else
        {
            if (CurrentBW != 0)
                CurrentBW = (CurrentBW - 1) % 3;
            else CurrentBW = 2;
        }
        switch (CurrentBW)
        {
            case 0:
                QualitySettings.blendWeights = BlendWeights.OneBone;
                blendWeightsText.text = BlendWeights.OneBone.ToString().ToUpper();
                break;
            case 1:
                QualitySettings.blendWeights = BlendWeights.TwoBones;
                blendWeightsText.text = BlendWeights.TwoBones.ToString().ToUpper();
                break;
            case 2:
                QualitySettings.blendWeights = BlendWeights.FourBones;
                blendWeightsText.text = BlendWeights.FourBones.ToString().ToUpper();
                break;
        }
    }
    /// <summary>
    /// The label rounds to a whole number with at least two digits: 25.6 gives "26" and 7.2 gives
    /// "07".
    /// </summary>
    public void ShadowDistance(float value)
    {
        QualitySettings.shadowDistance = value;
        ShadowDistanceText.text = value.ToString("00");
        cacheShadowDistance = value;
    }
    /// <summary>
    /// Only moves the index and updates the label, for example "1920 X 1080"; the resolution itself
    /// changes when ApplyResolution runs.
    /// </summary>
    public void Resolution(bool b)
    {
        if (b)
            CurrentRS = (CurrentRS + 1) % Screen.resolutions.Length;
        else
        {
            if (CurrentRS != 0)
                CurrentRS = (CurrentRS - 1) % Screen.resolutions.Length;
            else CurrentRS = Screen.resolutions.Length - 1;
        }
        ResolutionText.text = Screen.resolutions[CurrentRS].width + " X " + Screen.resolutions[CurrentRS].height;
    }
    /// <summary>
    /// The raw slider value is stored, and the label shows it times 100, so 0.3 gives "30%". The
    /// first-person controller receives sens / 2 * 8, which is 1.2 for 0.3, on both axes, but only
    /// while PlayerWitFPC is assigned and active.
    /// </summary>
    public void MouseSens(float sens)
    {
        PlayerPrefs.SetFloat("MouseSens", sens);
        _MouseSens = sens * 10;
        MouseSensText.text = (_MouseSens*10).ToString("00") + "%";
        if (PlayerWitFPC && PlayerWitFPC.active == true)
        {
            PlayerWitFPC.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_MouseLook.XSensitivity = (sens / 2) * 8;
            PlayerWitFPC.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_MouseLook.YSensitivity = (sens / 2) * 8;
        }
    }
    /// <summary>
    /// When shadowProjection is true the call applies CloseFit and stores 0, otherwise StableFit
    /// and stores 1; LoadAndApply reads 1 back as false and then calls this to apply the saved fit.
    /// </summary>
    public void ShadowProjectionType(bool b)
    {
        if (shadowProjection)
        {
            shadowProjection = false;
            QualitySettings.shadowProjection = ShadowProjection.CloseFit;
            ShadowProjectionText.text = ShadowProjection.CloseFit.ToString().ToUpper();
            PlayerPrefs.SetInt("ShadowProjection", 0);
        }
        else
        {
            shadowProjection = true;
            QualitySettings.shadowProjection = ShadowProjection.StableFit;
            ShadowProjectionText.text = ShadowProjection.StableFit.ToString().ToUpper();
            PlayerPrefs.SetInt("ShadowProjection", 1);
        }
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Requests fullscreen only when both AutoApplyResolution and useFullScreen are true.
    /// </summary>
    public void ApplyResolution()
    {
        bool fullScreen = (AutoApplyResolution) ? useFullScreen : false;
        Screen.SetResolution(Screen.resolutions[CurrentRS].width, Screen.resolutions[CurrentRS].height, fullScreen);
    }
    #region Save & Load
    /// <summary>
    /// lang is read first because subsCheck and CheckSoundVolume choose label text by it, and
    /// DefineResolution runs after CurrentRS is read so that a first run can replace that index.
    /// </summary>
    void LoadAndApply()
    {
        //Language
        lang = PlayerPrefs.GetInt("english");
        subsCheck();
        //Get Values
        StartWindow = PlayerPrefs.GetInt("StartWindow", 0);
        CurrentAA = PlayerPrefs.GetInt("AntiAliasing", DefaultAntiAliasing);
        CurrentAS = PlayerPrefs.GetInt("AnisoTropic", DefaultAnisoTropic);
        CurrentBW = PlayerPrefs.GetInt("BlendWeight", DefaultBlendWeight);
        CurrentQuality = PlayerPrefs.GetInt("QualityLevel", DefaultQuality);
        CurrentRS = PlayerPrefs.GetInt("ResolutionScreen", DefaultResolution);
        CurrentVSC = PlayerPrefs.GetInt("VSyncCount", DefaultVSync);
        CurrentTL = PlayerPrefs.GetInt("TextureLimit", 0);
        CurrentSC = PlayerPrefs.GetInt("ShadowCascade", 2);
        _showFPS = PlayerPrefs.GetInt("ShowFPS", 0) == 1;
        _volumen = PlayerPrefs.GetFloat("Volumen", 0.5f);
        float shadowDistance = PlayerPrefs.GetFloat("ShadowDistance", DefaultShadowDistance);
        shadowProjection = PlayerPrefs.GetInt("ShadowProjection", 1) != 1;
        ShadowProjectionType(true);
        // A missing "ResolutionMode" key counts as 1, so fullscreen is on by default.
        useFullScreen = PlayerPrefs.GetInt("ResolutionMode", 1) != 0;
        _MouseSens = PlayerPrefs.GetFloat("MouseSens", 0.3f);     
        CheckSoundVolume();
        DefineResolution();
        // Volumen sets AudioListener.volume and the percent label from the restored value before
        // the slider is moved to match it.
        Volumen(_volumen);
        VolumenSlider.value = _volumen;
        ShadowDistance(shadowDistance);
        ShadowDistanceSlider.value = shadowDistance;
        MouseSensSlider.value = _MouseSens;      
        //Selection Quality
        ApplyResolution();
        // The guard only skips the label when no quality levels exist.
        if(QualitySettings.names.Length != 0)
        QualityText.text = QualitySettings.names[CurrentQuality];
        QualitySettings.SetQualityLevel(CurrentQuality);
        GetComponent<EnglishOptions>().QualityLoad(CurrentQuality);
        //States
        if (lang == 1)
        {
            FullScreenOnText.text = (useFullScreen) ? "ON" : "OFF";
            ShowFPSText.text = (_showFPS) ? "ON" : "OFF";
            
        }
        else if (lang == 0)
        {
            FullScreenOnText.text = (useFullScreen) ? "Вкл" : "Выкл";
            ShowFPSText.text = (_showFPS) ? "Вкл" : "Выкл";
        }
        FpsCounter.SetActive(_showFPS);
        //Aniso
        switch (CurrentAS)
        {
            case 0:
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
                AnisotropicText.text = AnisotropicFiltering.Disable.ToString().ToUpper();
                break;
            case 1:
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
                AnisotropicText.text = AnisotropicFiltering.Enable.ToString().ToUpper();
                break;
            case 2:
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
                AnisotropicText.text = AnisotropicFiltering.ForceEnable.ToString().ToUpper();
                break;
        }
        GetComponent<EnglishOptions>().AnisoLoad(CurrentAS);
        //AA
        switch (CurrentAA)
        {
            case 0:
                QualitySettings.antiAliasing = 0;
                break;
            case 1:
                QualitySettings.antiAliasing = 2;
                break;
            case 2:
                QualitySettings.antiAliasing = 4;
                break;
            case 3:
                QualitySettings.antiAliasing = 8;
                break;
        }
        AntiAliasingText.text = AntiAliasingNames2[CurrentAA].ToUpper();
        //VSync
        switch (CurrentVSC)
        {
            case 0:
                QualitySettings.vSyncCount = 0;
                break;
            case 1:
                QualitySettings.vSyncCount = 1;
                break;
            case 2:
                QualitySettings.vSyncCount = 2;
                break;
        }
        vSyncText.text = VSyncNames[CurrentVSC].ToUpper();
        //Blend Weights
        switch (CurrentBW)
        {
            case 0:
                QualitySettings.blendWeights = BlendWeights.OneBone;
                blendWeightsText.text = BlendWeights.OneBone.ToString().ToUpper();
                break;
            case 1:
                QualitySettings.blendWeights = BlendWeights.TwoBones;
                blendWeightsText.text = BlendWeights.TwoBones.ToString().ToUpper();
                break;
            case 2:
                QualitySettings.blendWeights = BlendWeights.FourBones;
                blendWeightsText.text = BlendWeights.FourBones.ToString().ToUpper();
                break;
        }
        //Texture Limit
        QualitySettings.masterTextureLimit = CurrentTL;
        TextureLimitText.text = TextureQualityNames[CurrentTL];
        //Shadow Cascades
        QualitySettings.shadowCascades = ShadowCascadeOptions[CurrentSC];
        ShadowCascadeText.text = ShadowCascadeNames[CurrentSC];
        //Resolution
        ResolutionText.text = Screen.resolutions[CurrentRS].width + " X " + Screen.resolutions[CurrentRS].height;
        bool fullScreen = (AutoApplyResolution) ? useFullScreen : false;      
        Screen.SetResolution(Screen.resolutions[CurrentRS].width, Screen.resolutions[CurrentRS].height, fullScreen);              
    }
    /// <summary>
    /// Everything before the yield runs inside the StartCoroutine call: all panels are hidden, then
    /// the chosen one is shown, and its GameObject name in capitals becomes the title, so a panel
    /// named "Audio" shows "AUDIO".
    /// </summary>
    IEnumerator WaitForSwitch(int _id)
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(false);
        }
        Panels[_id].SetActive(true);
        TitlePanelText.text = Panels[_id].name.ToUpper();
        ChangeSelectionButton(PanelButtons[_id]);
        yield return new WaitForSeconds(Time.deltaTime);

    }
    /// <summary>
    /// Applies the resolution first, then writes the option indices and flushes PlayerPrefs so they
    /// survive a crash or quit, and finally closes the options screen in whichever menu is present.
    /// </summary>
    public void SaveOptions()
    {
        //Aplay settings
        ApplyResolution();
        //Save Qualitys        
        PlayerPrefs.SetInt("AnisoTropic", CurrentAS);
        PlayerPrefs.SetInt("AntiAliasing", CurrentAA);
        PlayerPrefs.SetInt("BlendWeight", CurrentBW);
        PlayerPrefs.SetInt("QualityLevel", CurrentQuality);
        PlayerPrefs.SetInt("ResolutionScreen", CurrentRS);
        PlayerPrefs.SetInt("VSyncCount", CurrentVSC);
        PlayerPrefs.SetInt("AnisoTropic", CurrentAS);
        PlayerPrefs.SetInt("TextureLimit", CurrentTL);
        PlayerPrefs.SetInt("ShadowCascade", CurrentSC);
        PlayerPrefs.SetFloat("ShadowDistance", cacheShadowDistance);
        PlayerPrefs.SetFloat("Volumen", _volumen);
        PlayerPrefs.SetInt("ShowFPS", (_showFPS) ? 1 : 0);
        PlayerPrefs.SetInt("PauseAudio", (AudioOn) ? 1 : 0);
        PlayerPrefs.SetInt("ResolutionMode", (useFullScreen) ? 1 : 0);
        PlayerPrefs.Save();
        // GameObject.Find returns only active objects, so a pause or defeat menu that is currently
        // inactive is skipped. For each one found, PauseMenu.Options is called on its component
        // and its OptionsGO is hidden.
        if (PauseMenu.Instance)
        {
                if (GameObject.Find("PauseMenu"))
                {
                    GameObject.Find("PauseMenu").GetComponent<PauseMenu>().Options();
                    if (PauseMenu.Instance)
                        GameObject.Find("PauseMenu").GetComponent<PauseMenu>().OptionsGO.SetActive(false);
                }
                if (GameObject.Find("DefeatMenu"))
                {
                    GameObject.Find("DefeatMenu").GetComponent<PauseMenu>().Options();
                    if (PauseMenu.Instance)
                        GameObject.Find("DefeatMenu").GetComponent<PauseMenu>().OptionsGO.SetActive(false);
                }
        }
      
        // Back in the main menu, the options object is hidden, the menu buttons return, and
        // Btn_NewGame is selected so keyboard or gamepad focus lands on it.
        if (MainMenu.Instance)
            MainMenu.Instance.OptionsGO.SetActive(false);
        if (MainMenu.Instance)
            MainMenu.Instance.MenuButtons.SetActive(true);
        if (MainMenu.Instance)
            MainMenu.Instance.Btn_NewGame.Select();
    }
    #endregion
}
