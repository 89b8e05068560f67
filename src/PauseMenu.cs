/*
 * Drives an in-game pause panel that also serves as the defeat screen. Cancel toggles the pause
 * flag, and ChangeState applies it by freezing or resuming time, showing or hiding the buttons,
 * choosing a selected button for gamepad navigation and pausing or resuming every audio source in
 * the scene. When defeat is set, Cancel is ignored, Continue stays hidden and the title shows a
 * death message, with survival hints on level2. Options swaps the main buttons for the options
 * panel and back, and scene changes go through LoadScreen after time scale is reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class PauseMenu : MonoBehaviour {
	public bool defeat;
	public GameObject Btn_Continue;
	public GameObject Btn_Restart;
	public GameObject Btn_Options;
	public Button Btn_Option;
	public GameObject OptionsGO;
	public GameObject Btn_Exit;
	public GameObject PauseText;
	public GameObject Black;
	/// <summary>
	/// Filled when pausing with the AudioSources that exist at that moment; resume unpauses this
	/// same array, so sources created during the pause are not touched.
	/// </summary>
	AudioSource[] sceneAudioSources;
	/// <summary>
	/// Starts false and is set true on every resume, so only a resume that follows a pause unpauses
	/// the stored sources.
	/// </summary>
	bool audioOn;
	public AudioClip HoverAudio;
	public AudioClip ClickAudio;
	private AudioSource audioSource;
	public bool pause;
	private static PauseMenu myInstance;
	
	void Start() {
        if (OptionsGO)
        {
            OptionsGO.SetActive(false);
        }
        // A missing key reads as 0, so Russian labels are the default; any other value leaves the
        // labels as they are in the scene.
        if (PlayerPrefs.GetInt("english") == 0)
        {
            Btn_Continue.GetComponentInChildren<Text>().text = "Продолжить";
            Btn_Restart.GetComponentInChildren<Text>().text = "Рестарт";
            if (Btn_Options)
            {
                Btn_Options.GetComponentInChildren<Text>().text = "Настройки";
            }
            Btn_Exit.GetComponentInChildren<Text>().text = "Выйти";
            PauseText.GetComponentInChildren<Text>().text = "Пауза";
        }
        Cursor.visible = false;
		// Applies the initial pause value, so a menu that starts unpaused hides its buttons and
		// sets time scale to 1.
		ChangeState();
		audioSource = GetComponent<AudioSource>();
	}
	
	public void Continue() {
		pause = false;
		ChangeState();
	}
	
	public void Restart() {
		// A non-interactable button fires no more clicks, so a second click cannot start another
		// load of the same scene.
		Btn_Restart.GetComponent<Button>().interactable = false;
		SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
	}
	
	public void FreeTown() {
		// Time scale is 0 while paused, so it is restored before leaving the scene.
		Time.timeScale = 1;
		Loading("freeworld");
	}

	public void Options() {
		// Closing the panel brings the main buttons back; Continue only returns when not on the
		// defeat screen.
		if(OptionsGO.active) {
			OptionsGO.SetActive(false);
			Btn_Continue.GetComponent<Button>().Select();
			if(!defeat) {
				Btn_Continue.SetActive(true);
			}
			if(defeat && GameObject.Find("PauseMenu")) {
				GameObject.Find("PauseMenu").SetActive(false);
			}
			Btn_Restart.SetActive(true);
			if(Btn_Options) {
				Btn_Options.SetActive(true);
			}
			Btn_Exit.SetActive(true);
			PauseText.SetActive(true);
		} else {
			OptionsGO.SetActive(true);
            if (Btn_Option)
            {
                Btn_Option.Select();
            }
			Btn_Continue.SetActive(false);
			Btn_Restart.SetActive(false);
			if(Btn_Options) {
				Btn_Options.SetActive(false);
			}
            Btn_Exit.SetActive(false);
			PauseText.SetActive(false);
		}
	}
	
	public void Exit() {
		Time.timeScale = 1;
		Loading("Menu");
	}
	
	void Update() {
		if (!defeat) {
			if (Input.GetButtonUp("Cancel")) {
				// Toggles on release of Cancel, and Update keeps running at time scale 0, so the
				// same key unpauses.
				pause = !pause;
				ChangeState();
			}
		}
        // When a stick moves and nothing is selected, a button is selected again so gamepad
        // navigation can resume.
        if ((Input.GetAxis("Gamepad X") != 0) || (Input.GetAxis("Gamepad Y") != 0))
        {
            if (!EventSystem.current.currentSelectedGameObject)
            {
                if (OptionsGO.active && Btn_Option)
                {
                    Btn_Option.Select();
                }
                if (!OptionsGO.active)
                {
                    Btn_Continue.GetComponent<Button>().Select();
                    // On defeat Continue is hidden, so Restart is selected second and keeps the
                    // selection.
                    if (defeat)
                    {
                        Btn_Restart.GetComponent<Button>().Select();
                    }
                }
            }
        }
    }
	
	public void ChangeState() {
		if (pause) {
			Cursor.visible = true;
			Time.timeScale = 0;
			if (!defeat) {
				Btn_Continue.SetActive(true);
				Btn_Continue.GetComponent<Button>().Select();
			} else {
				Btn_Restart.GetComponent<Button>().Select();
			}
			Btn_Restart.SetActive(true);
			if (!defeat && Btn_Options) {
				Btn_Options.SetActive(true);
			}
			Btn_Exit.SetActive(true);
			PauseText.SetActive(true);
			if(defeat) {
                // The english preference picks the text: 1 gives English and 0 gives Russian.
                if (PlayerPrefs.GetInt("english") == 1)
                {
                    PauseText.GetComponent<Text>().text = "You died";
                }
                if (PlayerPrefs.GetInt("english") == 0)
                {
                    PauseText.GetComponent<Text>().text = "Вы погибли";
                }
                // On level2 the plain death line is replaced by the same line followed by hints.
                if (Application.loadedLevelName == "level2") {
                    if (PlayerPrefs.GetInt("english") == 1)
                    {
                        PauseText.GetComponent<Text>().text = "You died \n 1.The creature sees badly in the dark. Turn off the light. \n 2.The creature can hear you if it passes by. \n 3.Use the radio to listen to how far the creature is.";
                    }
                    if (PlayerPrefs.GetInt("english") == 0)
                    {
                        PauseText.GetComponent<Text>().text = "Вы погибли \n 1.Существо плохо видит в темноте. Выключайте свет. \n 2.Существо может услышать вас, если проходит рядом. \n 3.Используйте радио, чтобы слушать, насколько далеко существо.";
                    }
                    
                }
			}
			Black.SetActive(true);
			sceneAudioSources = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
			for (int i = 0; i < sceneAudioSources.Length; i++) {
				if (sceneAudioSources[i] != audioSource) {
					sceneAudioSources[i].Pause();
				}
			}
			audioOn = false;
		} else {
			Cursor.visible = false;
			Time.timeScale = 1;
			Btn_Continue.GetComponent<Button>().Select();
			Btn_Continue.SetActive(false);
			Btn_Restart.SetActive(false);
			Debug.Log(gameObject.name);
			if (Btn_Options) {
				Btn_Options.SetActive(false);
			}
			Btn_Exit.SetActive(false);
			PauseText.SetActive(false);
			Black.SetActive(false);
			// Moves this object to the end of its parent's children, so under a Canvas it draws
			// above its siblings.
			transform.SetAsLastSibling();
			if(Btn_Options) {
				OptionsGO.SetActive(false);
			}
			if (!audioOn) {
				audioOn = true;
				// sceneAudioSources is still null when the first call comes from Start before any pause.
				if (sceneAudioSources != null) {
					for( int i = 0; i < sceneAudioSources.Length; i++) {
						sceneAudioSources[i].UnPause();
					}
				}
			}
		}
	}
	
	public void OnPointerEnter()
	{
		Debug.Log("asd");
		audioSource.PlayOneShot(HoverAudio);
	}
	
	public void OnPointerDown()
	{
		audioSource.PlayOneShot(ClickAudio);
	}
	
	public void OnPointerInteractableEnter()
	{

	}
	
	public void OnPointerInteractableDown()
	{

	}
	
	private void Loading(string levelName)
	{
		LoadScreen.Instance.FakeLoading(levelName);
	}
	
    /// <summary>
    /// Finds the first PauseMenu in the scene and caches it statically; a destroyed cached object
    /// compares equal to null in Unity, so it is looked up again.
    /// </summary>
    public static PauseMenu Instance
    {
        get
        {
            if (myInstance == null)
                myInstance = FindObjectOfType(typeof(PauseMenu)) as PauseMenu;

            return myInstance;
        }
    }
}
