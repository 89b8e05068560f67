/*
 * Runs one game level built around four tuning stands, a set of control-panel buttons and a chain
 * of scripted animations. At a stand the player's body is switched off and that stand's camera is
 * on, so the mouse wheel moves that stand's frequency within 0–20, wrapping at the ends. When all
 * four frequencies sit within 2 of each other, an animation starts. While the body is on, a ray
 * from the screen centre finds colliders by name, shows a prompt in English or Russian, and acts
 * on Use. A coroutine polls animators every 0.3 s to lock or free movement, grant an achievement
 * and load the next level. Start restores progress from PlayerPrefs, and SaveGame writes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.Characters.FirstPerson; 
using UnityEngine.UI;


public class Level2Part1MainScript : MonoBehaviour 
{
	public GameObject KeyPad;
	public GameObject Player;
	public GameObject camera1;//Объекты ритуальных  камер
	public GameObject camera2;
	public GameObject camera3;
	public GameObject camera4;
	public GameObject gapAnimation;
	public GameObject radioOnly;//объекты интерфейса
	public GameObject radioOnly2;
	public GameObject radioOnly3;
	public GameObject canChange;
	public GameObject keys;//условные объекты
	public GameObject door;
	public GameObject Object6;
	public GameObject Level2FinalAnimation;
	public GameObject Radio;
	public GameObject TalkingAboutMonsterAnim;
	public GameObject endTrigger;//объекты анимации
	public GameObject RecordWithUSSR;
	public GameObject USSRWow;
	public GameObject object7;	
	public GameObject canvas;
	public GameObject saveImage;
	public Text playerText;

	
	public float frequency1;//частоты стоек 1-4
	public float frequency2;
	public float frequency3;
	public float frequency4;
	public AudioSource radiostation1;//основная станция
	public AudioSource radiostation2;//станции рандома стоек
	public AudioSource radiostation3;
	public AudioSource radiostation4;
	public AudioSource noise;
	
	/// <summary>
	/// Seconds between passes of CoroutineUpdate's loop.
	/// </summary>
	private float WaitSeconds = 0.3f; // задержка обновления
	/// <summary>
	/// Cleared at the top of every Update and set when Use leaves a stand. The raycast later in
	/// that same frame then skips the Object1–4 branches, so the press that exits a stand cannot
	/// re-enter one.
	/// </summary>
	public bool alreadyPressed;//если включён определённый фонограф, то другой включаться не будет
	public bool USSRWowBool;//анимация блока USSR
    public bool disableSaves;//отключить сохранения, используется для тестов
	
	public GameObject cameraForRay;//камера откуда будет идти Рэйкаст

	private bool saveAch;
	/// <summary>
	/// Found in OnEnable and may be null; it is checked before each use.
	/// </summary>
	private SteamStatsAndAchievements m_StatsAndAchievements;
	
	public GameObject ObjectToRotate;//влючаем вращение колёсиков в ритуальных стойках
	public AudioSource EnableControlPanel;//звук вкл и выкл в панель управления демоном
	public AudioSource DisableControlPanel;
	/// <summary>
	/// Three distinct values drawn once from ListOfControlPanelsIndex. Each is used as an index
	/// into both ListOfControlPanels and ListOfLapsToActivate, so it must be valid in both lists.
	/// They give the order in which panels must be pressed.
	/// </summary>
	public int RandomContollPasworld1;//рандом пароль в панель управления демоном
	public int RandomContollPasworld2;
	public int RandomContollPasworld3;
	/// <summary>
	/// Number of correct presses made so far, from 0 to 3. At 3, Object7 can be used.
	/// </summary>
	public float LevelOfContollPanel;//сколько нажато
	/// <summary>
	/// Press count left by the previous Use on a panel. If a press leaves the count equal to this,
	/// the press did not advance, and the sequence resets.
	/// </summary>
	public float LevelOfContollPanelB;//прошлой кнопки
	private void OnEnable( )
	{
		// Cache the SteamStatsAndAchievements object.
		m_StatsAndAchievements = FindObjectOfType(typeof(SteamStatsAndAchievements)) as SteamStatsAndAchievements;
	}
	/// <summary>
	/// Panels are matched by their position in this list, so the list order decides which panel
	/// each drawn value refers to.
	/// </summary>
	public List<GameObject> ListOfControlPanels = new List<GameObject>();
	public List<GameObject> ListOfLapsToActivate = new List<GameObject>();//кнопки иллюминации
	/// <summary>
	/// Three entries are removed when the order is drawn, so the list needs at least three entries.
	/// </summary>
	public List<int> ListOfControlPanelsIndex = new List<int>();//рандом рэйкаст
	/// <summary>
	/// While true, the next Update draws the panel order and then sets this false.
	/// </summary>
	public bool RandomStart = true;

	/// <summary>
	/// Makes sure `deaded` is cleared only once after object7's animation ends.
	/// </summary>
	private bool AnimDone;// чтобы небыло лишнего
	public GameObject IntroAnimation;//интро анимация
	public GameObject SpecificGTohide;//»—_предмет в заднем фоне убрать, чтоб анимацию было не видно
	public GameObject TutorialAdvice;
	public bool IntroSkiped;
	
	/// <summary>
	/// Each wheel tick sets the matching timer to 0.1. The wheel keeps spinning until the timer
	/// runs out, so one tick turns it for about 0.1 s instead of a single frame.
	/// </summary>
	float timetorotateswitcher = 0.1f;
	float timetorotateswitcherb = 0.1f;
	float timetorotateswitcher2 = 0.1f;
	// Использование									
	void Start () 
	{	
		Cursor.visible = false;
		// A value of 6 means the door sequence was already done. In any other case a save writes
		// 5, which also stores the door and Future flags if they are set and shows the save icon.
		if (PlayerPrefs.GetInt("NoiseMain") != 6)//если экшона ещё не было
		{
			SaveGame("NoiseMain", 5);
		}
		// The polling loop runs for the life of the component, every WaitSeconds.
		StartCoroutine(CoroutineUpdate()); 
		if (!disableSaves) 
		{
			if (PlayerPrefs.GetInt("CodeDoor1") == 1)//если код от двери верен, то откр.
			{
				// The keypad's door is the keypad's parent. A saved correct code unlocks it and
				// enables it.
				KeyPad.transform.parent.GetComponent<DoorScript>().closed = false;
				KeyPad.transform.parent.GetComponent<DoorScript>().doorEnable = true;
			}
			if (PlayerPrefs.GetInt("Future") == 1){			//если в будущее, то видно игроку
				USSRWowBool = true;
			}
			if (PlayerPrefs.GetInt("NoiseMain") == 6){			//если экшн был
				// Restores the state where the door sequence is finished: the door animator is
				// started near its end so the opening does not play again.
				object7.GetComponent<Animator>().enabled = true;
				if ((Radio != null) && Radio.activeInHierarchy){
					Radio.GetComponent<Radio>().RadioOn();
				}
				object7.GetComponent<Animator>().Play("Level2part1OpenDoor", 0, object7.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);//чтобы не анимировалось повторно
				// Renamed so the raycast's "Object7" branch no longer matches this object.
				object7.name = "object7used";
				// GameObject.Find returns only active objects, so "Intro" has to be active in the
				// scene at this point.
				GameObject.Find("Intro").SetActive(false);
				Player.transform.position = new Vector3 (66.988f, 0.611f, 51.18f);
				// If the player holds an item, the flashlight is sent to its "End" state, its
				// timer starts if its light is on, and the player's item-change coroutine runs.
				// The same block appears in the coroutine.
				if (Player.GetComponent<Player>().actItem)
				{
					Player.GetComponent<Player>().stateInfo2 = Player.GetComponent<Player>().flashlight.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
					if (!Player.GetComponent<Player>().stateInfo2.IsName("End"))
					{
						Player.GetComponent<Player>().flashlight.GetComponent<Animator>().SetBool("goEnd", true);
						if (Player.GetComponent<Player>().flashlight.GetComponent<Flashlight>().actLight && Player.GetComponent<Player>().flashlight.GetComponent<Flashlight>().actLight.enabled)
						{
							Player.GetComponent<Player>().flashlight.GetComponent<Flashlight>().TimerLaunch = true;
						}
						StartCoroutine(Player.GetComponent<Player>().WaitChangeItem());
					}
				}
			}			
		}
	}
	// Обновление кадров		
	void Update ()
	{		
		// The prompt is hidden at the start of each frame and shown again only if the ray is still
		// on an interactable, so it disappears as soon as the player looks away.
		playerText.enabled = false;
		// Once the save animation reaches normalizedTime 1, the shared canvas is hidden. The
		// raycast below can switch it back on in the same frame.
		if (!saveImage.active || (saveImage.GetComponent<Animator>().GetCurrentAnimatorStateInfo (0).normalizedTime >= 1))
		{
			canvas.SetActive (false);
			saveImage.SetActive (false);
		}
		if (RandomStart)
		{
			// A float in [0, Count−1] is rounded to an index. With Count = 5, values in [0, 0.5)
			// give 0 and values in [3.5, 4] give 4.
			int index1 = (int)Mathf.Round(Random.Range(0f, ListOfControlPanelsIndex.Count - 1f));
			RandomContollPasworld1 = ListOfControlPanelsIndex[index1];				
			// Removing the chosen entry stops a later draw from repeating it.
			ListOfControlPanelsIndex.RemoveAt(index1);				
			int index2 = (int)Mathf.Round(Random.Range(0f, ListOfControlPanelsIndex.Count - 1f));
			RandomContollPasworld2 = ListOfControlPanelsIndex[index2];				
			ListOfControlPanelsIndex.RemoveAt(index2);				
			int index3 = (int)Mathf.Round(Random.Range(0f, ListOfControlPanelsIndex.Count - 1f));
			RandomContollPasworld3 = ListOfControlPanelsIndex[index3];				
			ListOfControlPanelsIndex.RemoveAt(index3);				
			RandomStart = false;
		}
		alreadyPressed = false;//если включён определённый фонограф, то другой включаться не будет

		// Scrolling up turns the wheel backward and re-arms its timer. Scrolling down turns it
		// forward using the second timer.
		if ((Input.GetAxis ("Mouse ScrollWheel") > 0.01f) && (ObjectToRotate != null)) {
			ObjectToRotate.transform.Rotate (Vector3.back * Time.deltaTime * 400, Space.Self);
			timetorotateswitcher = timetorotateswitcherb;
		}
		if (timetorotateswitcher > 0 && (ObjectToRotate != null)) {
			ObjectToRotate.transform.Rotate (Vector3.back * Time.deltaTime * 400, Space.Self);
		}
		// Both timers count down whenever their own scroll direction is not active, so a stale
		// spin ends within 0.1 s.
		if (Input.GetAxis ("Mouse ScrollWheel") < 0.01f) {
			timetorotateswitcher -= Time.deltaTime;
		}
		if ((Input.GetAxis ("Mouse ScrollWheel") < -0.01f) && (ObjectToRotate != null)) {
			ObjectToRotate.transform.Rotate (Vector3.forward * Time.deltaTime * 400, Space.Self);
			timetorotateswitcher2 = timetorotateswitcherb;
		}
		if (timetorotateswitcher2 > 0 && (ObjectToRotate != null)) {
			ObjectToRotate.transform.Rotate (Vector3.forward * Time.deltaTime * 400, Space.Self);
		}			
		if (Input.GetAxis ("Mouse ScrollWheel") > -0.01f) {
			timetorotateswitcher2 -= Time.deltaTime;
		}

		// An active camera1 means the player is at stand 1. The camera2–4 blocks below repeat the
		// same logic for stands 2–4, with the roles of the frequencies swapped.
		if (camera1.active)
		{			 
			if (Time.timeScale != 0)//чтобы не менялась частота в играющей станции
			{
				// One wheel tick adds or subtracts the axis value, for example 0.1.
				frequency1 += Input.GetAxis("Mouse ScrollWheel");
			}
			// The value wraps: going below 0 jumps to 20, and going above 20 jumps to 0. For
			// example, 0 − 0.1 gives 20.
			if (frequency1 < 0)
			{
				frequency1 = 20;
			}
			if (frequency1 > 20)
			{
				frequency1 = 0;
			}
			// Noise starts at full volume. For each other stand within 2, noise becomes gap/2 and
			// that stand's station becomes (2 − gap)/2. For example, f1 = 10 and f2 = 11.5 give a
			// gap of 1.5, noise 0.75 and station2 0.25. When several stands are in range, the last
			// one checked sets the noise.
			noise.GetComponent<AudioSource>().volume = 1;
			if ((frequency1 - frequency2 < 2 && frequency1 - frequency2 >= 0) || (frequency2 - frequency1 < 2 && frequency2 - frequency1 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency1 - frequency2)/2;
				// A station's volume changes only inside this range, so it keeps its last value if
				// the gap grows past 2.
				radiostation2.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency1 - frequency2))/2;
			}
			if ((frequency1 - frequency3 < 2 && frequency1 - frequency3 >= 0) || (frequency3 - frequency1 < 2 && frequency3 - frequency1 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency1 - frequency3)/2;
				radiostation3.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency1 - frequency3))/2;
			}
			if ((frequency1 - frequency4 < 2 && frequency1 - frequency4 >= 0) || (frequency4 - frequency1 < 2 && frequency4 - frequency1 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency1 - frequency4)/2;
				radiostation4.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency1 - frequency4))/2;
			}
			
			// Leaving the stand turns off its camera and wheel, stops the noise, mutes all four
			// stations and turns the player's body back on.
			if (Input.GetButtonDown("Use") && (Time.timeScale != 0))
			{
				camera1.SetActive(false);
				ObjectToRotate = null;
				noise.GetComponent<AudioSource>().Stop();
				radiostation4.GetComponent<AudioSource>().volume = 0;
				radiostation3.GetComponent<AudioSource>().volume = 0;
				radiostation2.GetComponent<AudioSource>().volume = 0;
				radiostation1.GetComponent<AudioSource>().volume = 0;
				Player.SetActive(true);  
				alreadyPressed = true;
			}
			
			
		}
		// Stand 2: the same tuning as stand 1, with stations 1, 3 and 4 responding.
		if (camera2.active)
		{
			if (Time.timeScale != 0)//чтобы не менялась частота в играющей станции
			{
				frequency2 += Input.GetAxis("Mouse ScrollWheel");
			}
			if (frequency2 < 0)
			{
				frequency2 = 20;
			}
			if (frequency2 > 20)
			{
				frequency2 = 0;
			}
			noise.GetComponent<AudioSource>().volume = 1;
			if ((frequency2 - frequency1 < 2 && frequency2 - frequency1 >= 0) || (frequency1 - frequency2 < 2 && frequency1 - frequency2 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency2 - frequency1)/2;
				radiostation1.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency2 - frequency1))/2;
			}
			if ((frequency2 - frequency3 < 2 && frequency2 - frequency3 >= 0) || (frequency3 - frequency2 < 2 && frequency3 - frequency2 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency2 - frequency3)/2;
				radiostation3.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency2 - frequency3))/2;
			}
			if ((frequency2 - frequency4 < 2 && frequency2 - frequency4 >= 0) || (frequency4 - frequency2 < 2 && frequency4 - frequency2 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency2 - frequency4)/2;
				radiostation4.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency2 - frequency4))/2;
			}
			
			if (Input.GetButtonDown("Use") && (Time.timeScale != 0))
			{
				camera2.SetActive(false);
				ObjectToRotate = null;
				radiostation4.GetComponent<AudioSource>().volume = 0;
				radiostation3.GetComponent<AudioSource>().volume = 0;
				radiostation2.GetComponent<AudioSource>().volume = 0;
				radiostation1.GetComponent<AudioSource>().volume = 0;
				alreadyPressed = true;
				noise.GetComponent<AudioSource>().Stop();
				Player.SetActive(true);  
			}
		}
		// Stand 3: the same tuning, with stations 1, 2 and 4 responding.
		if (camera3.active)
		{
			if (Time.timeScale != 0)//чтобы не менялась частота в играющей станции
			{
				frequency3 += Input.GetAxis("Mouse ScrollWheel");
			}
			if (frequency3 < 0)
			{
				frequency3 = 20;
			}
			if (frequency3 > 20)
			{
				frequency3 = 0;		
			}
			noise.GetComponent<AudioSource>().volume = 1;
			if ((frequency3 - frequency2 < 2 && frequency3 - frequency2 >= 0) || (frequency2 - frequency3 < 2 && frequency2 - frequency3 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency3 - frequency2)/2;
				radiostation2.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency3 - frequency2))/2;
			}
			if ((frequency1 - frequency3 < 2 && frequency1 - frequency3 >= 0) || (frequency3 - frequency1 < 2 && frequency3 - frequency1 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency1 - frequency3)/2;
				radiostation1.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency1 - frequency3))/2;
			}
			if ((frequency4 - frequency3 < 2 && frequency4 - frequency3 >= 0) || (frequency3 - frequency4 < 2 && frequency3 - frequency4 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency4 - frequency3)/2;
				radiostation4.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency4 - frequency3))/2;
			}
			
			if (Input.GetButtonDown("Use") && (Time.timeScale != 0))
			{
				alreadyPressed = true; 
				radiostation4.GetComponent<AudioSource>().volume = 0;
				radiostation3.GetComponent<AudioSource>().volume = 0;
				radiostation2.GetComponent<AudioSource>().volume = 0;
				radiostation1.GetComponent<AudioSource>().volume = 0;
				camera3.SetActive(false);
				ObjectToRotate = null;
				noise.GetComponent<AudioSource>().Stop();
				Player.SetActive(true);  
			}
		}
		// Stand 4: the same tuning, with stations 1, 2 and 3 responding.
		if (camera4.active)
		{
			if (Time.timeScale != 0)//чтобы не менялась частота в играющей станции
			{
				frequency4 += Input.GetAxis("Mouse ScrollWheel");
			}
			if (frequency4 < 0)
			{
				frequency4 = 20;
			}
			if (frequency4 > 20)
			{
				frequency4 = 0;
			}
			noise.GetComponent<AudioSource>().volume = 1;
			if ((frequency4 - frequency2 < 2 && frequency4 - frequency2 >= 0) || (frequency2 - frequency4 < 2 && frequency2 - frequency4 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency4 - frequency2)/2;
				radiostation2.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency4 - frequency2))/2;
			}
			if ((frequency1 - frequency4 < 2 && frequency1 - frequency4 >= 0) || (frequency4 - frequency1 < 2 && frequency4 - frequency1 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency1 - frequency4)/2;
				radiostation1.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency1 - frequency4))/2;
			}
			if ((frequency4 - frequency3 < 2 && frequency4 - frequency3 >= 0) || (frequency3 - frequency4 < 2 && frequency3 - frequency4 >= 0))
			{
				noise.GetComponent<AudioSource>().volume = Mathf.Abs(frequency4 - frequency3)/2;
				radiostation3.GetComponent<AudioSource>().volume = (2 - Mathf.Abs(frequency4 - frequency3))/2;
			}
			
			if (Input.GetButtonDown("Use") && (Time.timeScale != 0))
			{
				alreadyPressed = true;  
				ObjectToRotate = null;
				radiostation4.GetComponent<AudioSource>().volume = 0;
				radiostation3.GetComponent<AudioSource>().volume = 0;
				radiostation2.GetComponent<AudioSource>().volume = 0;
				radiostation1.GetComponent<AudioSource>().volume = 0;
				camera4.SetActive(false);
				noise.GetComponent<AudioSource>().Stop();
				Player.SetActive(true);  
			}
			
		}
	
		//если фонографы будут меньше чем 2 единиц настроены, то анимация засветиться
		if ((gapAnimation.GetComponent<Animator>().enabled == false) && 
		    ((Mathf.Abs(frequency1 - frequency2) < 2 ) && ( Mathf.Abs(frequency1 - frequency3) < 2 ) && ( Mathf.Abs(frequency3 - frequency2) < 2)) && 
		    ((Mathf.Abs(frequency4 - frequency1) < 2 ) && ( Mathf.Abs(frequency4 - frequency2) < 2 ) && ( Mathf.Abs(frequency4 - frequency3) < 2)) )
		{
			// All six pairwise gaps must be under 2, for example 5, 6, 6.5 and 5.8. Wrapping is
			// not taken into account, so 19.5 and 0.5 count as 19 apart. The animator check makes
			// this fire once.
			gapAnimation.GetComponent<Animator>().enabled = true;
			if ((Radio != null) && Radio.activeInHierarchy){
				Radio.GetComponent<Radio>().RadioOn();
			}
		}
		
		//рэйкаст
		if (Player.active)
		{
			RaycastHit hit;
			Ray ray;
			// The ray starts from the centre of cameraForRay's viewport if that is set, and
			// otherwise from the player's child camera. It reaches 3 units.
			if (cameraForRay)
			{ 
				ray = cameraForRay.GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.5f, 0)); 
			}
			else 
			{
				ray = Player.GetComponentInChildren<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.5f, 0.5f)); 
			}
			
			
			Debug.DrawRay(ray.origin, ray.direction * 3, Color.blue);
			if (Physics.Raycast(ray, out hit, 3f)) 
			{
				
				// Using the keys plays their sound, unlocks the door and destroys the first active
				// object named "Object5".
				if (hit.collider.name == "Object5")
				{
					canvas.SetActive(true);
					playerText.enabled = true; 
					// The "english" pref picks the prompt language: 1 gives English and 0 gives
					// Russian. Any other value leaves the text unchanged. All prompts below follow
					// the same rule.
					if (PlayerPrefs.GetInt("english") == 1)
					{
						playerText.text = "Take keys";
					}
					if (PlayerPrefs.GetInt("english") == 0)
					{
						playerText.text = "Взять ключи";
					}
					if ((Input.GetButtonDown("Use")) && (Time.timeScale != 0))
					{
						keys.GetComponent<AudioSource>().Play();
						door.GetComponent<DoorScript>().closed = false;
						Destroy(GameObject.Find("Object5"));	
					}			
				}
				
				// Starts the final sequence. Player control and speed are switched off and the
				// radio is hidden. The coroutine loads the next level once the animations finish.
				if (hit.collider.name == "Object6")//панель управления демоном
				{
					canvas.SetActive(true);
					playerText.enabled = true; 
					if (PlayerPrefs.GetInt("english") == 1)
					{
						playerText.text = "Open";
					}
					if (PlayerPrefs.GetInt("english") == 0)
					{
						playerText.text = "Открыть";
					}
					if ((Input.GetButtonDown("Use")) && (Time.timeScale != 0))
					{
						Object6.SetActive(false);
						Level2FinalAnimation.SetActive(true);
						Player.GetComponent<Player>().enabled = false;
						Player.GetComponent<FirstPersonController>().m_RunSpeed = 0;	
						Player.GetComponent<FirstPersonController>().m_WalkSpeed = 0;	
						Radio.SetActive(false);
					}			
				}

				if (hit.collider.name == "ControlPannel")//панель управления демоном
				{
					playerText.enabled = true; 
					canvas.SetActive(true);
					if (PlayerPrefs.GetInt("english") == 1)
					{
						playerText.text = "Use";
					}
					if (PlayerPrefs.GetInt("english") == 0)
					{
						playerText.text = "Использовать";
					}
					if ((Input.GetButtonDown("Use")) && (Time.timeScale != 0))
					{
						// The panel's position in ListOfControlPanels must equal the value drawn
						// for the current step. The three values are distinct, so one press
						// advances at most one step.
						if ((RandomContollPasworld1 == ListOfControlPanels.IndexOf(hit.collider.gameObject)) && (LevelOfContollPanel == 0))
						{
							EnableControlPanel.Play();
							LevelOfContollPanel += 1;
							// The matching lamp glows white, and the pressed panel's first child
							// glows red at intensity 4.
							ListOfLapsToActivate[RandomContollPasworld1].gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color (1.0f, 1.0f, 1.0f));
							hit.collider.gameObject.transform.parent.transform.GetChild(0).gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color (4,0,0));
						}
						if ((RandomContollPasworld2 == ListOfControlPanels.IndexOf(hit.collider.gameObject)) && (LevelOfContollPanel == 1))
						{
							EnableControlPanel.Play();
							LevelOfContollPanel += 1;
							ListOfLapsToActivate[RandomContollPasworld2].gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color (1.0f, 1.0f, 1.0f));
							hit.collider.gameObject.transform.parent.transform.GetChild(0).gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color (4,0,0));
						}
						if ((RandomContollPasworld3 == ListOfControlPanels.IndexOf(hit.collider.gameObject)) && (LevelOfContollPanel == 2))
						{
							EnableControlPanel.Play();
							LevelOfContollPanel += 1;
							ListOfLapsToActivate[RandomContollPasworld3].gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color (1.0f, 1.0f, 1.0f));
							hit.collider.gameObject.transform.parent.transform.GetChild(0).gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color (4,0,0));
						}
						// A press that did not advance resets everything. For example, at count 1
						// a wrong panel leaves the count at 1, equal to the previous value, so the
						// count drops to 0. At count 3 any further press also resets it.
						if (LevelOfContollPanel == LevelOfContollPanelB)
						{
							DisableControlPanel.Play();
							LevelOfContollPanel = 0;
							// The three chosen lamps are made active and their glow is set to
							// zero.
							ListOfLapsToActivate[RandomContollPasworld1].gameObject.SetActive(true);
							ListOfLapsToActivate[RandomContollPasworld2].gameObject.SetActive(true);
							ListOfLapsToActivate[RandomContollPasworld3].gameObject.SetActive(true);
							ListOfLapsToActivate[RandomContollPasworld1].gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color (0.0f, 0.0f, 0.0f));
							ListOfLapsToActivate[RandomContollPasworld2].gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color (0.0f, 0.0f, 0.0f));
							ListOfLapsToActivate[RandomContollPasworld3].gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color (0.0f, 0.0f, 0.0f));
							// Every panel's first child has its glow cleared, whichever panels
							// were lit.
							for (int i = 0; ListOfControlPanels.Count > i; i++)//зачем что-то вращать когда можно всё сбросить
							{
								ListOfControlPanels[i].transform.parent.transform.GetChild(0).gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color (0.0f, 0.0f, 0.0f));
							}
						}
						LevelOfContollPanelB = LevelOfContollPanel;
						print( LevelOfContollPanel );
						// At count 3 the panel's grandparent plays its sound. On any other press
						// that sound stops.
						if (LevelOfContollPanel == 3)
						{
							hit.collider.gameObject.transform.parent.parent.GetComponent<AudioSource>().Play();
						}
						else
						{
							hit.collider.gameObject.transform.parent.parent.GetComponent<AudioSource>().Stop();
						}
					}			
				}
				// Using a stand stores the object to spin, starts the noise and switches from the
				// player's body to the stand camera. Because the body is off, the raycast is
				// skipped while at the stand.
				if (hit.collider.name == "Object1")
				{
					playerText.enabled = true; 
					canvas.SetActive(true);
					if (PlayerPrefs.GetInt("english") == 1)
					{
						playerText.text = "Use";
					}
					if (PlayerPrefs.GetInt("english") == 0)
					{
						playerText.text = "Использовать";
					}
					if ((!alreadyPressed) && (Input.GetButtonDown("Use")) && (Time.timeScale != 0))
					{
						ObjectToRotate = hit.collider.gameObject.GetComponent<UseMeBaby>().Obj1;
						noise.GetComponent<AudioSource>().Play();
						Player.SetActive(false);  
						camera1.SetActive(true);
						canvas.SetActive(false);
					}
				}
				if (hit.collider.name == "Object2")
				{
					playerText.enabled = true; 
					canvas.SetActive(true);
					if (PlayerPrefs.GetInt("english") == 1)
					{
						playerText.text = "Use";
					}
					if (PlayerPrefs.GetInt("english") == 0)
					{
						playerText.text = "Использовать";
					}
					if ((!alreadyPressed) && (Input.GetButtonDown("Use")) && (Time.timeScale != 0))
					{
						noise.GetComponent<AudioSource>().Play();
						ObjectToRotate = hit.collider.gameObject.GetComponent<UseMeBaby>().Obj1;
						Player.SetActive(false);  
						camera2.SetActive(true);
						canvas.SetActive(false);
					}
				}
				if (hit.collider.name == "Object3")
				{
					playerText.enabled = true; 
					canvas.SetActive(true);
					if (PlayerPrefs.GetInt("english") == 1)
					{
						playerText.text = "Use";
					}
					if (PlayerPrefs.GetInt("english") == 0)
					{
						playerText.text = "Использовать";
					}
					if ((!alreadyPressed) && (Input.GetButtonDown("Use")) && (Time.timeScale != 0))
					{
						noise.GetComponent<AudioSource>().Play();
						ObjectToRotate = hit.collider.gameObject.GetComponent<UseMeBaby>().Obj1;
						Player.SetActive(false);  
						camera3.SetActive(true);
						canvas.SetActive(false);
					}
				}
				if (hit.collider.name == "Object4")
				{
					playerText.enabled = true; 
					canvas.SetActive(true);
					if (PlayerPrefs.GetInt("english") == 1)
					{
						playerText.text = "Use";
					}
					if (PlayerPrefs.GetInt("english") == 0)
					{
						playerText.text = "Использовать";
					}
					if ((!alreadyPressed) && (Input.GetButtonDown("Use")) && (Time.timeScale != 0))
					{
						noise.GetComponent<AudioSource>().Play();
						ObjectToRotate = hit.collider.gameObject.GetComponent<UseMeBaby>().Obj1;
						Player.SetActive(false);  
						camera4.SetActive(true);
						canvas.SetActive(false);
					}
				}
				
				// Without three correct panel presses, only the "No electricity" prompt appears.
				if (hit.collider.name == "Object7")
				{
					if (LevelOfContollPanel == 3)
					{
						canvas.SetActive(true);
						playerText.enabled = true; 
						if (PlayerPrefs.GetInt("english") == 1)
						{
							playerText.text = "Use";
						}
						if (PlayerPrefs.GetInt("english") == 0)
						{
							playerText.text = "Использовать";
						}
						if ((!alreadyPressed) && (Input.GetButtonDown("Use")) && (Time.timeScale != 0))
						{
							// Starting the animator begins the door animation. The coroutine
							// freezes movement until it ends, and the rename stops this branch
							// from matching again.
							hit.collider.GetComponent<Animator>().enabled = true;
							if ((Radio != null) && Radio.activeInHierarchy){
								Radio.GetComponent<Radio>().RadioOn();
							}
							hit.collider.name = "Object7Used";
						}
					}
					else
					{
						playerText.enabled = true; 
						canvas.SetActive(true);
						if (PlayerPrefs.GetInt("english") == 1)
						{
							playerText.text = "No electricity";
						}
						if (PlayerPrefs.GetInt("english") == 0)
						{
							playerText.text = "Нет электричества";
						}
					}
				}
			}	
		}
		// Once the intro animation passes 59%, the radio can be changed and the tutorial hint
		// appears. Change or OnOff then skips the intro.
		if ((IntroAnimation.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.59f) && (!IntroSkiped))
		{
			canChange.GetComponent<Radio>().canChange = true;
			TutorialAdvice.SetActive(true);
			if (Input.GetButtonDown("Change") || Input.GetButtonDown("OnOff"))
			{
				if (Time.timeScale != 0)
				{
					IntroAnimation.SetActive(false);
					SpecificGTohide.SetActive(false);
					SkipTutorial();
					TutorialAdvice.SetActive(false);
					IntroSkiped = true;
				}
			}			
		}		
	}//конец Update
	
	/// <summary>
	/// Loops with no exit condition, and each pass waits WaitSeconds, so all of these animator
	/// checks run about three times a second instead of every frame.
	/// </summary>
	IEnumerator CoroutineUpdate ()
	{		
		while (true)
		{
			// When the record animation passes 85%, this runs once: the flag is set (a later
			// SaveGame stores it as "Future"), the animation starts, the radio turns on and
			// achievement progress is stored.
			if (!USSRWowBool)
			{
				if (RecordWithUSSR.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.85f)
				{
					USSRWowBool = true;
					USSRWow.GetComponent<Animator>().enabled = true;
					if ((Radio != null) && Radio.activeInHierarchy){
						Radio.GetComponent<Radio>().RadioOn();
					}

					if (m_StatsAndAchievements != null) {
						m_StatsAndAchievements.ChangeAchive(5, 1);
						// Store the changes to steam.
						m_StatsAndAchievements.StoreStats ();
					}
				}
			}
			// While any radio-only UI is shown early in the intro (up to 50%), the player is
			// marked as not alive, the radio is locked at frequency 0 and speed is set to 1. Any
			// held item is put away.
			if (radioOnly.active || radioOnly2.active || radioOnly3.active)
			{	
				if (!Player.GetComponent<Player>().deaded)//изначально мертв
				{//если в начале игры, игрок сидит на месте, если взят фонограф, то не нужен этот ход
					if (IntroAnimation.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5f)
					{
						Player.GetComponent<Player>().deaded = true;
						canChange.GetComponent<Radio>().canChange = false;
						canChange.GetComponent<Radio>().frequency = 0;
						Player.GetComponent<FirstPersonController>().m_WalkSpeed = 1;
						Player.GetComponent<FirstPersonController>().m_RunSpeed = 1;
					}
					if (Player.GetComponent<Player>().actItem)
					{
						Player.GetComponent<Player>().stateInfo2 = Player.GetComponent<Player>().flashlight.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
						if (!Player.GetComponent<Player>().stateInfo2.IsName("End"))
						{
							Player.GetComponent<Player>().flashlight.GetComponent<Animator>().SetBool("goEnd", true);
							if (Player.GetComponent<Player>().flashlight.GetComponent<Flashlight>().actLight && Player.GetComponent<Player>().flashlight.GetComponent<Flashlight>().actLight.enabled)
							{
								Player.GetComponent<Player>().flashlight.GetComponent<Flashlight>().TimerLaunch = true;
							}
							StartCoroutine(Player.GetComponent<Player>().WaitChangeItem());
						}
					}
				}
			}
			// With all radio-only UIs hidden, the player is freed and normal speeds of 3.25 walk
			// and 5.2 run are restored, unless the final animation is running. Past 90% of the
			// intro it counts as skipped.
			if (!radioOnly.active && !radioOnly2.active && !radioOnly3.active)
			{
				Player.GetComponent<Player>().deaded = false;
				TutorialAdvice.SetActive(false);
				canChange.GetComponent<Radio>().canChange = true;
				if (!Level2FinalAnimation.active)
				{
					Player.GetComponent<FirstPersonController>().m_WalkSpeed = 3.25f;
					Player.GetComponent<FirstPersonController>().m_RunSpeed = 5.2f;
				}
				if (IntroAnimation.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f)
				{
					IntroSkiped = true;
				}					
			}

			//если сработала анимация, то нельзя двигаться
			if (object7.GetComponent<Animator>().enabled){
				// This check runs after the speed restore above, so while object7's animation is
				// below normalizedTime 1, the speeds are set back to 0 on each pass.
				if (object7.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
				{
					Player.GetComponent<FirstPersonController>().m_WalkSpeed = 0;
					Player.GetComponent<FirstPersonController>().m_RunSpeed = 0;
				}
				else
				{
						//После конца, если восстановились
					if (!AnimDone)
					{
						Player.GetComponent<Player>().deaded = false;
						AnimDone = true;
					}
				}
			}
			
			//конечная анимация
			if (Level2FinalAnimation.active)
			{
				// The level loads only after both the final animation and the monster-talk
				// animation have finished.
				if (Level2FinalAnimation.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
				{
					if (TalkingAboutMonsterAnim.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
					{
						Loading("level2");
					}
				}
			}
			yield return new WaitForSeconds(WaitSeconds);
		}
	}//конец корутины

	/// <summary>
	/// Frees the player right away with the same speeds the coroutine uses. Radio changes are
	/// locked, and the intro is marked skipped.
	/// </summary>
	public void SkipTutorial()
	{
		Player.GetComponent<Player>().deaded = false;
		canChange.GetComponent<Radio>().canChange = false;
		Player.GetComponent<FirstPersonController>().m_WalkSpeed = 3.25f;
		Player.GetComponent<FirstPersonController>().m_RunSpeed = 5.2f;
		IntroSkiped = true;
	}

	//ссылка на сохранения, при смерти ссылаемся на них как есть
	public void SaveGame(string key, int value)
	{
		// The door flag and the "Future" flag are written along with any key, so every save
		// carries them.
		if (KeyPad.GetComponent<KeypadScript>().doorScriptOpen.doorEnable)
		{
			PlayerPrefs.SetInt("CodeDoor1", 1);
		}
		if (USSRWowBool)
		{
			PlayerPrefs.SetInt("Future", 1);
		}		
		PlayerPrefs.SetInt(key, value);
		canvas.SetActive(true);
		saveImage.SetActive(true);			
		// The "Save" state restarts from 0, and Update hides the canvas once it finishes.
		saveImage.GetComponent<Animator>().Play("Save", 0, 0);
	}

	void Loading(string levelName)
	{
		Cursor.visible = false;
		// Turning the component off stops Update before LoadScreen.Instance takes over the
		// loading.
		enabled = false;
		LoadScreen.Instance.FakeLoading (levelName);
	}
}
