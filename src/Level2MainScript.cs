/*
 * Runs one level's scripted story as a stage number kept in PlayerPrefs under "NoiseMain", with
 * values 7 to 10. Start rebuilds the scene for the saved stage. Update casts a short ray from the
 * screen centre so the player can use the gap object (Object1) and the code panel (Object3).
 * CoroutineUpdate polls every 0.3 seconds and moves the story on when animations finish, saving
 * stage 8 after the gap animation, 9 after the player-on-floor animation and 10 when the code is
 * entered. SaveGame writes the stage together with switch states, the keypad door and the
 * main-object string, which Start reads back in the same order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.AI;

public class Level2MainScript : MonoBehaviour
{
	public GameObject switcher;
	public GameObject KeyPad;
	/// <summary>
	/// The mask keeps every layer except 2 and 8, because ~(4 | 256) clears only those two bits.
	/// Update's raycast uses it.
	/// </summary>
	public static int ignorLayers = ~(1 << 2 | 1 << 8);//заглушка типа такой. (1<<2 - пропускаем слой Ignor Raycast)
	public GameObject Player;
	public GameObject Player2;
	public GameObject radioOnly;
	public GameObject radioOnly2;
	public GameObject radioOnly3;
	public GameObject canChange;
	public GameObject monster;
    public GameObject monster2;
    public GameObject gap;
	public GameObject monsterComes;
	public GameObject Object2;
	public GameObject monsterInGapAnimation;
	public GameObject Zastavka;
	public GameObject MonsterAudio;
	public GameObject Point;
	public GameObject Point2;
	public GameObject Point3;
	public GameObject Point4;
	public GameObject Point5;
	public GameObject radio2;
	public GameObject ExitRoomTryingCode;
	public GameObject playerOnFloorAnimation;
	public GameObject EndOfLevel2Animation;
	public GameObject LightsOFFAnim;
	public GameObject EndOfLevel2Animation2;
	public GameObject canvas;
	public GameObject saveImage;
	public Text playerText;

	/// <summary>
	/// Becomes true once the player reaches stage 9. Update only offers Object3 after that.
	/// </summary>
	public bool PlayerTryedToCatchMonster = false;
	/// <summary>
	/// When true, Start skips every stage restore below the CodeDoor2 check. The first SaveGame
	/// call still runs.
	/// </summary>
	public bool disableSaves = false;
	/// <summary>
	/// Makes sure the end-of-level achievement is stored only once, even though the coroutine keeps
	/// polling until the scene changes.
	/// </summary>
	private bool saveAch = false;
	private bool saveAch2 = false;

	public GameObject cameraForRay;

	/// <summary>
	/// Keeps the monster's agent destination while the monster is hidden during the code-entry
	/// animation, so it can be given back afterwards.
	/// </summary>
	public Vector3 monsterDestination;
    private MainObjectSwitch mainObjectSwitch;
	private TutorialTextAnimation HintScript;
	/// <summary>
	/// Holds the navmesh point nearest Object2, which Update sends the monster towards.
	/// </summary>
	private NavMeshHit navPoint;

	private SteamStatsAndAchievements m_StatsAndAchievements;

    /// <summary>
    /// The delay between CoroutineUpdate passes, in seconds.
    /// </summary>
    private float WaitSeconds = 0.3f;

	private void OnEnable()
	{
		// This can be null. CoroutineUpdate checks for that before storing an achievement.
		m_StatsAndAchievements = FindObjectOfType<SteamStatsAndAchievements>();
	}

	void Start()
	{
		HintScript = GameObject.Find("Tutorial3").GetComponentInChildren<TutorialTextAnimation>();
		mainObjectSwitch = GetComponent<MainObjectSwitch>();
		// Searches up to 3 units around Object2 on navmesh area mask 1 and stores the hit in
		// navPoint.
		NavMesh.SamplePosition(Object2.transform.position, out navPoint, 3f, 1);
        Cursor.visible = false;
        Debug.Log(PlayerPrefs.GetInt("NoiseMain"));
		// A missing key reads as 0, so a fresh game is saved as stage 7 at once. That save also
		// shows the save indicator.
		if (PlayerPrefs.GetInt ("NoiseMain") <= 7) {
			SaveGame ("NoiseMain",7);
		}
		if (PlayerPrefs.GetInt ("english") == 1) {
			Player.GetComponent<CountLightOn> ().questText.text="Lights on:";
		}

		if (PlayerPrefs.GetInt ("english") == 0) {
			Player.GetComponent<CountLightOn>().questText.text="Включено света:";
		}

		if (!disableSaves) {
			if (PlayerPrefs.GetInt ("CodeDoor2") == 1) {
				KeyPad.transform.parent.GetComponent<DoorScript> ().closed = false;
				KeyPad.transform.parent.GetComponent<DoorScript> ().doorEnable = true;
			}

			// At stage 7 the current light of each active switch is recorded under the switch's
			// name, so later stages can restore it.
			if (PlayerPrefs.GetInt ("NoiseMain") == 7) {
				GameObject[] SwitchTrigger = GameObject.FindGameObjectsWithTag ("Switch");
				foreach (GameObject sw in SwitchTrigger) {
					if (sw.active && sw.GetComponent<TriggerLight> ()) {
						if (sw.GetComponent<TriggerLight> ().pointLights [0].enabled) {
							PlayerPrefs.SetInt (sw.name, 1);
						} else {
							PlayerPrefs.SetInt (sw.name, 0);
						}
					}
				}
			}
		
		// Stages 8 to 10 skip the gap scene. The Object1 rename stops Update from matching it
		// again. The loop toggles each switch only when its first light differs from the saved
		// 0/1, so Switch() brings it to the stored state.
		if (PlayerPrefs.GetInt ("NoiseMain") == 8 || PlayerPrefs.GetInt ("NoiseMain") == 9 || PlayerPrefs.GetInt ("NoiseMain") == 10) {
			Destroy (monsterInGapAnimation);
			Zastavka.SetActive (true);
			gap.SetActive (false);
			Destroy (GameObject.Find ("Trigger"));
            GameObject.Find("Object1").name = "Object1Used";
			Player.SetActive (false);
			monster.SetActive (false);
			HintScript.TimerOnline = false;
			GameObject[] SwitchUsed = GameObject.FindGameObjectsWithTag ("Switch");
			foreach (GameObject sw in SwitchUsed) {
				if (sw.active && sw.GetComponent<TriggerLight> ()) {
					if (PlayerPrefs.GetInt (sw.name, 0) == 0) {
						if (sw.GetComponent<TriggerLight> ().pointLights [0].enabled) {
							sw.GetComponent<TriggerLight> ().Switch ();

						}
					} else {
						if (!sw.GetComponent<TriggerLight> ().pointLights [0].enabled) {
							sw.GetComponent<TriggerLight> ().Switch ();
						}
					}
				}
			}
		}

			if (PlayerPrefs.GetInt ("NoiseMain") == 9 || PlayerPrefs.GetInt ("NoiseMain") == 10) {
				playerOnFloorAnimation.SetActive (true);
				playerOnFloorAnimation.GetComponent<Animator> ().enabled = true;
				// The third argument of Play is a normalized time, so passing the clip length in
				// seconds puts the state at or past its end whenever the length is at least one
				// second. Turning the animator off then holds that end pose.
				playerOnFloorAnimation.GetComponent<Animator> ().Play ("Level2PlayerOnFloor", 0, playerOnFloorAnimation.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).length);
				playerOnFloorAnimation.GetComponent<Animator> ().enabled = false;
				if ((radio2 != null) && (radio2.activeInHierarchy)) {
					radio2.GetComponent<Radio> ().RadioOn ();
				}
				// These positions and steps match the coroutine branch that runs when the
				// player-on-floor animation ends, so a reload lands in the same state.
				Player.transform.position = new Vector3 (97.551f, -10.11f, 9.07f);
				monster.transform.position = new Vector3 (120.51f, -11.54f, -14.64f);
				Player.SetActive (true);
				monster.SetActive (true);
				PlayerTryedToCatchMonster = true;
				playerOnFloorAnimation.SetActive (false);
				canChange.GetComponent<Radio> ().objects [1] = GameObject.Find ("Object3");
                if (Player.GetComponent<CountLightOn>().enabled == false)
                {
                    Player.GetComponent<CountLightOn>().enabled = true;
                }
				Zastavka.SetActive (false);
				PlayerTryedToCatchMonster = true;
				if (switcher.GetComponent<TriggerLight> ().pointLights [0].enabled == false) {
					switcher.GetComponent<TriggerLight> ().Switch ();
				}
				HintScript.TimerOnline = true;
		}
		
		// Stage 10 renames Object3 so the code can't be entered twice. It jumps the code animation
		// to its end and leaves that animator enabled, so CoroutineUpdate runs its completion
		// branch on the next pass.
		if (PlayerPrefs.GetInt ("NoiseMain") == 10) {
			Player.GetComponent<CountLightOn> ().questText.enabled=true;
			Player.GetComponent<CountLightOn> ().showText = true;
			GameObject.Find ("Object3").name = "Object3Used";
			ExitRoomTryingCode.GetComponent<Animator> ().enabled = true;
			if ((radio2 != null) && (radio2.activeInHierarchy)) {
				radio2.GetComponent<Radio> ().RadioOn ();
			}
			ExitRoomTryingCode.GetComponent<Animator> ().Play ("Level2ExitRoomTryingCode", 0, ExitRoomTryingCode.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).length);
			Player.transform.position = new Vector3(55.759f,-15.105f,14.145f);
			HintScript.TimerOnline = false;
		}
		// An empty string means nothing was saved, so there is nothing to restore.
		if (PlayerPrefs.GetString ("PastObj", string.Empty) != string.Empty) {
			mainObjectSwitch.LoadPastObj (PlayerPrefs.GetString ("PastObj"));
		}
		}




		// Start runs after OnEnable, so the coroutine begins with every reference above already
		// set.
		StartCoroutine (CoroutineUpdate ());
    }




    void Update()
    {
		// The prompt is hidden every frame and shown again below only while the ray hits Object1
		// or Object3.
		playerText.enabled = false;
		// The canvas is hidden once the save animation has finished (normalized time 1). A prompt
		// later in the same frame can turn it back on.
		if (!saveImage.active || saveImage.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime >= 1) {
			canvas.SetActive (false);
			saveImage.SetActive (false);
		}
		// While monsterComes exists, the monster is sent to navPoint every frame unless its
		// moveMod is 0 or 4. The coroutine destroys monsterComes when the monster comes within 3
		// units of Object2.
		if (monsterComes && monsterComes.active && monster.active) {
			if ((monster.GetComponent<MoveNavMesh> ().moveMod != 0)&& (monster.GetComponent<MoveNavMesh> ().moveMod != 4)) {
				monster.GetComponent<MoveNavMesh> ().GoToPos (navPoint.position, true);
			}
		}
		if (Player.active) { 
			RaycastHit hit;
			Ray ray;
			if (cameraForRay) {
				// Viewport point (0.5, 0.5) is the screen centre, so the ray follows the
				// crosshair. The raycast below only reaches 3 units.
				ray = cameraForRay.GetComponent<Camera> ().ViewportPointToRay (new Vector3 (0.5F, 0.5F, 0));
			} else {
				ray = Player.GetComponentInChildren<Camera> ().ViewportPointToRay (new Vector3 (0.5F, 0.5F, 0));
			}
			Debug.DrawRay (ray.origin, ray.direction * 3, Color.blue);

			if (Physics.Raycast (ray, out hit, 3, ignorLayers)) {
				if (hit.collider.name == "Object1") {
					canvas.SetActive (true);
					playerText.enabled = true;
					// The monster counts as inside when its distance from the gap centre is under
					// half the gap's x scale. With scale 4 the limit is 2: at 2.5 the warning
					// shows, at 1.5 "Use" shows. At exactly 2 neither text is set.
					if (Vector3.Distance (gap.transform.position, monster.transform.position) > gap.transform.localScale.x / 2) {
						if (PlayerPrefs.GetInt ("english") == 1) {
							playerText.text = "The creature must be iside the breach";
						}
						if (PlayerPrefs.GetInt ("english") == 0) {
							playerText.text = "Существо должно быть внутри разрыва";
						}
					}
					if (Vector3.Distance(gap.transform.position,monster.transform.position) < gap.transform.localScale.x / 2) {
						if (PlayerPrefs.GetInt ("english") == 1) {
							playerText.text = "Use";
						}
						if (PlayerPrefs.GetInt ("english") == 0) {
							playerText.text = "Использовать";
						}
						// A time scale of 0 means paused, so no input is taken then.
						if (Input.GetButtonDown ("Use") && Time.timeScale != 0) {

							mainObjectSwitch.NextMainObject (hit.collider.gameObject);
							Player.SetActive (false);
							monsterInGapAnimation.GetComponent<Animator> ().enabled = true;
							if ((radio2 != null) && (radio2.activeInHierarchy)) {
								radio2.GetComponent<Radio> ().RadioOn ();
							}
							monster.SetActive (false);
							// Setting the collider's name renames its GameObject, so this branch
							// can't match again. The coroutine then follows the gap animation.
							hit.collider.name = "Object1Used";

						}
					}
				}
				// Object3 is only offered while fewer lights are on than CriticalOn allows and
				// after stage 9 has begun.
				if (Player.GetComponent<CountLightOn> ().LightOn < Player.GetComponent<CountLightOn> ().CriticalOn && PlayerTryedToCatchMonster) {
					if (hit.collider.name == "Object3") {
						canvas.SetActive (true);
						playerText.enabled = true;
						if (monster.GetComponent<MoveNavMesh> ().moveMod == 0) {
							if (PlayerPrefs.GetInt ("english") == 1) {
								playerText.text = "You can't use this, the creature is near";
							}
							if (PlayerPrefs.GetInt ("english") == 0) {
								playerText.text = "Нельзя использовать, существо рядом";
							}
						} else {
							if (PlayerPrefs.GetInt ("english") == 1) {
								playerText.text = "Enter the code";
							}
							if (PlayerPrefs.GetInt ("english") == 0) {
								playerText.text = "Ввести код";
							}
							if (Input.GetButtonDown ("Use") && Time.timeScale != 0) {
								mainObjectSwitch.NextMainObject (hit.collider.gameObject);
								// The destination is read before deactivating the monster, because
								// the coroutine gives it back to the agent after
								// ExitRoomTryingCode finishes.
								monsterDestination = monster.GetComponent<NavMeshAgent> ().destination;
								monster.SetActive (false);
								ExitRoomTryingCode.GetComponent<Animator> ().enabled = true;
								if ((radio2 != null) && (radio2.activeInHierarchy)) {
									radio2.GetComponent<Radio> ().RadioOn ();
								}
								hit.collider.enabled = false;
								Player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_WalkSpeed = 0;
								Player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_RunSpeed = 0;
								// This appends a space and the current count, so "Lights on:" with
								// 5 lights becomes "Lights on: 5".
								Player.GetComponent<CountLightOn> ().questText.text = Player.GetComponent<CountLightOn> ().questText.text + ' ' + Player.GetComponent<CountLightOn> ().LightOn.ToString ();
								Player.GetComponent<CountLightOn> ().questText.enabled = true;
								Player.GetComponent<CountLightOn> ().showText = true;
								SaveGame ("NoiseMain", 10);
								HintScript.TimerOnline = false;
							}
						}
					}
				}
			}
		}
	}

	IEnumerator CoroutineUpdate()
	{
		while (true) {
			// Removing monsterComes ends Update's repeated GoToPos calls.
			if (monsterComes && monsterComes.active && Vector3.Distance(monster.transform.position,Object2.transform.position) < 3) {
				Destroy (monsterComes);
			}
			// While the final animation plays, the player is frozen and PastObj is cleared, so a
			// later start has no main object to restore.
			if (EndOfLevel2Animation2.GetComponent<Animator> ().enabled == true) {
				Player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_WalkSpeed = 0;
				Player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_RunSpeed = 0;
				monster.SetActive (false);
				PlayerPrefs.SetString ("PastObj", string.Empty);
			}
			if (EndOfLevel2Animation2.GetComponent<Animator> ().enabled) {
				if (EndOfLevel2Animation2.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime >= 1) {
					// SteamAchievements
					if (!saveAch && m_StatsAndAchievements != null)
					{
						m_StatsAndAchievements.ChangeAchive(10, 1);
						m_StatsAndAchievements.StoreStats();
						saveAch = true;
					}

					// Loading turns this component off and hands the scene change to LoadScreen.
					Loading ("Menu");
				}
			}
			if (ExitRoomTryingCode.GetComponent<Animator> ().enabled) {
				if (ExitRoomTryingCode.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime >= 1) {
					monster.SetActive (true);
					// The monster is made active first, because a NavMeshAgent only takes a
					// destination while active. Turning the animator off makes this branch run
					// once.
					monster.GetComponent<NavMeshAgent> ().SetDestination(monsterDestination);
					ExitRoomTryingCode.GetComponent<Animator> ().enabled = false;
				}
			}
			// CountLightOn is turned off as the first step, so this overload branch fires once.
			// The lights-off animation is held back while the code animation is playing.
			if (Player.GetComponent<CountLightOn> ().enabled && Player.GetComponent<CountLightOn> ().overloaded && 
				LightsOFFAnim.GetComponent<Animator> ().enabled == false) {
				
				Player.GetComponent<CountLightOn> ().enabled = false;
				mainObjectSwitch.NextMainObject (null);
                if (ExitRoomTryingCode.GetComponent<Animator>().enabled == false)
                {
    			    LightsOFFAnim.GetComponent<Animator> ().enabled = true;
                }
				EndOfLevel2Animation.GetComponent<Animator> ().enabled = true;
				if ((radio2 != null) && (radio2.activeInHierarchy)) {
					radio2.GetComponent<Radio> ().RadioOn ();
				}
			}
			if (playerOnFloorAnimation.GetComponent<Animator> ().enabled) {
				if (playerOnFloorAnimation.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime >= 1) {
					playerOnFloorAnimation.GetComponent<Animator> ().enabled = false;
					Player.transform.position = new Vector3 (97.551f, -10.11f, 9.07f);
					monster.transform.position = new Vector3 (120.51f, -11.54f, -14.64f);
					Player.SetActive (true);
					monster.SetActive (true);
					// Saving 9 here is what Start's stage 9 branch restores.
					SaveGame ("NoiseMain", 9);
					PlayerTryedToCatchMonster = true;
					playerOnFloorAnimation.SetActive (false);
					canChange.GetComponent<Radio> ().objects [1] = GameObject.Find ("Object3");
                    if (Player.GetComponent<CountLightOn>().enabled == false)
                    {
                        Player.GetComponent<CountLightOn>().enabled = true;
                    }
					HintScript.TimerOnline = true;
                }
			}
			// During the intro, Player2 lights each point in turn by coming within 2 units of it.
			// The name checks run from Point4 down to Point1, so one pass moves at most one step:
			// checking Point1 first would set Point2 and then match it straight away.
			if (Zastavka && Zastavka.active && Vector3.Distance (Player2.transform.position, Point.transform.position) < 2) {
				Point.GetComponent<Light> ().enabled = true;
				Point.GetComponent<AudioSource> ().Play ();
				if (Point.name == "Point5") {
					playerOnFloorAnimation.SetActive (true);
					playerOnFloorAnimation.GetComponent<Animator> ().enabled = true;
					if ((radio2 != null) && (radio2.activeInHierarchy)) {
						radio2.GetComponent<Radio> ().RadioOn ();
					}
                   
                    Player.GetComponent<CountLightOn>().enabled = true;

					Zastavka.SetActive (false);
					if (switcher.GetComponent<TriggerLight> ().pointLights [0].enabled == false) {
						switcher.GetComponent<TriggerLight> ().Switch ();
					}
				}
				if (Point.name == "Point4") {
					Point = Point5;
				}
				if (Point.name == "Point3") {
					Point = Point4;
				}
				if (Point.name == "Point2") {
					Point = Point3;
				}
				if (Point.name == "Point1") {
					Point = Point2;
				}
			}
			if (MonsterAudio) {
				if (radio2.active == false) {
					radio2.SetActive (true);
				}
				// focus is the sum of the absolute parts of (-forward minus the unit direction
				// from Point to Player2). Facing the point gives 0 and a 90° turn gives 2. The
				// audio grows as the player turns away, and the radio button glows only when focus
				// is under 0.1.
				Vector3 targetDir = Player2.transform.position - Point.transform.position;
				float mag = targetDir.magnitude;
				targetDir = targetDir / mag;
				targetDir = (-Player2.transform.forward) - targetDir;
				float focus = Mathf.Abs (targetDir.x) + Mathf.Abs (targetDir.y) + Mathf.Abs (targetDir.z);
				MonsterAudio.GetComponent<AudioSource> ().volume = focus;
				if (focus < 0.1) {
					radio2.GetComponent<Radio> ().ButtonToGlow.SetActive (true);
				} else {
					radio2.GetComponent<Radio> ().ButtonToGlow.SetActive (false);
				}
			}
			if (monsterInGapAnimation && monsterInGapAnimation.active) {
				if (monsterInGapAnimation.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime >= 1) {
					// Destroy happens at the end of the frame, so the checks below still read this
					// animator in this pass.
					Destroy (monsterInGapAnimation);
					Zastavka.SetActive (true);
					SaveGame ("NoiseMain", 8);
					gap.SetActive (false);
					HintScript.TimerOnline = false;
				}
				// Between 10% and 100% of the animation, every pass takes 0.1 off each axis of the
				// gap scale while x is still above 0.1. A scale of 2 shrinks to about 0.1 over 19
				// passes.
				if (monsterInGapAnimation.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime > 0.1f) {
					if (monsterInGapAnimation.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime < 1) {
						if (gap.transform.localScale.x > 0.1F) {
							gap.transform.localScale = new Vector3 (gap.transform.localScale.x - 0.1F, 
								gap.transform.localScale.y - 0.1F, gap.transform.localScale.z - 0.1F);
						}
					}
				}
			}
			if (radioOnly.active || radioOnly2.active || radioOnly3.active) {
				// The deaded flag makes this block run once each time a radioOnly object turns on.
				// It locks the radio at frequency 0, slows the player to 1 unless radioOnly2 is
				// the one active, and starts putting away the held flashlight.
				if (Player.GetComponent<Player> ().deaded == false) {
					Player.GetComponent<Player> ().deaded = true;
					canChange.GetComponent<Radio> ().canChange = false;
					canChange.GetComponent<Radio> ().frequency = 0;
					if (!radioOnly2.active) {
						Player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_WalkSpeed = 1;
						Player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_RunSpeed = 1;
					}
					if (Player.GetComponent<Player> ().actItem) {
						Player.GetComponent<Player> ().stateInfo2 = Player.GetComponent<Player> ().flashlight.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);
						if (Player.GetComponent<Player> ().stateInfo2.IsName ("End") != true) {
							Player.GetComponent<Player> ().flashlight.GetComponent<Animator> ().SetBool ("goEnd", true);
							if (Player.GetComponent<Player> ().flashlight.GetComponent<Flashlight> ().actLight && Player.GetComponent<Player> ().flashlight.GetComponent<Flashlight> ().actLight.enabled == true) {
								Player.GetComponent<Player> ().flashlight.GetComponent<Flashlight> ().TimerLaunch = true;
							}
							StartCoroutine (Player.GetComponent<Player> ().WaitChangeItem ());
						}
					}
				}
			}
			if (radioOnly.active == false && radioOnly2.active == false && radioOnly3.active == false) {
				Player.GetComponent<Player> ().deaded = false;
				canChange.GetComponent<Radio> ().canChange = true;
				// Normal speeds come back only while neither the code animation nor the final
				// animation is holding the player at 0.
				if (!ExitRoomTryingCode.GetComponent<Animator> ().enabled && !EndOfLevel2Animation2.GetComponent<Animator> ().enabled) {
					Player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_WalkSpeed = 3.25F;
					Player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_RunSpeed = 5.2F;
				}
			}
			yield return new WaitForSeconds (WaitSeconds);
		}
	}
		
	public void SaveGame(string key,int value) {
		// CodeDoor2 is only ever set to 1 here, so an opened keypad door stays open after any
		// later save.
		if (KeyPad.GetComponent<KeypadScript> ().doorScriptOpen.doorEnable == true) {
			PlayerPrefs.SetInt ("CodeDoor2",1);
		}
		PlayerPrefs.SetInt (key, value);
		canvas.SetActive (true);
		saveImage.SetActive (true);
		// Playing from time 0 restarts the indicator on every save. Update hides it once the clip
		// has finished.
		saveImage.GetComponent<Animator>().Play("Save",0,0f);
		GameObject[] SwitchTrigger = GameObject.FindGameObjectsWithTag ("Switch");
		foreach (GameObject sw in SwitchTrigger) {
			if (sw.active && sw.GetComponent<TriggerLight> ()) {
				// Each active switch with a TriggerLight is stored under its own name as 1 or 0,
				// taken from its first light. Start reads these values back.
				if (sw.GetComponent<TriggerLight> ().pointLights [0].enabled) {
					PlayerPrefs.SetInt (sw.name, 1);
				} else {
					PlayerPrefs.SetInt (sw.name, 0);
				}
			}
		}
		if (mainObjectSwitch.SavePastObjStr () != string.Empty) {
			PlayerPrefs.SetString ("PastObj", mainObjectSwitch.SavePastObjStr ());
		}
	}

	void Loading(string levelName)
	{
		Cursor.visible = false;
		// Turning the component off stops Update from running while the loading screen works.
		enabled = false;
		LoadScreen.Instance.FakeLoading(levelName);
	}
}
