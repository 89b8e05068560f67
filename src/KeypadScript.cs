/*
 * Runs a wall keypad as a mode that is entered when this component is enabled and left when it
 * disables itself. OnEnable freezes the first-person controller, moves a VR rig or starts the
 * approach animation, and highlights key 1. LateUpdate then moves the highlight, gathers digits,
 * checks four-digit entries and eases the main camera toward the pad. Exit reverses the setup,
 * waits a second while the camera eases back, and then sets enabled to false. Because of that,
 * OnEnable runs again in full on the next use.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityStandardAssets.Characters.FirstPerson;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VR;

public class KeypadScript : MonoBehaviour
{
	public GameObject keypadCanvas;
	public GameObject player;
	public DoorScript doorScriptOpen;

	public int code;
	public Text writeCode;
	public Color selColor;

	/// <summary>
	/// Holds children 0 to 9, so each list index is the digit that key enters.
	/// </summary>
	private List<Transform> keyButtons;

	private int curButton;
	/// <summary>
	/// Read from key 1 only, then restored onto every key that loses the highlight.
	/// </summary>
	private Color defColor;
	private Material curMat;
	private bool isChange;


	private Camera playerCamera;
	private Vector3 defCameraPos;
	private Quaternion defCameraRot;
	public Transform cameraKeypad;

	private bool isExit;

	private Animator anim;

	private bool stickMoveVertical=false;
	private bool stickMoveHorizontal=false;

	private Vector3 tempPosition;

	SteamStatsAndAchievements m_StatsAndAchievements;

	void Awake ()
	{
		keypadCanvas.SetActive (false);
		// The door stays locked until a correct code sets doorEnable.
		doorScriptOpen.doorEnable = false;
		writeCode.text = string.Empty;
	}

	void OnEnable ()
	{
		m_StatsAndAchievements = UnityEngine.Object.FindObjectOfType<SteamStatsAndAchievements>();


		player.GetComponent<FirstPersonController>().enabled = false;

		if (VRSettings.enabled) {
			// Saved so Exit can put the VR rig back where it was.
			tempPosition = player.transform.GetChild (0).position;
			if (Application.loadedLevelName == "level2") {
				player.transform.GetChild (0).position = new Vector3 (125.0260f, -10.157f, 19.5078f);
			}
			if (Application.loadedLevelName == "level2part1") {
				player.transform.GetChild (0).position = new Vector3 (47.6510f, 0.657f, 10.5667f);
			}
		} else {
			anim = player.GetComponentInChildren<Animator> ();
			anim.enabled = true;
			anim.SetTrigger ("goKeypad");
		}

		keyButtons = new List<Transform> ();
		for (int i = 0; i <= 9; i++) {
			keyButtons.Add (transform.GetChild (i));
		}

		curButton = 1;
		curMat = keyButtons [curButton].gameObject.GetComponent<Renderer> ().material;
		defColor = curMat.GetColor ("_EmissionColor");

		curMat.SetColor ("_EmissionColor", selColor);
		curMat.EnableKeyword ("_EMISSION");

		keypadCanvas.SetActive (true);

		// Captured before LateUpdate starts moving the camera, so Exit has the original pose to
		// return to.
		defCameraPos = new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y,Camera.main.transform.position.z);
		defCameraRot = new Quaternion (Camera.main.transform.rotation.x, Camera.main.transform.rotation.y,Camera.main.transform.rotation.z, Camera.main.transform.rotation.w);

		isChange = false;
		isExit = false;
	}

	void LateUpdate ()
	{
		int[] numbers = { 7, 8, 9 };

		// Clearing these flags when a stick returns to zero allows one highlight step per push
		// instead of one per frame.
		if (Input.GetAxis ("Vertical") == 0) {
			stickMoveVertical = false;
		}
		if (Input.GetAxis ("Horizontal") == 0) {
			stickMoveHorizontal = false;
		}
			
		if (Time.timeScale != 0) {
			if (Input.GetKeyDown (KeyCode.W) || (Input.GetAxis ("Vertical") > 0 && !stickMoveVertical)) {
				stickMoveVertical = true;
				// Keys form rows 1-2-3, 4-5-6 and 7-8-9, with 0 below 8. Up from the top row wraps
				// to 0, up from 0 goes to 8, and up from 6 goes to 3.
				if (curButton > 3 || curButton == 0) {
					if (curButton == 0) {
						curButton = 8;
						isChange = true;
					} else {
						curButton -= 3;
						isChange = true;
					}
				} else {
					curButton = 0;
					isChange = true;
				}
			}
			if (Input.GetKeyDown (KeyCode.A) || (Input.GetAxis ("Horizontal") < 0 && !stickMoveHorizontal)) {
				// Moves one key lower and stops at 1. From 4 this reaches 3 on the row above. From
				// 0 nothing happens.
				if (curButton > 1) {
					curButton--;
					isChange = true;
					stickMoveHorizontal = true;
				}
			}
			if (Input.GetKeyDown (KeyCode.S) || (Input.GetAxis ("Vertical") < 0 && !stickMoveVertical)) {
				stickMoveVertical = true;
				// Down from 7, 8 or 9 goes to 0. Otherwise it adds 3, so 5 goes to 8.
				if (curButton < 9 || (Array.IndexOf (numbers, curButton) != -1)) {
					if (Array.IndexOf (numbers, curButton) != -1) {
						curButton = 0;
						isChange = true;
					} else {
						curButton += 3;
						isChange = true;
					}
				}
			}
			if (Input.GetKeyDown (KeyCode.D) || (Input.GetAxis ("Horizontal") > 0 && !stickMoveHorizontal)) {
				if (curButton < 9 && curButton != 0) {
					curButton += 1;
					isChange = true;
					stickMoveHorizontal = true;
				}
			}

			if (Input.GetButtonDown ("Submit")) {
				// Appends the highlighted digit. At four characters the entry is compared as text
				// with code, and a wrong entry is cleared so a new one can start.
				writeCode.text += curButton;
				if (writeCode.text.Length == 4) {
					if (writeCode.text == code.ToString ()) {
						doorScriptOpen.doorEnable = true;
						doorScriptOpen.closed = false;
						if(code==1702 && m_StatsAndAchievements){
							m_StatsAndAchievements.ChangeAchive(8,1);
							m_StatsAndAchievements.StoreStats();
						}
						StartCoroutine (Exit ());
					} else {
						writeCode.text = string.Empty;
					}
				}
			}

			// Old key first: its emission is reset before curMat is pointed at the newly
			// highlighted key.
			if (isChange) {
				curMat.SetColor ("_EmissionColor", defColor);
				curMat.DisableKeyword ("_EMISSION");

				curMat = keyButtons [curButton].gameObject.GetComponent<Renderer> ().material;
				curMat.SetColor ("_EmissionColor", selColor);
				curMat.EnableKeyword ("_EMISSION");
				isChange = false;
			}

			if (Input.GetButtonDown ("Use")) {
				StartCoroutine (Exit ());
			}

			if (!isExit) {
				// Quaternion.Lerp clamps t to 1, so once Time.time passes 1 the rotation lands on
				// the target each frame. Position covers three times deltaTime of the remaining
				// distance per frame.
				Camera.main.transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (keyButtons [5].position - Camera.main.transform.position), Time.time);
				Camera.main.transform.position = Vector3.Lerp (Camera.main.transform.position, cameraKeypad.position, Time.deltaTime * 3f);
			} else {
				Camera.main.transform.rotation = Quaternion.Lerp (transform.rotation, defCameraRot, Time.time);
				Camera.main.transform.position = Vector3.Lerp (Camera.main.transform.position, defCameraPos, (Time.deltaTime * 2f));
			}
		}
	}

	IEnumerator Exit ()
	{
		if (VRSettings.enabled) {
			player.transform.GetChild (0).position = tempPosition;
		} else {
			anim.SetTrigger ("goKeypadRev");
			anim.speed = 1f;
		}

		curMat.SetColor ("_EmissionColor", defColor);
		curMat.DisableKeyword ("_EMISSION");

		// Setting isExit makes LateUpdate ease the camera back toward defCameraPos during the
		// one-second wait below.
		isExit = true;
		yield return new WaitForSeconds (1f);
		if (!VRSettings.enabled) {
			anim.enabled = false;
		}

		writeCode.text = string.Empty;
		keypadCanvas.SetActive (false);

		player.GetComponent<FirstPersonController>().enabled = true;

		// Stops LateUpdate and lets the next enable rebuild state in OnEnable.
		enabled = false;
	}

	IEnumerator WaitExit(){
		yield return new WaitForSeconds (1f);
		Exit ();
	}
}
