/*
 * Polls a remote text file, splits it on '|' and uses the first field as a mode string and the
 * second as message text. Each result runs Actions, which writes a secret flag to PlayerPrefs,
 * tells MainMenu to recheck it, toggles an overlay and can turn VR off. The coroutine restarts
 * itself after 0.1 s, so polling continues while the object lives.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VR;
using System;
public class SecretAdmin : MonoBehaviour {
	public Image Fon;
	public Text SecretAdminText;
	public Image SecretImage;
	public AudioSource Click;
	[HideInInspector]
	public string SecretAdminType= "SecretKaput";
	private string SecretAdminLinksText;
	private string[] SecretAdminStringArray;
	private string SecretAdminLinks="http://noise-config.example/noise3.txt";
	private static SecretAdmin myInstance;
	private string SecretAdminImage = "http://noise-config.example/NoiseBlock.jpg";
	private Texture2D texture;
	private Rect rect;
	// Use this for initialization
	void Start () {
		StartCoroutine("SecretAdminLoad");
		SecretShow(false);

	}

	

	IEnumerator SecretAdminLoad()
	{
		WWW link = new WWW (SecretAdminLinks);
		
		yield return link;
		SecretAdminLinksText = link.text;
		// Only a first field under 100 characters is used; it must contain '<p>', which is
		// stripped, and a second field must exist.
		SecretAdminStringArray = SecretAdminLinksText.Split (char.Parse ("|"));
		if(SecretAdminStringArray[0].Length<100){
			SecretAdminStringArray[0] = SecretAdminStringArray[0].Remove(SecretAdminStringArray[0].IndexOf("<p>"),3);
			SecretAdminType = SecretAdminStringArray[0];
			SecretAdminText.text = SecretAdminStringArray[1];
		}
		Actions ();

		yield return new WaitForSeconds(0.1f);
		StartCoroutine("SecretAdminLoad");
	}


	void SecretShow(bool isShow){
		Fon.enabled = isShow;
		SecretAdminText.enabled = isShow;
		SecretImage.enabled = isShow;

	}

	void Actions(){
		if (SecretAdminType == "SecretOff") {
			SetSecretValue(0);
			SecretShow(false);

		}
		if (SecretAdminType == "SecretUI") {
			SetSecretValue(0);
			SecretShow(true);
		}
		if (SecretAdminType == "SecretNoPlay") {
			SetSecretValue(1);
		}

		// Any mode other than "1" ends with the flag at 1 and the overlay shown, even after the
		// branches above, so only "1" clears it.
		if (SecretAdminType != "1") {
			SetSecretValue(1);
			SecretShow(true);
			if (VRSettings.enabled) {
				VRSettings.enabled  = false;
				GameObject.Find("VRTurnOnOff").GetComponent<VRCameraScript>().ChangeState();
				GameObject.Find("VRTurnOnOff").GetComponent<VRCameraScript>().enabled = false;
			}
		} else {
			SetSecretValue(0);
		}
	}

	void SetSecretValue(int value){
		PlayerPrefs.SetInt("secret",value);
		PlayerPrefs.Save();
		if (GameObject.Find("MainMenu")) {
			GameObject.Find("MainMenu").GetComponent<MainMenu>().SecretCheck();
		}


	}


	public void LinkGo(){
		Click.Play ();
		Application.OpenURL("http://store.steampowered.com/app/676760/Noise/");

	}

	/// <summary>
	/// Finds the scene's SecretAdmin on first access and caches it.
	/// </summary>
	public static SecretAdmin Instance
	{
		get
		{
			if (myInstance == null) {      
				
				myInstance = FindObjectOfType(typeof(SecretAdmin)) as SecretAdmin;
				
			}
			return myInstance;
		}
	}



}
