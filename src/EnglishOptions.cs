/*
 * Puts English or Russian labels on the options screen, chosen by the saved "english" preference.
 * Load reads that preference again every frame. It then rewrites fifteen labels and the VSync and
 * texture-quality name arrays held by a bl_AllOptions component on the same object, so a switch
 * made elsewhere shows on the next frame. QualityLoad and AnisoLoad set the two value labels for a
 * given level. They use whatever language flag Load last set, so Load must run before them.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnglishOptions : MonoBehaviour {

    /// <summary>
    /// Follows the saved preference only when it is 0 or 1; any other stored value leaves the flag
    /// as it was, false by default, which means Russian.
    /// </summary>
    public bool english;
    public Text OptionText1;
    public Text OptionText2;
    public Text OptionText3;
    public Text OptionText4;
    public Text OptionText5;
    public Text OptionText6;
    public Text OptionText7;
    public Text OptionText8;
    public Text OptionText9;
    public Text OptionText10;
    public Text OptionText11;
    public Text OptionText12;
    public Text OptionText13;
    public Text OptionText14;
    public Text OptionText15;
    public Text OptionText16;
    public Text OptionText17;

    /// <summary>
    /// Load runs first so the two value labels below come out in the saved language; 4 and 2 show
    /// the labels for those levels until other calls change them.
    /// </summary>
    void Awake()
    {
        Load();
        QualityLoad(4);
        AnisoLoad(2);
    }

    void Update()
    {
        Load();
    }

    void Start()
    {

    }

    void Load()
    {
        // GetInt returns 0 for a key that was never set, so a first run shows Russian.
        if(PlayerPrefs.GetInt("english") == 1)
        {
            english = true;
        }
        if (PlayerPrefs.GetInt("english") == 0)
        {
            english = false;
        }
        if(english ==true)
        {
            OptionText1.text = "Options";
            OptionText2.text = "Apply";
            OptionText3.text = "Subtitles";
            OptionText4.text = "Show FPS";
            OptionText5.text = "Mouse Sensitivity";
            OptionText6.text = "GAME QUALITY";
            OptionText7.text = "RESOLUTION";
            OptionText8.text = "ANTIALIASING";
            OptionText9.text = "ANISOTROPIC";
            OptionText10.text = "TEXTURE QUALITY";
            OptionText11.text = "VSYNC";
            OptionText12.text = "FULL SCREEN";
            OptionText13.text = "Volume";
            OptionText14.text = "Sound";
            OptionText15.text = "Change";
            // The bl_AllOptions arrays are indexed directly, so VSyncNames needs at least three
            // entries and TextureQualityNames at least four, or this throws on every frame.
            GetComponent<bl_AllOptions>().VSyncNames[0] = "Off";
            GetComponent<bl_AllOptions>().VSyncNames[1] = "On";
            GetComponent<bl_AllOptions>().VSyncNames[2] = "X2";
            GetComponent<bl_AllOptions>().TextureQualityNames[0] = "Ultra";
            GetComponent<bl_AllOptions>().TextureQualityNames[1] = "High";
            GetComponent<bl_AllOptions>().TextureQualityNames[2] = "Medium";
            GetComponent<bl_AllOptions>().TextureQualityNames[3] = "Low";
        }
        else if(english == false)
        {
            OptionText1.text = "Настройки";
            OptionText2.text = "Применить";
            OptionText3.text = "Субтитры";
            OptionText4.text = "Показать FPS";
            OptionText5.text = "Чувствительность мыши";
            OptionText6.text = "Качество графики";
            OptionText7.text = "Разрешение";
            OptionText8.text = "Сглаживание";
            OptionText9.text = "Анизотропия";
            OptionText10.text = "Качество текстур";
            OptionText11.text = "Верт. синхронизация";
            OptionText12.text = "Полный экран";
            OptionText13.text = "Громкость";
            OptionText14.text = "Звук";
            OptionText15.text = "Изменить";
            GetComponent<bl_AllOptions>().VSyncNames[0] = "Выкл";
            GetComponent<bl_AllOptions>().VSyncNames[1] = "Вкл";
            GetComponent<bl_AllOptions>().VSyncNames[2] = "X2";
            GetComponent<bl_AllOptions>().TextureQualityNames[0] = "Ультра";
            GetComponent<bl_AllOptions>().TextureQualityNames[1] = "Высоко";
            GetComponent<bl_AllOptions>().TextureQualityNames[2] = "Средне";
            GetComponent<bl_AllOptions>().TextureQualityNames[3] = "Низко";
        }
    }

    /// <summary>
    /// Maps a quality level from 0 to 5 onto OptionText17; for example, 3 gives "Good" in English.
    /// Values outside that range leave the text unchanged. Load does not call this, so after a
    /// language switch the label keeps its old language until this is called again.
    /// </summary>
    public void QualityLoad(int quality)
    {
        if(english == true)
        {
            if (quality == 0)
            {
                OptionText17.text = "Fastest";
            }
            if (quality == 1)
            {
                OptionText17.text = "Fast";
            }
            if (quality == 2)
            {
                OptionText17.text = "Simple";
            }
            if (quality == 3)
            {
                OptionText17.text = "Good";
            }
            if (quality == 4)
            {
                OptionText17.text = "Beautiful";
            }
            if (quality == 5)
            {
                OptionText17.text = "Fantastic";
            }
        }
        else if(english == false)
        {
            if (quality == 0)
            {
                OptionText17.text = "Ужасное";
            }
            if (quality == 1)
            {
                OptionText17.text = "Плохое";
            }
            if (quality == 2)
            {
                OptionText17.text = "Среднее";
            }
            if (quality == 3)
            {
                OptionText17.text = "Нормальное";
            }
            if (quality == 4)
            {
                OptionText17.text = "Хорошее";
            }
            if(quality == 5)
            {
                OptionText17.text = "Прекрасное";
            }
        }
    }

    /// <summary>
    /// Same scheme for anisotropy on OptionText16: 0 is off, 1 is medium and 2 is high; any other
    /// value leaves the text as it was.
    /// </summary>
    public void AnisoLoad(int aniso)
    {
        if (english == true)
        {
            if (aniso == 0)
            {
                OptionText16.text = "OFF";
            }
            if (aniso == 1)
            {
                OptionText16.text = "Medium";
            }
            if (aniso == 2)
            {
                OptionText16.text = "High";
            }
        }
        else if (english == false)
        {

            if (aniso == 0)
            {
                OptionText16.text = "Выкл";
            }
            if (aniso == 1)
            {
                OptionText16.text = "Средне";
            }
            if (aniso == 2)
            {
                OptionText16.text = "Высоко";
            }
        }
    }
}
