using UnityEngine;

public class SoundVolume : MonoBehaviour {
	public GameObject MainScript;
	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerStay(){
		MainScript.GetComponent<FirstLevelMainScript>().inside=true;
	}
	void OnTriggerExit(){
		MainScript.GetComponent<FirstLevelMainScript>().inside=false;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
