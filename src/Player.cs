/*
 * Drives the first-person player's handheld items and what the player can interact with.
 * FixedUpdate measures how fast a tracked object moves, classifies walking, running or standing,
 * and picks a target blend value that the radio and flashlight Animators both ease toward through
 * one shared float, with idle timers that start periodic spin animations; Update reapplies that
 * float every frame. LateUpdate resets the idle timer on input, swaps the held item through the
 * WaitChangeItem coroutine, and casts a ray from the screen centre to show a localized prompt and
 * act on keypads, light switches and doors. Dead blocks switching and hands over to PlayerDeath.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Maximum length in world units of the interaction ray cast in LateUpdate.
    /// </summary>
    public float
        operDistance = 3;
    public GameObject
        enemy;
    public GameObject
        canvas;
    public Text
        playerText;
    public GameObject
        flashlight;
    public GameObject
        radio;
    /// <summary>
    /// Layer mask that Start builds by setting a second bit and then inverting every bit.
    /// </summary>
    int
        ignorLayer = 256;
    public GameObject
		cameraForRay;
    /// <summary>
    /// True while the flashlight is the held item and false for the radio; read from the scene on
    /// the first LateUpdate and flipped at the end of WaitChangeItem.
    /// </summary>
    public bool
        actItem;
    public float
        amountLight;
    /// <summary>
    /// Scratch state info, overwritten by whichever device was sampled last in FixedUpdate, Update
    /// or LateUpdate.
    /// </summary>
    public AnimatorStateInfo
        stateInfo;
    public AnimatorStateInfo
        stateInfo2;
    Camera
        camPlayer;
    Camera
        camFly;
    public bool
        deaded;
    /// <summary>
    /// Set when a swap starts and cleared at the end of WaitChangeItem, so further Change presses
    /// cannot start a second swap while one is pending.
    /// </summary>
    bool
        ActivationOtherItem;
    /// <summary>
    /// Raw distance the tracked object moved during the last fixed step, not divided by time.
    /// </summary>
    public float
        speed2;
    public float
        speedPerSec;
    public Vector3
        oldPosition;
    /// <summary>
    /// Object whose movement decides walking, running or standing; when it is unassigned or
    /// inactive the whole walk and idle logic is skipped, but blending still runs.
    /// </summary>
    public GameObject
        ObjectToChackSpeed;
    /// <summary>
    /// Alternates the idle spin between the target DesierFonarRotationAnimationStatus and 1.3: set
    /// once a loop of the former is 90% played, cleared once a loop at 1.3 is.
    /// </summary>
    bool
        IPlayedRecentAnimation;
    public bool
        Run;
    public bool
        Walk;
    /// <summary>
    /// Gate for the spin selection in FixedUpdate, which runs only while this is true and then
    /// clears it, so a target is picked once per spin phase; moving, standing with time left, or
    /// the end of a phase sets it again.
    /// </summary>
    public bool
        ChangeLaunche;
    public float
        CurrentAnimationPercentage;
    /// <summary>
    /// Target for the BlendIdle Animator parameter: 0 when standing, 0.5 when moving, 1 or 1.3
    /// during a spin.
    /// </summary>
    public float
        DesiredAnimationPercentage;
    public float
        MathAnimationPercentage;
    /// <summary>
    /// Current eased BlendIdle value, shared by radio and flashlight, so the blend carries over
    /// when the held item changes.
    /// </summary>
    public float
        MathAnimationPercentageTime;
    float
        DesierFonarRotationAnimationStatus = 1;
    /// <summary>
    /// Seconds of standing still before a spin begins; movement and input reset it from the B copy.
    /// </summary>
    float
        TimerToBeginSpinObjetsInHands = 10;
    float
        TimerToBeginSpinObjetsInHandsB = 10;
    /// <summary>
    /// Length in seconds of a spin phase; the spin selection sets it to 6 or 3.5 depending on the
    /// target it picks.
    /// </summary>
    public float
        TimerToStopRotation = 6;
    public float
        TimerToStopRotationB = 6;
    /// <summary>
    /// False until the first LateUpdate has read which item is active.
    /// </summary>
    bool
        StartSceneChecker;
    /// <summary>
    /// When true, Dead skips handing the enemy to the controller, so enemy is not read there.
    /// </summary>
    public bool
        NoEnemie;
    public AudioSource
        WhenSwitcherChange;

    void Start()
    {
        amountLight = 0;
        deaded = false;
        // Gives the radio's Radio component a back-reference to this player.
        radio.GetComponent<Radio>().FatherPlayer = this;
        // 256 | 4 = 260 marks layers 2 and 8; the NOT below flips the mask so every layer except
        // those two is set.
        ignorLayer |= 4;
        ignorLayer = ~ignorLayer;
    }

    /// <summary>
    /// Completes a swap started in LateUpdate: after a 2 s wait it activates the flashlight and
    /// hides the radio when actItem was false, or does the reverse when it was true, then flips
    /// actItem and reopens the swap gate.
    /// </summary>
    public IEnumerator WaitChangeItem()
    {
        yield return new WaitForSeconds(2f);

        flashlight.SetActive(!actItem);
        // Starts the flashlight's Start state at normalized time 0.2, skipping its first fifth.
        flashlight.GetComponent<Animator>().Play("Start", -1, 0.2f);
        radio.SetActive(actItem);
        if (!actItem)
        {
            // When the radio is being put away, every non-null radiostation entry named Record,
            // scanned up to the length of radiostationfrequency, is silenced: first child hidden,
            // Animator stopped, volume set to 0.
            for (int unc = 0; unc < radio.GetComponent<Radio>().radiostationfrequency.Length; unc++)
            {
                if(radio.GetComponent<Radio>().radiostation[unc] != null)
                {
                    if(radio.GetComponent<Radio>().radiostation[unc].name == "Record")
                    {
                        radio.GetComponent<Radio>().radiostation[unc].transform.GetChild(0).gameObject.SetActive(false);
                        radio.GetComponent<Radio>().radiostation[unc].GetComponent<Animator>().enabled = false;
                        radio.GetComponent<Radio>().radiostation[unc].GetComponent<AudioSource>().volume = 0;

                    }
                }

            }
        }

        flashlight.GetComponent<Animator>().Play("Start", -1, 0.2f);


        // Flipped last, so the Record check above still saw the value from before the swap.
        actItem = !actItem;
        // Reopens the Change gate checked in LateUpdate.
        ActivationOtherItem = false;

    }

    /// <summary>
    /// Movement classification and blend easing run at the physics rate; only this method advances
    /// the shared blend value, while Update just reapplies it.
    /// </summary>
    void FixedUpdate()
    {

        if (ObjectToChackSpeed)
        {
            if (ObjectToChackSpeed.active == true)
            {
                // Inside FixedUpdate, Time.deltaTime is the fixed step, so for example 0.06 units
                // over 0.02 s gives 3 units per second, which counts as walking.
                speedPerSec = Vector3.Distance(oldPosition, ObjectToChackSpeed.transform.position) / Time.deltaTime;
                speed2 = Vector3.Distance(oldPosition, ObjectToChackSpeed.transform.position);
                oldPosition = ObjectToChackSpeed.transform.position;

                // Walking covers 1.5 to 3.5 exclusive and running anything above 3.5; speeds from
                // 1 up to 1.5, and exactly 3.5, change neither flag, so the previous state is
                // kept.
                if (speedPerSec > 1.5f && speedPerSec < 3.5f)
                {
                    Walk = true;
                    Run = false;
                    TimerToBeginSpinObjetsInHands = TimerToBeginSpinObjetsInHandsB;
                }
                if (speedPerSec > 3.5f)
                {
                    Walk = false;
                    Run = true;
                    TimerToBeginSpinObjetsInHands = TimerToBeginSpinObjetsInHandsB;
                }
                // Standing is only registered while ChangeLaunche is set; during a spin phase,
                // where the selection below has cleared it, the flags and the idle timer are left
                // as they are.
                if (speedPerSec < 1f && ChangeLaunche)
                {
                    Walk = false;
                    Run = false;
                    TimerToBeginSpinObjetsInHands -= Time.deltaTime;
                }

                // Walking and running share the 0.5 target and both re-arm the spin selection.
                if (Walk == true)
                {
                    DesiredAnimationPercentage = 0.5f;
                    ChangeLaunche = true;

                }
                if (Run == true)
                {

                    DesiredAnimationPercentage = 0.5f;
                    ChangeLaunche = true;


                }
                // Standing with time left before a spin eases back toward 0; with the timer at
                // exactly 0 neither this branch nor the spin branches run.
                if (Run == false && Walk == false && TimerToBeginSpinObjetsInHands > 0)
                {
                    DesiredAnimationPercentage = 0;
                    ChangeLaunche = true;

                }

                // During a spin the phase timer counts down; when it runs out both timers restart
                // and ChangeLaunche is set, so the next steps fall back to the standing branch
                // with a fresh 10 s idle wait.
                if (Run == false && Walk == false && TimerToBeginSpinObjetsInHands < 0)
                {
                    TimerToStopRotation -= Time.deltaTime;
                    if (TimerToStopRotation < 0)
                    {
                        TimerToStopRotation = TimerToStopRotationB;
                        TimerToBeginSpinObjetsInHands = TimerToBeginSpinObjetsInHandsB;
                        ChangeLaunche = true;

                    }
                }
                // Picks the spin target once per phase. With the flashlight inactive, the 1 set
                // first is overwritten by the else branch, so the radio heads for 1.3 with a 3.5 s
                // phase. With the flashlight active, IPlayedRecentAnimation alternates between
                // DesierFonarRotationAnimationStatus with a 6 s phase and 1.3 with a 3.5 s phase.
                if (Run == false && Walk == false && TimerToBeginSpinObjetsInHands < 0 && ChangeLaunche == true)
                {
                    if (!flashlight.activeInHierarchy)
                    {
                        DesiredAnimationPercentage = 1;
                    }
                    if (IPlayedRecentAnimation == false && flashlight.activeInHierarchy == true)
                    {
                        DesiredAnimationPercentage = DesierFonarRotationAnimationStatus;

                        if (TimerToStopRotationB != 6)
                        {
                            TimerToStopRotation = 6;
                            TimerToStopRotationB = 6;
                        }


                    }
                    else
                    {
                        // This class only ever assigns 6 or 3.5 to the B value, so unless it is
                        // set to 4 elsewhere, this branch always restarts the phase at 3.5 s.
                        if (TimerToStopRotationB != 4)
                        {
                            TimerToStopRotation = 3.5f;
                            TimerToStopRotationB = 3.5f;
                        }
                        DesiredAnimationPercentage = 1.3f;
                    }

                    ChangeLaunche = false;
                }
            }
        }

        // Radio animations
        if (radio.activeInHierarchy == true)
        {

            // Radio easing moves in steps of round(dt * 0.55, 2), which is 0.01 per 0.02 s step,
            // so going from 0 to 1 takes about 100 steps or 2 s; a fixed step under about 0.009 s
            // rounds to 0 and freezes the blend. Rising stops once the value reaches 1, so a 1.3
            // target is only approached up to about 1.
            stateInfo = radio.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            if ((radio.GetComponent<Animator>().GetFloat("BlendIdle") < DesiredAnimationPercentage) && MathAnimationPercentageTime < 1)
            {

                MathAnimationPercentageTime += (float)System.Math.Round(Time.deltaTime * 0.55f, 2); ;
            }

            if ((radio.GetComponent<Animator>().GetFloat("BlendIdle") > DesiredAnimationPercentage) && MathAnimationPercentageTime > 0)
            {

                MathAnimationPercentageTime -= (float)System.Math.Round(Time.deltaTime * 0.55f, 2);
            }
            // The 4-decimal value is written on every step, and the band check below rewrites it
            // at 2 decimals when it lies within ±10% of the target, for example 0.45 to 0.55 for
            // 0.5; for a target of 0 the band is empty and the rewrite never happens.
            radio.GetComponent<Animator>().SetFloat("BlendIdle", (float)System.Math.Round(MathAnimationPercentageTime, 4));
            if (MathAnimationPercentageTime > DesiredAnimationPercentage - (DesiredAnimationPercentage / 10) && MathAnimationPercentageTime < DesiredAnimationPercentage + (DesiredAnimationPercentage / 10))
            {



                radio.GetComponent<Animator>().SetFloat("BlendIdle", (float)System.Math.Round(MathAnimationPercentageTime, 2));
            }
        }
        // Radio animations END

        // FlashLamp animations

        if (flashlight.activeInHierarchy == true)
        {

            // Flashlight easing works the same way with steps of round(dt * 0.4, 2), also 0.01 per
            // 0.02 s step, but rises as far as 1.3 so it can reach the second spin target.
            stateInfo = flashlight.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            if ((flashlight.GetComponent<Animator>().GetFloat("BlendIdle") < DesiredAnimationPercentage) && MathAnimationPercentageTime < 1.3)
            {
                MathAnimationPercentageTime += (float)System.Math.Round(Time.deltaTime * 0.4f, 2);
            }

            if ((flashlight.GetComponent<Animator>().GetFloat("BlendIdle") > DesiredAnimationPercentage) && MathAnimationPercentageTime > 0)
            {

                MathAnimationPercentageTime -= (float)System.Math.Round(Time.deltaTime * 0.4f, 2);
            }

            // Once the current loop is 90% through (the fractional part of normalizedTime), this
            // records which spin just played, which flips the next selection between the two
            // targets.
            if (stateInfo.normalizedTime % 1 > 0.9f && DesierFonarRotationAnimationStatus == DesiredAnimationPercentage)
            {
                IPlayedRecentAnimation = true;
            }
            if (stateInfo.normalizedTime % 1 > 0.9f && DesiredAnimationPercentage == 1.3f)
            {
                IPlayedRecentAnimation = false;
            }
            flashlight.GetComponent<Animator>().SetFloat("BlendIdle", (float)System.Math.Round(MathAnimationPercentageTime, 4));
            if (MathAnimationPercentageTime > DesiredAnimationPercentage - (DesiredAnimationPercentage / 10) && MathAnimationPercentageTime < DesiredAnimationPercentage + (DesiredAnimationPercentage / 10))
            {

                flashlight.GetComponent<Animator>().SetFloat("BlendIdle", (float)System.Math.Round(MathAnimationPercentageTime, 2));
            }
        }
        // FlashLamp animations END
    }


    /// <summary>
    /// Every rendered frame, this reapplies the shared blend value and the spin-played flags
    /// without stepping the value, so the Animators also get it between physics steps.
    /// </summary>
    void Update()
    {
        

            // Radio animations
            if (radio.activeInHierarchy == true)
            {
                stateInfo = radio.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                radio.GetComponent<Animator>().SetFloat("BlendIdle", (float)System.Math.Round(MathAnimationPercentageTime, 4));
                if (MathAnimationPercentageTime > DesiredAnimationPercentage - (DesiredAnimationPercentage / 10) && MathAnimationPercentageTime < DesiredAnimationPercentage + (DesiredAnimationPercentage / 10))
                {


                    radio.GetComponent<Animator>().SetFloat("BlendIdle", (float)System.Math.Round(MathAnimationPercentageTime, 2));
                }
            }
            // Radio animations END

            // FlashLamp animations

            if (flashlight.activeInHierarchy == true)
            {

                stateInfo = flashlight.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);


                if (stateInfo.normalizedTime % 1 > 0.9f && DesierFonarRotationAnimationStatus == DesiredAnimationPercentage)
                {
                    IPlayedRecentAnimation = true;
                }
                if (stateInfo.normalizedTime % 1 > 0.9f && DesiredAnimationPercentage == 1.3f)
                {
                    IPlayedRecentAnimation = false;
                }
                flashlight.GetComponent<Animator>().SetFloat("BlendIdle", (float)System.Math.Round(MathAnimationPercentageTime, 4));
                if (MathAnimationPercentageTime > DesiredAnimationPercentage - (DesiredAnimationPercentage / 10) && MathAnimationPercentageTime < DesiredAnimationPercentage + (DesiredAnimationPercentage / 10))
                {

                    flashlight.GetComponent<Animator>().SetFloat("BlendIdle", (float)System.Math.Round(MathAnimationPercentageTime, 2));
                }
            }
            // FlashLamp animations END
        }


    void LateUpdate()
    {

        // Any of these inputs restarts the idle countdown, so no spin begins while the player is
        // using the controls.
        if (Input.GetButtonDown("Change") || Input.GetAxis("Mouse ScrollWheel") > 0.1f || Input.GetAxis("Mouse ScrollWheel") < -0.1f || Input.GetButton("Click") || Input.GetButton("Zoom") || Input.GetAxis("Zoom") > 0f || Input.GetButtonDown("Submit"))
        {
            {
                TimerToBeginSpinObjetsInHands = TimerToBeginSpinObjetsInHandsB;
            }
        }

        // On the first call, reads which item is active; if both are, the flashlight check runs
        // last and wins.
        if (StartSceneChecker == false)
        {
            if (radio.activeInHierarchy == true)
            {
                actItem = false;
            }
            if (flashlight.activeInHierarchy == true)
            {
                actItem = true;
            }

        }

        if (StartSceneChecker == false)
        {
            

            
            StartSceneChecker = true;


        }

        // Нормальное переключение
        if (Input.GetButtonDown("Change") && deaded == false && Time.timeScale != 0 && radio && flashlight)
        {
            // A swap requires the player to be alive, the game not paused (timeScale 0), and both
            // items assigned; the layer-0 state of each device is sampled.
            stateInfo = radio.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            stateInfo2 = flashlight.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            // Either device sitting in Idie or Start2, with no swap pending, lets a swap begin;
            // the gate then stays closed until WaitChangeItem clears it.
            if (stateInfo.IsName("Idie") && ActivationOtherItem == false
                || stateInfo2.IsName("Idie") && ActivationOtherItem == false ||
                stateInfo2.IsName("Start2") && ActivationOtherItem == false ||
                stateInfo.IsName("Start2") && ActivationOtherItem == false)
            {
                ActivationOtherItem = true;
                if (actItem == true)
                {

                    stateInfo2 = flashlight.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                    // Unless the flashlight is already in End, goEnd starts its put-away, and if
                    // its light is on, TimerLaunch is set on the Flashlight component.
                    if (!stateInfo2.IsName("End"))
                    {
                        flashlight.GetComponent<Animator>().SetBool("goEnd", true);
                        if (flashlight.GetComponent<Flashlight>().actLight && flashlight.GetComponent<Flashlight>().actLight.enabled)
                        {
                            flashlight.GetComponent<Flashlight>().TimerLaunch = true;
                        }
                        StartCoroutine(WaitChangeItem());

                    }
                }
                else
                {

                    stateInfo = radio.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                    if (!stateInfo.IsName("End"))
                    {
                        radio.GetComponent<Animator>().SetBool("goEnd", true);
                        StartCoroutine(WaitChangeItem());

                    }
                }

            }


        }


        // Raycast
        RaycastHit hit;
        Ray ray;

            // The ray goes through the viewport centre of cameraForRay's Camera and falls back to
            // Camera.main when none is assigned.
            if (cameraForRay)
        {
            ray = cameraForRay.GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        }
        else
        {
            ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        }
        Debug.DrawRay(ray.origin, ray.direction * operDistance, Color.blue);
        // Hits further than operDistance, or on layers left out of Level2MainScript.ignorLayers,
        // go to the prompt-hiding branch at the end; every hit is logged on every frame.
        if (Physics.Raycast(ray, out hit, operDistance, Level2MainScript.ignorLayers))
        {
            Debug.Log("Игрок смотрит на: " + hit.transform.gameObject.name);
            // Замена клавиатуры
            if (hit.collider.name == "Keypad")
            {
                // The keypad case is chosen by collider name alone, so when its script is missing
                // or its door is already enabled, nothing here runs and the final hiding branch is
                // skipped too, leaving any prompt already shown in place.
                if (hit.collider.GetComponent<KeypadScript>() != null
                && hit.collider.GetComponent<KeypadScript>().doorScriptOpen.doorEnable == false)
                {

                    canvas.SetActive(true);


                    playerText.enabled = true;

                

                

                    // PlayerPrefs.GetInt returns 0 for a missing key, so the Russian text is the
                    // default; any value other than 0 or 1 keeps the previous text.
                    if (PlayerPrefs.GetInt("english") == 1)
                    {
                        playerText.text = "Use";
                    }

                    if (PlayerPrefs.GetInt("english") == 0)
                    {

                        playerText.text = "Использовать";

                    }

                    // An enabled KeypadScript means the keypad is already in use, so the prompt is
                    // hidden.
                    if (hit.collider.GetComponent<KeypadScript>().enabled == true)
                    {
                        playerText.enabled = false;
                    }

                    if (Input.GetButtonDown("Use") && Time.timeScale != 0f)
                    {
                        // The keypad receives this player object before its script is enabled.
                        hit.collider.GetComponent<KeypadScript>().player = gameObject;
                        hit.collider.GetComponent<KeypadScript>().enabled = true;
                    }
                }

            }
            // Рычаг включения
            else if (hit.collider.tag == "Switch")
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
                if (Input.GetButtonDown("Use") && Time.timeScale != 0f)
                {
                    // The switch sound plays on every Use, even when the switch has no enabled
                    // TriggerLight.
                    if(WhenSwitcherChange != null)
                    {
                        WhenSwitcherChange.Play();
                    }
                    if (hit.collider.GetComponent<TriggerLight>() && hit.collider.GetComponent<TriggerLight>().enabled == true)
                    {
                        // Switch() returns the new on state. Turning a light on sends an active
                        // enemy with an enabled MoveNavMesh toward that switch's pointTargets, and
                        // an enabled CountLightOn is incremented or decremented to match.
                        bool switchedOn = hit.collider.GetComponent<TriggerLight>().Switch();
                        if (switchedOn == true && enemy != null && enemy.activeInHierarchy == true && enemy.GetComponent<MoveNavMesh>().enabled)
                        {
                            enemy.GetComponent<MoveNavMesh>().LightOn(hit.collider.GetComponent<TriggerLight>().pointTargets);
                        }

                        if (GetComponent<CountLightOn>() != null && GetComponent<CountLightOn>().enabled == true)
                        {
                            if (switchedOn == true)
                            {
                                GetComponent<CountLightOn>().LightOnInc();
                            }
                            else
                            {
                                GetComponent<CountLightOn>().LightOnDec();
                            }
                        }
                    }
                }
            }
            else if (hit.collider.tag == "Door" && (hit.collider.transform.parent && hit.collider.transform.parent.GetComponent<DoorScript>() != null ||
                hit.collider.GetComponent<DoorScript>() != null))
            {
                // A DoorScript on the collider's parent takes priority over one on the collider
                // itself.
                canvas.SetActive(true);

                if (hit.collider.transform.parent && hit.collider.transform.parent.GetComponent<DoorScript>() != null)
                {
                    canvas.SetActive(true);

                    playerText.enabled = true;
                    if (hit.collider.transform.parent.GetComponent<DoorScript>().open == true)
                    {
                        if (PlayerPrefs.GetInt("english") == 1)
                        {
                            playerText.text = "Close";
                        }

                        if (PlayerPrefs.GetInt("english") == 0)
                        {

                            playerText.text = "Закрыть";

                        }
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("english") == 1)
                        {
                            playerText.text = "Open";
                        }

                        if (PlayerPrefs.GetInt("english") == 0)
                        {

                            playerText.text = "Открыть";

                        }
                    }
                    // Скрипт двери
                    if (Input.GetButtonDown("Use") && Time.timeScale != 0f)
                    {
                        // Only the parent-held door receives this player object through
                        // DoorOrientation before its state is toggled; the collider-held door
                        // below skips that call.
                        hit.collider.transform.parent.GetComponent<DoorScript>().DoorOrientation(gameObject);
                        if (enemy != null && enemy.active == true)
                        {
                            // Using either kind of door sets an active enemy's soundLvl to 3.
                            enemy.GetComponent<Enemy>().soundLvl = 3;
                        }
                        hit.collider.transform.parent.GetComponent<DoorScript>().ChangeDoorState();
                    }
                }
                else
                {
                    canvas.SetActive(true);

                    playerText.enabled = true;
                    if (hit.collider.GetComponent<DoorScript>().open == true)
                    {
                        if (PlayerPrefs.GetInt("english") == 1)
                        {
                            playerText.text = "Close";
                        }

                        if (PlayerPrefs.GetInt("english") == 0)
                        {

                            playerText.text = "Закрыть";

                        }
                    }
                    else
                    {

                        if (PlayerPrefs.GetInt("english") == 1)
                        {
                            playerText.text = "Open";
                        }

                        if (PlayerPrefs.GetInt("english") == 0)
                        {

                            playerText.text = "Открыть";

                        }
                    }
                    // Скрипт двери
                    if (Input.GetButtonDown("Use") && Time.timeScale != 0f)
                    {

                        if (enemy != null && enemy.active == true)
                        {
                            enemy.GetComponent<Enemy>().soundLvl = 3;
                        }

                        hit.collider.GetComponent<DoorScript>().ChangeDoorState();
                    }

                }


            }

            else
            {
                // Looking at anything else hides the prompt, and hides the shared canvas too
                // unless an enabled CountLightOn is still showing its quest text.
                if (playerText && playerText.enabled == true)
                {
                    if (GetComponent<CountLightOn>())
                    {
                        if (GetComponent<CountLightOn>().enabled == true)
                        {
                            if (GetComponent<CountLightOn>().questText.enabled == false)
                            {
								canvas.SetActive(false);
                            }
                        }
                        else
                        {

                            canvas.SetActive(false);


                        }



                    }
                    else
                    {
                        
						canvas.SetActive(false);
                    }



                    playerText.enabled = false;
                }
            }



        }


        else
        {

            // With no hit, the same hiding rule applies, but without the null check on playerText.
            if (playerText.enabled == true)
            {
                if (GetComponent<CountLightOn>())
                {
                    if (GetComponent<CountLightOn>().enabled == true)
                    {
                        if (GetComponent<CountLightOn>().questText.enabled == false)
                        {
							 canvas.SetActive(false);
                        }
                    }
                    else
                    {

                        canvas.SetActive(false);

                        

                    }

                }
                else
                {
                    
					canvas.SetActive(false);
                }




                playerText.enabled = false;
            }
        }

    }

    /// <summary>
    /// Marks the player dead, which blocks item swaps in LateUpdate. Unless NoEnemie is set, it
    /// makes the enemy's pointView the FirstPersonController's attacker and flags the attack, then
    /// starts PlayerDeath.PlayDeath with both items and the variant; GetComponentInParent searches
    /// this object first, then its parents.
    /// </summary>
    public void Dead(int variant)
    {

        FirstPersonController
            fpc = GetComponentInParent<FirstPersonController>();

        deaded = true;
		
		if (NoEnemie == false){
        fpc.m_Attaker = enemy.GetComponent<Enemy>().pointView;
        fpc.m_IsAttack = true;
		}
        StartCoroutine(GetComponent<PlayerDeath>().PlayDeath(flashlight, radio, variant));
    }
}
