/*
 * Drives a 12-button on-screen keypad from the keyboard to unlock a door. The canvas starts hidden
 * and the door locked. WASD moves a highlight across buttons in rows of three, Return fires the
 * highlighted button and E leaves. Digits build an entry of up to four characters, and a matching
 * entry opens the door. Leaving hides the canvas, clears the entry, re-enables the player
 * controller and disables this script.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class Keypad2dScript : MonoBehaviour {

	public GameObject keypadCanvas;
	public FirstPersonController fpc;
	public DoorScript doorScriptOpen;
	public int code;
	public Text writeCode;
	public Color selColor;

	private Button[] keyButtons;
	private int curButton;

	private Color defColor;

	// Use this for initialization
	void Awake () {
		keypadCanvas.SetActive(false);
	}

	void Start(){
		writeCode.text = string.Empty;
		// true includes inactive buttons, which is needed because Awake hid the canvas. Hierarchy
		// order decides which index each button gets.
		keyButtons = keypadCanvas.GetComponentsInChildren<Button>(true);
		curButton = 0;
		defColor = keyButtons[0].image.color;
		keyButtons [0].image.color = selColor;
		doorScriptOpen.doorEnable = false;
	}

	// LateUpdate is called once per frame
	void LateUpdate () {
		if (Input.GetKeyDown (KeyCode.W)) {
			if (curButton > 2) {
				keyButtons[curButton].image.color = defColor;
				curButton -= 3;
				keyButtons[curButton].image.color = selColor;
			}
		}
		if (Input.GetKeyDown (KeyCode.A)) {
			if (curButton > 0) {
				keyButtons[curButton].image.color = defColor;
				curButton--;
				keyButtons[curButton].image.color = selColor;
			}
		}
		if (Input.GetKeyDown (KeyCode.S)) {
			if (curButton < 9) {
				keyButtons[curButton].image.color = defColor;
				curButton += 3;
				keyButtons[curButton].image.color = selColor;
			}
		}
		if (Input.GetKeyDown (KeyCode.D)) {
			// D steps to the next index, so it wraps to the next row, e.g. from 2 to 3.
			if (curButton < 11) {
				keyButtons[curButton].image.color = defColor;
				curButton++;
				keyButtons[curButton].image.color = selColor;
			}
		}

		if (Input.GetKeyDown (KeyCode.Return)) {
			keyButtons[curButton].onClick.Invoke();
		}
		if (Input.GetKeyDown (KeyCode.E)) {
			Exit ();
		}
	}

	public void PressNum(int num){
		if (writeCode.text.Length < 4){
			writeCode.text+=num;
		}
	}

	public void PressDel(){
		if (writeCode.text.Length>0){
			writeCode.text = writeCode.text.Substring(0, writeCode.text.Length-1);
		}
	}


	public void PressAcc(){
		if (writeCode.text.Length == 4){
			// int.ToString drops leading zeros, so only codes from 1000 to 9999 can ever match.
			if (writeCode.text == code.ToString()){
				Exit ();
				doorScriptOpen.doorEnable = true;
				Debug.Log("Дверь открыта!");
			}
			else{
				writeCode.text = string.Empty;
				Debug.Log ("Неверный пароль!");
			}
		}
	
	}

	private void Exit(){
		keypadCanvas.SetActive (false);
		writeCode.text = string.Empty;
		fpc.enabled = true;
		this.enabled = false;
	}
}
