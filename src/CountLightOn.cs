/*
 * Counts the Switch-tagged objects whose first point light is on, shows that count after the quest
 * text's starting wording, and starts a blackout once the count reaches CriticalOn. Start takes
 * the first count from the scene. LightOnInc and LightOnDec then step the count, refresh the text
 * and recheck the threshold. Overload turns off every lit switch and disables its TriggerLight. It
 * then switches off every light under the IntLight and StatLight roots, borrowing one switch's
 * TriggerLight to update emission for each light.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CountLightOn : MonoBehaviour {

	
	/// <summary>
	/// LightOn is the running count of lit switches. CriticalOn is the threshold: with CriticalOn
	/// 5, the count reaching 5 runs Overload.
	/// </summary>
	public int LightOn, CriticalOn;
	public GameObject IntLight;
	public GameObject StatLight;
	public Text questText;
	public bool showText;
	public bool overloaded;
	string defText;

	// Use this for initialization
	void Start () {
		LightOn = 0;
		if (IntLight == null) {
			IntLight = GameObject.Find("Light");
		}
		if (StatLight == null) {
			StatLight = GameObject.Find("StaticLight");
		}
		GameObject[] goS = GameObject.FindGameObjectsWithTag("Switch");
		Light light;
		foreach (GameObject o in goS) {
			// Inactive switches and those without a TriggerLight are skipped, and only
			// pointLights[0] decides whether a switch counts as lit.
			if (o.active) {
				if(o.GetComponent<TriggerLight>() != null){
					light = o.GetComponent<TriggerLight>().pointLights[0];
					if (light.enabled) {
						LightOn ++;
					}
				}
			}
		}
		// The original text is saved once, so the count is appended to it rather than to the
		// previous count; "Lights" shows as "Lights 3".
		defText = questText.text;
		if (showText) {
			questText.enabled = true;
			questText.text = defText + ' ' + LightOn.ToString ();
		}
		// Overload can fire during Start if the scene already begins at or above the threshold.
		if (LightOn >= CriticalOn){
			Overload ();
		}
	}

	public void LightOnInc(){
		LightOn ++;						

		if (showText) {
			questText.enabled = true;
			questText.text = defText + ' ' + LightOn.ToString ();
		}

		if (LightOn >= CriticalOn){
			Overload ();
		}
	}

	public void LightOnDec(){
		LightOn --;
		
		if (showText) {
			questText.enabled = true;
			questText.text = defText + ' ' + LightOn.ToString ();
		}

		if (LightOn >= CriticalOn){
			Overload ();
		}
	}


	void Overload(){
		overloaded = true;
		GameObject[] goS = GameObject.FindGameObjectsWithTag("Switch");
		TriggerLight triggerLight;
		Light light;
		foreach (GameObject o in goS) {
			if(o.active)
				if(o.GetComponent<TriggerLight>() != null){
					triggerLight = o.GetComponent<TriggerLight>();
					light = triggerLight.pointLights[0];
					if (light.enabled) {
						// Lit switches are toggled off through their own Switch() before their
						// TriggerLight component is disabled.
						triggerLight.Switch();
					}
					triggerLight.enabled = false;
				}
		}
		//отключение
		List<Light> lights = new List<Light>();
		// The true argument also collects lights on inactive children.
		lights.AddRange(IntLight.GetComponentsInChildren<Light>(true));
		lights.AddRange(StatLight.GetComponentsInChildren<Light>(true));

		// The first switch's TriggerLight is enabled only for the EmissionSwitch calls and
		// disabled again afterwards. This needs at least one Switch-tagged object, and that object
		// must carry a TriggerLight.
		triggerLight = goS[0].GetComponent<TriggerLight>();
		triggerLight.enabled = true;
		foreach (Light l in lights) {
			if (l.enabled){
				l.enabled = false;
				triggerLight.EmissionSwitch(l);
			}
		}
		triggerLight.enabled = false;
		
		questText.enabled = false;

	}

	/// <summary>
	/// Fades the text in over 0.8 s, holds it, then fades it out between 3 and 3.5 s before hiding
	/// the text and its canvas. At 3.25 s the alpha is 1 - 0.25/0.5 = 0.5.
	/// </summary>
	IEnumerator ShowQuestInfo(){
		float showTime = 0; 
		questText.GetComponentInParent<Canvas>().gameObject.SetActive(true);
		questText.color = new Color (questText.color.r, questText.color.g, questText.color.b, 0);
		questText.enabled = true;
		questText.text = defText + ' ' + LightOn.ToString ();		
		while (showTime < 3.5f) {
			showTime += Time.deltaTime;
			if (showTime < 0.8f) {
				questText.color = new Color (questText.color.r, questText.color.g, questText.color.b, Mathf.Clamp01(showTime / 0.8f));
			}
			if (showTime > 3) {
				questText.color = new Color (questText.color.r, questText.color.g, questText.color.b, 1 - Mathf.Clamp01((showTime - 3)/0.5f));
			}
			yield return null;
		}
		questText.enabled = false;
		questText.GetComponentInParent<Canvas>().gameObject.SetActive(false);
	}
}
