/*
 * Runs the first level: Start restores saved progress from PlayerPrefs, Update drives two
 * radio-tuning tutorials and the look-at-and-press-Use interactions, and a coroutine polls slower
 * world state. Progress goes through one integer key, "NoiseMain" (1, 2 or 3 for the checkpoint
 * reached), plus flags ("Telephone", "KeysForTelephone", "Zapis") and a "PastObj" string owned by
 * the MainObjectSwitch on the same GameObject. SaveGame writes the checkpoint and also records
 * those flags from the current scene. Objects are found by their GameObject names, so renaming or
 * destroying a scene object is how an interaction is marked as done. When the final object becomes
 * active, the coroutine clears "PastObj" and loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FirstLevelMainScript : MonoBehaviour {

	/// <summary>
	/// Must carry both a FirstPersonController and a Player component; setting the controller's
	/// walk and run speeds to 0 is how the player is frozen during tutorials, the phone call and
	/// the ending.
	/// </summary>
	public GameObject player;
    /// <summary>
    /// Flashlight object; hidden in Start and turned on by the coroutine once ActivateFonar is
    /// active.
    /// </summary>
    public GameObject fonar;
    public GameObject ActivateFonar;
    public GameObject Trigger1;
    public GameObject Trigger2;
    public GameObject Trigger3;
    public GameObject Trigger4;
    public GameObject Trigger5;
    public GameObject canvas;
    public GameObject door;
    public GameObject keysAudio;
    public GameObject sparks;
    public GameObject explosion;
    public GameObject oldZil;
    public GameObject ThirdObject;
    public GameObject Radio;
    public GameObject Level1FinalAnimation;
    public GameObject FifthObject;
    public GameObject final;
    public GameObject door2;
    public GameObject TelephoneAnimation;
    public GameObject telephoneCheker;
    public AudioSource radiostationSound;
    public AudioSource radiostationSound2;
    public AudioSource Nature_sound;
    public bool checkPoint1;
    public GameObject playerText;
    public GameObject saveImage;
    public bool inside;
    public bool disableSaves;
    public GameObject cameraForRay;
    /// <summary>
    /// Length of the interaction ray, in world units.
    /// </summary>
    public float operDistance = 3f;
    /// <summary>
    /// Period of CoroutineUpdate; 0.3 s means its checks run about three times a second rather than
    /// every frame.
    /// </summary>
    private float WaitSeconds = 0.3f;

    /// <summary>
    /// Each flag makes its achievement call happen at most once per session, while StoreStats still
    /// runs on every press.
    /// </summary>
    private bool saveAch;
    private bool saveAch2;
    private bool saveAch3;
    private bool saveAch4;


    private bool Target1;
    private bool Target2;
    private bool Target3;
    private bool Target4;
    private bool Target5;
    private bool Target6;
    private bool Target7;

    /// <summary>
    /// Set in OnEnable, which runs before Start and Update; the interaction branches call it
    /// without a null check, so such an object must exist in the scene.
    /// </summary>
    SteamStatsAndAchievements m_StatsAndAchievements;
    void OnEnable()
    {
        m_StatsAndAchievements = FindObjectOfType(typeof(SteamStatsAndAchievements)) as SteamStatsAndAchievements;
    }


    /// <summary>
    /// Speeds read in Start; the code that unfreezes the player writes the fixed values 3.25 and
    /// 5.2 instead of these.
    /// </summary>
    public float SavedSpeedWalk;
    public float SavedSpeedRun;
    public Camera CameraG;
    public GameObject IntroLevel1;
    [Space(40)]
    public GameObject TutorialSphere;
    public bool FirstTutorialCall;
    public bool TutorialAccepted;
    public GameObject CanvasTutorial_1;
    public GameObject Text1Tutorial_1;
    public GameObject Text2Tutorial_1;
    public GameObject Text21Tutorial_1;
    public GameObject Text3Tutorial_1;
    public GameObject Text4Tutorial_1;
    [Space(40)]
    public GameObject TutorialSphereRadioSignal;
    public bool SecondTutorialCall2;
    public bool Tutorial2Accepted;
    public GameObject CanvasTutorial_2;
    public GameObject Text1Tutorial_2;
    public GameObject Text2Tutorial_2;
    public GameObject Text21Tutorial_2;
    public GameObject Text3Tutorial_2;
    public GameObject Text4Tutorial_2;
    public GameObject Text5Tutorial_2;
    [Space(30)]
    public bool TutorialActivated = true;
    /// <summary>
    /// Radius around TutorialSphereRadioSignal that starts tutorial 2; the message timer raises it
    /// to 9999 so distance no longer matters.
    /// </summary>
    public float DistancaToActivateTutorial2 = 20;
    public float TimeBeforeFirstTutorialMassegeDisapear = 9;
    public float TimeBeforeFirstTutorialMassegeDisapear2 = 9;
    /// <summary>
    /// Seconds counted down only while TutorialMassageTimerActivation is set, which happens when
    /// tutorial 2 is accepted.
    /// </summary>
    public float TimerToActivateMassage = 120;
    MainObjectSwitch mainObjectSwitch;
    float DistToGap;
    public AudioSource DisableIntroWhenTutorialOver;
    public GameObject TutorialMassage;
    public bool TutorialMassageActivated;
    public bool TutorialMassageTimerActivation;
    public float DistanceToTutorialSphere;
    public float DistanceToTutorialSphere2;
    /// <summary>
    /// Caches components and stores the player's speeds, then disables Player control and the
    /// flashlight until the coroutine enables them. Unless saves are disabled, it restores
    /// progress. The "NoiseMain" blocks are cumulative: a value of 2 runs the first block (triggers
    /// destroyed, tutorials off, radio on) and the second (door opened, SecondObject removed), but
    /// teleports only to the checkpoint-2 position, because each teleport tests for its exact
    /// value.
    /// </summary>
    void Start ()
    {
        mainObjectSwitch = GetComponent<MainObjectSwitch>();
        SavedSpeedWalk = player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_WalkSpeed;
        SavedSpeedRun = player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed;
        player.GetComponent<Player>().enabled = false;
        fonar.SetActive(false);
        Cursor.visible = false;
        if (disableSaves == false)
        {
            if (PlayerPrefs.GetInt("Zapis")==1)
            {
                // Renaming rather than destroying stops the ray branch from matching it, and
                // SaveGame's Find("FirstObject") then fails, so "Zapis" stays 1 on later saves.
                GameObject.Find("FirstObject").name = "FirstObjectUsed";
                Target1 = true;
            }

            if (PlayerPrefs.GetInt("Telephone")==1)
            {
                Target2 = true;
                telephoneCheker.SetActive(true);
                TelephoneAnimation.GetComponent<Animator>().enabled = true;
                // Jumps into the telephone clip by an offset taken from the current state's length
                // instead of starting at 0; with the Animator enabled, the coroutine's telephone
                // check unfreezes the player once normalizedTime reaches 1.
                TelephoneAnimation.GetComponent<Animator>().Play("Level1TelephoneAnimation", 0, TelephoneAnimation.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
                // The call was already answered, so the phone's collider is turned off and the ray
                // can no longer hit it.
                GameObject.Find("SeventhObject").GetComponent<Collider>().enabled = false;
            }
            if (PlayerPrefs.GetInt("KeysForTelephone")==1)
            {
                // Mirrors the SixthObject pickup: the keys are gone and door2 is unlocked.
                Destroy(GameObject.Find("SixthObject"));
                door2.GetComponent<DoorScript>().closed = false;
            }
            // Any checkpoint means the intro and both tutorials are past, so the triggers, intro
            // and tutorial flags are cleared and the player gets control and the radio at once.
            if (PlayerPrefs.GetInt("NoiseMain") == 1 || PlayerPrefs.GetInt("NoiseMain") == 2 || PlayerPrefs.GetInt("NoiseMain") == 3)
            {
                checkPoint1 = true;
                Destroy(Trigger1);
                Destroy(Trigger2);
                Destroy(Trigger3);
                TutorialActivated = false;
                FirstTutorialCall = false;
                SecondTutorialCall2 = false;
                // GameObject.Find only returns active objects, so this depends on "Intro" still
                // being active at Start.
                GameObject.Find("Intro").SetActive(false);

                player.GetComponent<Player>().enabled = true;
                Radio.SetActive(true);
                if(PlayerPrefs.GetInt("NoiseMain") == 1)
                    player.transform.position = new Vector3(158.49f,51.193f,346.84f);
            }
            if (PlayerPrefs.GetInt("NoiseMain") == 2 || PlayerPrefs.GetInt("NoiseMain") == 3)
            {
                door.GetComponent<DoorScript>().closed = false;
                Destroy(GameObject.Find("SecondObject"));
                if (PlayerPrefs.GetInt("NoiseMain") == 2)
                    player.transform.position = new Vector3(142.293f, 56.657f, 503.165f);
            }
            if (PlayerPrefs.GetInt("NoiseMain") == 3)
            {
                sparks.SetActive(true);
                Target3 = true;
                Destroy(GameObject.Find("ThirdObject"));
                player.transform.position = new Vector3(145.108f, 47.511f, 375.941f);
            }
            // With no stored key the empty default is passed, so MainObjectSwitch gets an empty
            // string on a fresh game.
            mainObjectSwitch.LoadPastObj(PlayerPrefs.GetString("PastObj", string.Empty));
        }
        // Started after the restore so checkPoint1 is already true when Trigger3 was destroyed
        // above, which keeps checkpoint 1 from being saved over a later one.
        StartCoroutine(CoroutineUpdate());
    }

    /// <summary>
    /// Per frame: the message timer, the two tutorials, nature volume, the save-icon canvas and the
    /// interaction ray, in that order.
    /// </summary>
    void Update () {
        if(TutorialMassageTimerActivation)
        {
            // Example: starting at 120, after 120 s of frames the value drops below 0 and the
            // radius becomes 9999 once, guarded by TutorialMassageActivated.
            TimerToActivateMassage -= Time.deltaTime;
            if(TimerToActivateMassage<0 && !TutorialMassageActivated)
            {
                DistancaToActivateTutorial2 = 9999;
                TutorialMassageActivated = true;
            }
        }
        //Tutorial 
        if (TutorialActivated)
        {
            // Unity's overloaded comparison treats a destroyed sphere as null, so this also skips
            // the tutorial once the sphere is gone.
            if((TutorialSphere != null))
            {
                DistanceToTutorialSphere = Vector3.Distance(player.transform.position, TutorialSphere.transform.position);
                // From 4 units out the radio frequency is held at 0 each frame, so tuning for the
                // tutorial always starts from 0.
                if(DistanceToTutorialSphere < 4 && FirstTutorialCall == false)
                {
                    Radio.GetComponent<Radio>().frequency = 0;
                }
                // At 1.5 units tutorial 1 opens, the player is frozen, and FirstTutorialCall locks
                // this out from firing again.
                if (DistanceToTutorialSphere < 1.5f && FirstTutorialCall == false)
                {
                    CanvasTutorial_1.SetActive(true);
                    Text1Tutorial_1.SetActive(true);
                    player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = 0;
                    player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_WalkSpeed = 0;
                    FirstTutorialCall = true;
                    Radio.GetComponent<Radio>().frequency = 0;
                }
            }

            // While tutorial 1 is open, the intro overlay is hidden and its Animator paused every
            // frame. After the 9 s countdown, exactly one text is chosen from the radio state:
            // Text2 when the radio object is inactive, Text21 when it is switched off, Text3 when
            // tuned outside ±1.6 of station 6, and Text4 inside it.
            if (TutorialAccepted == false && FirstTutorialCall)
            {
                IntroLevel1.GetComponent<CanvasGroup>().alpha = 0;
                IntroLevel1.GetComponent<Animator>().speed = 0;
                TimeBeforeFirstTutorialMassegeDisapear -= Time.deltaTime;
                if (TimeBeforeFirstTutorialMassegeDisapear<0)
                {
                    if(Radio.activeInHierarchy)
                    {
                        if(Radio.GetComponent<Radio>().RadioStatus)
                        {
                            // Example: with station 6 at 100, a frequency of 98.0 shows Text3 and
                            // 99.0 shows Text4. At exactly 98.4 or 101.6 neither strict test
                            // matches, so the texts shown last frame stay.
                            if ((Radio.GetComponent<Radio>().frequency < Radio.GetComponent<Radio>().radiostationfrequency[6] - 1.6f) || (Radio.GetComponent<Radio>().frequency > Radio.GetComponent<Radio>().radiostationfrequency[6] + 1.6f))
                            {
                                Text1Tutorial_1.SetActive(false);
                                Text2Tutorial_1.SetActive(false);
                                Text3Tutorial_1.SetActive(true);
                                Text4Tutorial_1.SetActive(false);
                                Text21Tutorial_1.SetActive(false);
                            }
                            if ((Radio.GetComponent<Radio>().frequency > Radio.GetComponent<Radio>().radiostationfrequency[6] - 1.6f) && (Radio.GetComponent<Radio>().frequency < Radio.GetComponent<Radio>().radiostationfrequency[6] + 1.6f))
                            {
                                Text1Tutorial_1.SetActive(false);
                                Text2Tutorial_1.SetActive(false);
                                Text3Tutorial_1.SetActive(false);
                                Text21Tutorial_1.SetActive(false);
                                Text4Tutorial_1.SetActive(true);
                               
                                {
                                    // Requiring a non-zero timeScale ignores Use presses while the
                                    // game is paused.
                                    if (Input.GetButtonDown("Use") && Time.timeScale != 0)
                                    {
                                        print("Tutorial 1 Complete");
                                        // Unfreezes with the fixed speeds and brings the intro
                                        // overlay back at full alpha and normal animation speed.
                                        player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_WalkSpeed = 3.25f;
                                        player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = 5.2f;
                                        TutorialAccepted = true;
                                        CanvasTutorial_1.SetActive(false);
                                        IntroLevel1.GetComponent<CanvasGroup>().alpha = 1;
                                        IntroLevel1.GetComponent<Animator>().speed = 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            Text1Tutorial_1.SetActive(false);
                            Text2Tutorial_1.SetActive(false);
                            Text21Tutorial_1.SetActive(true);
                            Text3Tutorial_1.SetActive(false);
                            Text4Tutorial_1.SetActive(false);
                        }
                    }
                    else
                    {
                        Text1Tutorial_1.SetActive(false);
                        Text2Tutorial_1.SetActive(true);
                        Text21Tutorial_1.SetActive(false);
                        Text3Tutorial_1.SetActive(false);
                        Text4Tutorial_1.SetActive(false);
                    }
                }
            }

            // Tutorial 2 opens only while the signal sphere is active, the player is inside
            // DistancaToActivateTutorial2, and FirstTutorialCall is still false;
            // SecondTutorialCall2 then keeps it from opening twice.
            if (TutorialSphereRadioSignal != null)
            {
                if(TutorialSphereRadioSignal.activeInHierarchy)
                {
                    if(SecondTutorialCall2 == false)
                    {
                        DistanceToTutorialSphere2 = Vector3.Distance(player.transform.position, TutorialSphereRadioSignal.transform.position);
                        if(DistanceToTutorialSphere2 < DistancaToActivateTutorial2 && FirstTutorialCall == false)
                        {
                            IntroLevel1.GetComponent<Animator>().speed = 0;
                            IntroLevel1.GetComponent<CanvasGroup>().alpha = 0;

                            CanvasTutorial_2.SetActive(true);
                            Text1Tutorial_2.SetActive(true);
                            player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = 0;
                            player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_WalkSpeed = 0;
                            SecondTutorialCall2 = true;
                            Radio.GetComponent<Radio>().frequency = 0;
                        }
                    }
                    if(Tutorial2Accepted == false && SecondTutorialCall2)
                    {
                        // Set every frame while tutorial 2 is pending; the coroutine reacts to it
                        // by enabling Player control and the flashlight.
                        ActivateFonar.SetActive(true);
                        TimeBeforeFirstTutorialMassegeDisapear2 -= Time.deltaTime;
                        if (TimeBeforeFirstTutorialMassegeDisapear2 < 0)
                        {
                            if (Radio.activeInHierarchy)
                            {
                                if (Radio.GetComponent<Radio>().RadioStatus)
                                {
                                    // Same selection as tutorial 1, but against station 1 with a
                                    // ±2.0 window. Inside the window Text4 shows, and only when
                                    // that station's AudioSource volume is above 0.75 does Text5
                                    // replace it and Use become accepted.
                                    if ((Radio.GetComponent<Radio>().frequency < Radio.GetComponent<Radio>().radiostationfrequency[1] - 2.0f) || (Radio.GetComponent<Radio>().frequency > Radio.GetComponent<Radio>().radiostationfrequency[1] + 2.0f))
                                    {
                                        Text1Tutorial_2.SetActive(false);
                                        Text2Tutorial_2.SetActive(false);
                                        Text3Tutorial_2.SetActive(true);
                                        Text4Tutorial_2.SetActive(false);
                                        Text21Tutorial_2.SetActive(false);
                                        Text5Tutorial_2.SetActive(false);
                                    }
                                    if ((Radio.GetComponent<Radio>().frequency > Radio.GetComponent<Radio>().radiostationfrequency[1] - 2.0f) && (Radio.GetComponent<Radio>().frequency < Radio.GetComponent<Radio>().radiostationfrequency[1] + 2.0f))
                                    {
                                        Text1Tutorial_2.SetActive(false);
                                        Text2Tutorial_2.SetActive(false);
                                        Text3Tutorial_2.SetActive(false);
                                        Text21Tutorial_2.SetActive(false);
                                        Text4Tutorial_2.SetActive(true);
                                        Text5Tutorial_2.SetActive(false);
                                        // Example: station 1 at 50 and frequency 51.5 is inside
                                        // 48..52, but a volume of 0.6 keeps Text4 up and Use does
                                        // nothing until the volume rises past 0.75.
                                        if (Radio.GetComponent<Radio>().radiostation[1].volume > 0.75f)
                                        {
                                            Text1Tutorial_2.SetActive(false);
                                            Text2Tutorial_2.SetActive(false);
                                            Text3Tutorial_2.SetActive(false);
                                            Text21Tutorial_2.SetActive(false);
                                            Text4Tutorial_2.SetActive(false);
                                            Text5Tutorial_2.SetActive(true);
                                            if (Input.GetButtonDown("Use") && Time.timeScale != 0)
                                            {
                                                print("Tutorial 2 Complete");
                                                // Accepting tutorial 2 stops the intro audio,
                                                // restores movement and the overlay, and starts the
                                                // message countdown.
                                                DisableIntroWhenTutorialOver.Stop();
                                                player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_WalkSpeed = 3.25f;
                                                player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = 5.2f;
                                                Tutorial2Accepted = true;
                                                CanvasTutorial_2.SetActive(false);
                                                IntroLevel1.GetComponent<CanvasGroup>().alpha = 1;
                                                IntroLevel1.GetComponent<Animator>().speed = 1;
                                                TutorialMassageTimerActivation = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    Text1Tutorial_2.SetActive(false);
                                    Text2Tutorial_2.SetActive(false);
                                    Text21Tutorial_2.SetActive(true);
                                    Text3Tutorial_2.SetActive(false);
                                    Text4Tutorial_2.SetActive(false);
                                    Text5Tutorial_2.SetActive(false);
                                }
                            }
                            else
                            {
                                Text1Tutorial_2.SetActive(false);
                                Text2Tutorial_2.SetActive(true);
                                Text21Tutorial_2.SetActive(false);
                                Text3Tutorial_2.SetActive(false);
                                Text4Tutorial_2.SetActive(false);
                                Text5Tutorial_2.SetActive(false);
                            }
                        }
                    }
                }
            }

        }

        // Indoors the nature sound is lowered to 0.1 only while it is playing; outdoors it is set
        // back to full volume every frame.
        if (inside)
		{
			if (Nature_sound.GetComponent<AudioSource>().isPlaying)
				Nature_sound.GetComponent<AudioSource>().volume = .1f;
		}
		else
			Nature_sound.GetComponent<AudioSource>().volume = 1f;

		// The prompt is hidden each frame and only the ray branches below show it again, so it
		// vanishes the frame the ray leaves an object.
		playerText.SetActive(false);

		// The canvas is closed once the save icon is inactive or its animation has played through
		// (normalizedTime >= 1). SaveGame restarts that animation at 0, so the canvas stays up for
		// one playback; a ray branch later in this frame can still reopen it.
		if(!saveImage.active || saveImage.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
		{	
			canvas.SetActive(false);
			saveImage.SetActive(false);
		}

		// The ray goes through the viewport centre (0.5, 0.5) of cameraForRay if assigned, else
		// CameraG. In VR it always uses CameraG at 0.3 height, slightly below centre, overriding
		// cameraForRay.
		RaycastHit hit;
		Ray ray;
		if (cameraForRay)
			ray = cameraForRay.GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		else
			ray = CameraG.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		if (UnityEngine.VR.VRSettings.enabled)
			ray = CameraG.ViewportPointToRay(new Vector3(0.5f, 0.3f, 0));
        Debug.DrawRay(ray.origin, ray.direction * operDistance, Color.blue);
        // Only the SecondObject branch uses this cast's hit; each later branch casts the same ray
        // again and overwrites hit.
        if(Physics.Raycast(ray, out hit, operDistance))
        {
        if (hit.collider.name == "SecondObject")
        {
            canvas.SetActive(true);
            playerText.SetActive(true);
            // Prompt language comes from the "english" key: 1 gives English, 0 the Russian label,
            // and any other value leaves the text from before.
            if (PlayerPrefs.GetInt("english")==1)
            {
                playerText.GetComponent<Text>().text = "Take";
            }
            if (PlayerPrefs.GetInt("english") == 0)
            {
                playerText.GetComponent<Text>().text = "Взять";
            }
            if (Input.GetButtonDown("Use") && Time.timeScale != 0)
            {
                Target3 = true;
                // Called before Destroy so MainObjectSwitch receives the object while it still
                // exists; then checkpoint 2 is saved.
                mainObjectSwitch.NextMainObject(hit.collider.gameObject);
                door.GetComponent<DoorScript>().closed = false;
                Destroy(hit.collider.gameObject);
                SaveGame("NoiseMain", 2);
                keysAudio.GetComponent<AudioSource>().Play();
            }
        }
        // Picking this up saves checkpoint 3 and turns on the sparks that Start also restores for
        // that checkpoint.
        if (Physics.Raycast(ray, out hit, operDistance) && hit.collider.name == "ThirdObject")
        {
            
            canvas.SetActive(true);
            playerText.SetActive(true);
            if (PlayerPrefs.GetInt("english") == 1)
            {
                playerText.GetComponent<Text>().text = "Pick up";
            }
            if (PlayerPrefs.GetInt("english") == 0)
            {
                playerText.GetComponent<Text>().text = "Забрать";
            }
            if (Input.GetButtonDown("Use") && Time.timeScale != 0)
            {
                Target4 = true;
                mainObjectSwitch.NextMainObject(hit.collider.gameObject);
                sparks.SetActive(true);
                SaveGame("NoiseMain",3);
                Destroy(hit.collider.gameObject);
            }
        }
        // Usable only once the object held in the ThirdObject field has been destroyed or is
        // unassigned, tying this step to the previous pickup.
        if ((!ThirdObject) && Physics.Raycast(ray, out hit, operDistance) && hit.collider.name == "FourthObject")
        {
            
            canvas.SetActive(true);
            playerText.SetActive(true);
            if (PlayerPrefs.GetInt("english") == 1)
            {
                playerText.GetComponent<Text>().text = "Open";
            }
            if (PlayerPrefs.GetInt("english") == 0)
            {
                playerText.GetComponent<Text>().text = "Открыть";
            }
            if (Input.GetButtonDown("Use") && Time.timeScale != 0)
            {
                Target5 = true;
                mainObjectSwitch.NextMainObject(hit.collider.gameObject);
                // Starts the explosion, hides oldZil, reveals Trigger5 and FifthObject, and
                // removes Trigger4 if it is still there and active.
                explosion.GetComponent<Animator>().enabled = true;
                oldZil.SetActive(false);
                Trigger5.SetActive(true);
                FifthObject.SetActive(true);
                if(Trigger4 && Trigger4.active == true)
                {
                    Destroy(Trigger4);
                }
                Destroy(hit.collider.gameObject);
                // Achievement 4 is reported at most once per session; stats are stored on every
                // press.
                if (saveAch3 == false)
                    m_StatsAndAchievements.ChangeAchive(4, 1);
                m_StatsAndAchievements.StoreStats();
                saveAch3 = true;

            }
        }
         if(Physics.Raycast(ray, out hit, operDistance) && hit.collider.name == "FifthObject")
        {
            canvas.SetActive(true);
            playerText.SetActive(true);
            if (PlayerPrefs.GetInt("english")==1)
            {
                playerText.GetComponent<Text>().text = "Open";
            }
            if (PlayerPrefs.GetInt("english") == 0)
            {
                playerText.GetComponent<Text>().text = "Открыть";
            }
            if (Input.GetButtonDown("Use") && Time.timeScale != 0)
            {
                // Starts the final animation and takes control away: no Player component, no
                // flashlight, no radio, zero speeds. The coroutine's flashlight check skips while
                // Level1FinalAnimation is active, so it does not give control back.
                mainObjectSwitch.NextMainObject(hit.collider.gameObject);
                FifthObject.SetActive(false);
                Level1FinalAnimation.SetActive(true);
                fonar.SetActive(false);
                player.GetComponent<Player>().enabled = false;
                    player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = 0;
                    player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_WalkSpeed = 0;
                    Radio.SetActive(false);
                if (saveAch4 == false)
                    m_StatsAndAchievements.ChangeAchive(9, 1);
                m_StatsAndAchievements.StoreStats();
                saveAch4 = true;
            }
        }
        if (Physics.Raycast(ray, out hit, operDistance) && hit.collider.name == "SixthObject")
        {
            canvas.SetActive(true);
            playerText.SetActive(true);
            if (PlayerPrefs.GetInt("english")==1)
            {
                playerText.GetComponent<Text>().text = "Pick up";
            }
            if (PlayerPrefs.GetInt("english") == 0)
            {
                playerText.GetComponent<Text>().text = "Взять";
            }
            if (Input.GetButtonDown("Use") && Time.timeScale != 0)
            {
                // Nothing is saved here; the next SaveGame records "KeysForTelephone" because
                // SixthObject can no longer be found.
                Destroy(hit.collider.gameObject);
                door2.GetComponent<DoorScript>().closed = false;
                keysAudio.GetComponent<AudioSource>().Play();
            }
        }
        if (Physics.Raycast(ray, out hit, operDistance) && hit.collider.name == "SeventhObject")
        {
                // Target2 is set as soon as the ray rests on the phone, before any Use press.
                Target2 = true;
                canvas.SetActive(true);
            playerText.SetActive(true);
            if (PlayerPrefs.GetInt("english")==1)
            {
                playerText.GetComponent<Text>().text = "Answer";
            }
            if (PlayerPrefs.GetInt("english") == 0)
            {
                playerText.GetComponent<Text>().text = "Ответить";
            }
            if (Input.GetButtonDown("Use") && Time.timeScale != 0)
            {
                // Disabling the collider stops the ray from hitting the phone again. Enabling the
                // Animator starts the call, and the coroutine unfreezes the player when the clip
                // ends.
                hit.collider.enabled = false;
                TelephoneAnimation.GetComponent<Animator>().enabled = true;
                player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = 0;
                    player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_WalkSpeed = 0;
                    if (saveAch2 == false)
                    m_StatsAndAchievements.ChangeAchive(3, 1);
                m_StatsAndAchievements.StoreStats();
                saveAch2 = true;
            }
        }
        if (Physics.Raycast(ray, out hit, operDistance) && hit.collider.name == "FirstObject")
        {
            
            canvas.SetActive(true);
            playerText.SetActive(true);
                if (PlayerPrefs.GetInt("english") == 1)
                {
                    playerText.GetComponent<Text>().text = "Turn on";
                }
                if (PlayerPrefs.GetInt("english") == 0)
                {
                    playerText.GetComponent<Text>().text = "Включить";
                }
                if (Input.GetButtonDown("Use") && Time.timeScale != 0)
            {
                    // Starts the object's sound and animation, then renames it so this branch
                    // stops matching and SaveGame's Find no longer sees "FirstObject".
                    Target1 = true;
                    hit.transform.GetComponent<AudioSource>().Play();
                    hit.transform.GetComponent<Animator>().enabled = true;
                    hit.collider.name = "FirstObjectUsed";
                if (saveAch == false)
                    m_StatsAndAchievements.ChangeAchive(2, 1);
                m_StatsAndAchievements.StoreStats();
                    saveAch = true;
                }
        }
        }
	}

	/// <summary>
	/// Polls every WaitSeconds until the final object appears: saves checkpoint 1 once Trigger3 is
	/// gone, gives control and the flashlight once ActivateFonar is active, ends the phone call
	/// when its clip finishes, and starts the scene change.
	/// </summary>
	IEnumerator CoroutineUpdate()
	{
        while (true)
        {

            // checkPoint1 makes this save happen once; a destroyed Trigger3 compares as false
            // under Unity's overloaded bool conversion.
            if (!Trigger3 && checkPoint1 == false)
            {
                SaveGame("NoiseMain", 1);
                checkPoint1 = true;
            }
            // Player being disabled is the guard, so this runs once: after enabling it, the
            // condition is false.
            if (ActivateFonar.active && player.GetComponent<Player>().enabled == false && !Level1FinalAnimation.active)
            {
                player.GetComponent<Player>().enabled = true;
                fonar.SetActive(true);
            }
            if (TelephoneAnimation.GetComponent<Animator>().enabled == true)
            {
                // normalizedTime >= 1 means the clip has played at least once; movement is
                // restored and the Animator turned off so this check stops firing.
                if (TelephoneAnimation.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                {
                    player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_WalkSpeed = 3.25f;
                    player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = 5.2f;
                    TelephoneAnimation.GetComponent<Animator>().enabled = false;
                    telephoneCheker.SetActive(false);

                }
            }
            if (final.active)
            {
                // "PastObj" is cleared before leaving, so the next Start on this level loads an
                // empty object list; yield break ends polling so the load starts only once.
                PlayerPrefs.SetString("PastObj", string.Empty);
                Loading("level0_2");
                yield break;
            }
            yield return new WaitForSeconds(WaitSeconds);
        }
	}

	/// <summary>
	/// Writes the checkpoint value and replays the save icon from its first frame. It also records
	/// the phone call if its clip has finished, the keys if SixthObject cannot be found, and
	/// "Zapis" if FirstObject cannot be found. GameObject.Find ignores inactive objects, so an
	/// inactive one counts as gone as well.
	/// </summary>
	void SaveGame(string key, int value)
	{
        PlayerPrefs.SetInt(key, value);
        canvas.SetActive(true);
        saveImage.SetActive(true);
        saveImage.GetComponent<Animator>().Play("Save", 0, 0);
        if (TelephoneAnimation.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            PlayerPrefs.SetInt("Telephone", 1);
          
        }
        if(!GameObject.Find("SixthObject"))
            PlayerPrefs.SetInt("KeysForTelephone", 1);

        if (!GameObject.Find("FirstObject"))
            PlayerPrefs.SetInt("Zapis", 1);
        
        
        // "PastObj" is written only when non-empty, so an empty result never overwrites a stored
        // string.
        if (mainObjectSwitch.SavePastObjStr() != string.Empty)
        {
            PlayerPrefs.SetString("PastObj", mainObjectSwitch.SavePastObjStr());
        }
    }

	/// <summary>
	/// Disabling this component stops Update before the load screen takes over the scene change.
	/// </summary>
	void Loading(string levelName)
	{
		Cursor.visible = false;
		enabled = false;
		LoadScreen.Instance.FakeLoading(levelName);
	}
}
