/*
 * Runs the start menu: it enables Continue only when saved progress exists, labels the buttons in
 * the saved language and routes button presses. Continue maps the stored progress value to a
 * scene; New Game resets the progress keys and starts from level0. Both hide the buttons and the
 * cursor, disable this component and hand the scene name to LoadScreen.Instance.FakeLoading.
 * Options swaps the button group for the settings panel, and Update restores a selected button for
 * gamepad navigation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    /// <summary>
    /// True when the NoiseMain progress value is above 0; computed once in Start.
    /// </summary>
    private bool haveSaves;

    public GameObject MenuButtons;

    public Button Btn_Continue;
    public Button Btn_Continue2;
    public Button Btn_NewGame;
    public Button Btn_NewGame2;
    public Button Btn_Options;
    public Button Btn_Exit;
    public Button Btn_Exit2;
    public Button Btn_Option;
    public Text VRText;
    public Text VRText2;

    public GameObject OptionsGO;

    public Image Logo_ru;
    public Image Logo_en;

    private int secret_value = 0;

    public AudioClip HoverAudio;
    public AudioClip ClickAudio;
    private AudioSource audioSource;

    public IEnumerator launchLevel(string LevelName) 
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(LevelName);
        yield return async;
    }

    void Start()
    {
        Cursor.visible = true;
        Logo_ru.enabled = false;

        OptionsGO.SetActive(false);

        // NoiseMain is the progress value that Continue maps to a scene; a missing key reads as 0,
        // which counts as no save.
        if (PlayerPrefs.GetInt("NoiseMain") > 0)
        {
            haveSaves = true;
        }
        else
        {
            haveSaves = false;
        }

        if (haveSaves == true)
        {
            Btn_Continue.interactable = true;
        }
        else
        {
            Btn_Continue.interactable = false;
        }

        audioSource = GetComponent<AudioSource>();
        Translate();
    }

    void Update()
    {
        // Shift with F1 to F10 writes progress values 1 to 10 directly; Continue's interactable
        // state is set only in Start, so these keys do not change it.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.F1))
        {
            PlayerPrefs.SetInt("NoiseMain", 1);
        }

        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.F2))
        {
            PlayerPrefs.SetInt("NoiseMain", 2);
        }

        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.F3))
        {
            PlayerPrefs.SetInt("NoiseMain", 3);
        }

        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.F4))
        {
            PlayerPrefs.SetInt("NoiseMain", 4);
        }

        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.F5))
        {
            PlayerPrefs.SetInt("NoiseMain", 5);
        }

        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.F6))
        {
            PlayerPrefs.SetInt("NoiseMain", 6);
        }

        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.F7))
        {
            PlayerPrefs.SetInt("NoiseMain", 7);
        }

        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.F8))
        {
            PlayerPrefs.SetInt("NoiseMain", 8);
        }

        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.F9))
        {
            PlayerPrefs.SetInt("NoiseMain", 9);
        }

        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.F10))
        {
            PlayerPrefs.SetInt("NoiseMain", 10);
        }
        

        // When a gamepad axis moves and nothing is selected, a button is selected so navigation
        // can go on: the options button if the panel is open, otherwise the new-game button. If
        // both new-game buttons are active, NewGame2 ends up selected because it is selected last.
        // EventSystem.current must exist.
        if (Input.GetAxis("Gamepad X") != 0 || Input.GetAxis("Gamepad Y") != 0)
        {
            if (!UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject)
            {
                if (OptionsGO.active == true && Btn_Option != null)
                {
                    Btn_Option.Select();
                }

                if(OptionsGO.active == false)
                {
                    if (Btn_NewGame.isActiveAndEnabled)
                    {
                        Btn_NewGame.GetComponent<Button>().Select();
                        
                    }
                    if (Btn_NewGame2.isActiveAndEnabled)
                    {
                        Btn_NewGame2.GetComponent<Button>().Select();
                    }
                }
                
            }
        }
    }

    public void SecretCheck()
    {
        
    }

    public void Continue()
    {
        MenuButtons.SetActive(false);
        // Example: 5 maps to level2part1. The ranges 0, 1 to 3, 4, 5 to 6 and 7 and up do not
        // overlap, so one scene loads; a negative value loads nothing while the buttons stay
        // hidden.
        if (PlayerPrefs.GetInt("NoiseMain") == 0)
        {
            Loading("level0");
        }

        if (PlayerPrefs.GetInt("NoiseMain") > 0 && PlayerPrefs.GetInt("NoiseMain") < 4)
        {
            Loading("level1");
        }

        if (PlayerPrefs.GetInt("NoiseMain") == 4)
        {
            Loading("level0_2");
        }

        if (PlayerPrefs.GetInt("NoiseMain") > 4 && PlayerPrefs.GetInt("NoiseMain") < 7)
        {
            Loading("level2part1");
        }

        if (PlayerPrefs.GetInt("NoiseMain") >= 7)
        {
            Loading("level2");
        }
    }

    public void NewGame()
    {
        MenuButtons.SetActive(false);
        // Resets progress to 0, which Continue maps to level0, and sets the other saved keys to 0.
        PlayerPrefs.SetInt("NoiseMain", 0);
        PlayerPrefs.SetInt("Future", 0);
        PlayerPrefs.SetInt("CodeDoor1", 0);
        PlayerPrefs.SetInt("CodeDoor2", 0);
        PlayerPrefs.SetInt("Telephone", 0);
        PlayerPrefs.SetInt("KeysForTelephone", 0);
        PlayerPrefs.SetInt("Zapis", 0);

        Loading("level0");
    }

    public void Options()
    {
        // Toggles between the menu buttons and the options panel, selecting a button on the side
        // now shown so gamepad navigation has a starting point.
        if (OptionsGO.active == true)
        {
            OptionsGO.SetActive(false);
            MenuButtons.SetActive(true);

            Btn_NewGame.Select();
        }
        else
        {
            MenuButtons.SetActive(false);
            OptionsGO.SetActive(true);
            Btn_Option.Select();
        }
        

    }

    public void Russian()
    {
        // Writes the preference first because Translate reads it back; EnglishOptions reads the
        // same key on its next frame.
        PlayerPrefs.SetInt("english", 0);
        Translate();
    }

    public void English()
    {
        PlayerPrefs.SetInt("english", 1);
        Translate();
    }

    public void Exit()
    {
        print("Exit");
        Application.Quit();
    }

    public void OnPointerEnter()
    {
        audioSource.PlayOneShot(HoverAudio);
    }

    public void OnPointerDown()
    {
        audioSource.PlayOneShot(ClickAudio);
    }

    /// <summary>
    /// Hover and click sounds for the Continue button play only while it is interactable.
    /// </summary>
    public void OnPointerInteractableEnter()
    {
        if (Btn_Continue.interactable == true)
        {
            audioSource.PlayOneShot(HoverAudio);
        }
    }

    public void OnPointerInteractableDown()
    {
        if (Btn_Continue.interactable == true)
        {
            audioSource.PlayOneShot(ClickAudio);
        }
    }

    void Loading(string levelName)
    {
        Cursor.visible = false;
        // Disabling this component stops Update, so the Shift+F keys and gamepad reselection no
        // longer run during loading.
        enabled = false;
        LoadScreen.Instance.FakeLoading(levelName);
    }

    private static MainMenu myInstance;
    public static MainMenu Instance
    {
        get
        {
            if (myInstance == null)
            {
                // Looked up once and cached; null if no MainMenu is active.
                myInstance = FindObjectOfType(typeof(MainMenu)) as MainMenu;
            }

            return myInstance;
        }
    }

    //Перевод текста
    void Translate()
    {
        // Only values 0 and 1 change the labels; any other stored value leaves them as set in the
        // scene.
        if (PlayerPrefs.GetInt("english") == 1)
        {
            Btn_Continue.GetComponentInChildren<Text>().text = "Continue";
            Btn_NewGame.GetComponentInChildren<Text>().text = "New Game";
            Btn_Options.GetComponentInChildren<Text>().text = "Options";
            Btn_Exit.GetComponentInChildren<Text>().text = "Exit";
            Btn_Continue2.GetComponentInChildren<Text>().text = "Continue";
            Btn_NewGame2.GetComponentInChildren<Text>().text = "New Game";
            Btn_Exit2.GetComponentInChildren<Text>().text = "Exit";
            VRText.GetComponent<Text>().text = "Press V button or Y button on gamepad to activate or deactivate the VR mode";
        }

        if (PlayerPrefs.GetInt("english") == 0)
        {
            Btn_Continue.GetComponentInChildren<Text>().text = "Продолжить";
            Btn_NewGame.GetComponentInChildren<Text>().text = "Новая игра";
            Btn_Options.GetComponentInChildren<Text>().text = "Настройки";
            Btn_Exit.GetComponentInChildren<Text>().text = "Выход";
            Btn_Continue2.GetComponentInChildren<Text>().text = "Продолжить";
            Btn_NewGame2.GetComponentInChildren<Text>().text = "Новая игра";
            Btn_Exit2.GetComponentInChildren<Text>().text = "Выход";
            VRText.GetComponent<Text>().text = "Для включения и выключения режима VR нажмите кнопку V или Y на геймпаде";
        }
    }
}
