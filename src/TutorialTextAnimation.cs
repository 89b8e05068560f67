/*
 * Shows a hint text at a repeating interval, pulses its colour, then fades it out. Start copies
 * the inspector timers into backup fields and, when TimerOnline is off, hides the text and its
 * parent Canvas, CanvasScaler and GraphicRaycaster. Update counts down the repeat timer and starts
 * ShowHint. ShowHint restores the timers from the backups, animates the text frame by frame until
 * its alpha reaches zero, then hides the canvas components again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VRStandardAssets.Menu;
using VRStandardAssets.Utils;
using UnityEngine.UI;

public class TutorialTextAnimation : MonoBehaviour {
	public float TimerToRepeatMessage = 300f;
	public float TimerToRepeatMessageB = 300f;
	public float TimerToDelay = 300f;
	public bool TimerOnline;
	public bool DelayBetwenRepeat;
	public float TimerToDesapire = 7f;
	private float TimerToDesapireBb;
	public float TimerToReapiring = 2f;
	private float TimerToReapiringBb;
	public float TimerToPinPong = 2f;
	public float TimerToPinPongTimer;
	private float TimerToPinPongBb;
	private float TimerToPinPongTimerBb;
	public float TimerToPinPongB = 2f;
	public float TimerToPinPongTimerB;
	public bool Pong;
	public bool Pin = true;
	public float SpeedOfFade= 2f;
	public Color Saved;
	public float TimeToChange = 2f;
	public bool RedB = true;
	public bool BlueB;

	[Space(30)]
	public CanvasGroup CanvasGG;

	public Text TextToChange;

	void Start () 
	{
		TimerToPinPongB = TimerToPinPong;
		Saved = new Color(TextToChange.color.r, TextToChange.color.g, TextToChange.color.b, 1);

		// The backup is taken before TimerOnline zeroes TimerToRepeatMessage. With the default
		// 300, the first hint starts on the first frame and later ones every 300 seconds.
		TimerToRepeatMessageB = TimerToRepeatMessage;	
		TimerToDesapireBb=TimerToDesapire;
		TimerToReapiringBb=TimerToReapiring;
		TimerToPinPongBb=TimerToPinPong;
		TimerToPinPongTimerBb=TimerToPinPongTimer;

		if (TimerOnline == true) 
		{
			DelayBetwenRepeat = false;
			TimerToRepeatMessage = 0;
		} 
		else 
		{
			TextToChange.enabled = false;
			TextToChange.GetComponentInParent<Canvas> ().enabled = false;
			TextToChange.GetComponentInParent<CanvasScaler> ().enabled = false;
			TextToChange.GetComponentInParent<GraphicRaycaster> ().enabled = false;
		}
	}

	void Update () 
	{
		TimerToDelay = TimerToDelay - Time.deltaTime;
		if (TimerToDelay < 0) 
		{
			DelayBetwenRepeat = false;
		}
		if (DelayBetwenRepeat == false) 
		{
			if (TimerOnline == true) 
			{
				TimerToRepeatMessage = TimerToRepeatMessage - Time.deltaTime;
				if (TimerToRepeatMessage < 0) 
				{
					// StartCoroutine runs ShowHint up to its first yield at once, and ShowHint
					// resets TimerToRepeatMessage there, so each expiry starts only one coroutine.
					StartCoroutine (ShowHint ());
				}
			}
		}

	}
	IEnumerator ShowHint () 
	{
		TextToChange.GetComponentInParent<Canvas> ().enabled = true;
		TextToChange.GetComponentInParent<CanvasScaler> ().enabled = true;
		TextToChange.GetComponentInParent<GraphicRaycaster> ().enabled = true;
		TextToChange.enabled = true;
		TimerToDesapire=TimerToDesapireBb;
		TimerToReapiring=TimerToReapiringBb;
		TimerToRepeatMessage = TimerToRepeatMessageB;
		TimerToPinPong = TimerToPinPongBb;
		TimerToPinPongTimer = TimerToPinPongTimerBb;
		TextToChange.color = new Color (1, 1, 1, 1);
		Pin = true;
		RedB = true;
		while (TextToChange.color.a > 0) 
		{
			TimerToDesapire = TimerToDesapire - Time.deltaTime;
			TimerToPinPong = TimerToPinPong - Time.deltaTime;

			if (TimerToDesapire > 0) 
			{	
				if (Pin == true) 
				{
					// The lerp factor moves at 1/4.5 per second, so rising from 0 to 0.3 takes
					// about 1.35 s and falling back to 0.005 takes about 1.33 s. The colour
					// therefore gets at most about 30% of the way to red or blue.
					TimerToPinPongTimer = TimerToPinPongTimer + Time.deltaTime/4.5f;
					if (TimerToPinPongTimer > 0.3f) 
					{
						Pin = false;
						Pong = true;
					}
				}

				if (Pong == true) 
				{
					TimerToPinPongTimer = TimerToPinPongTimer -  Time.deltaTime/4.5f;
					if (TimerToPinPongTimer < 0.005f) 
					{
						Pin = true;
						Pong = false;
					}
				}

					// Both lerps start from Saved, which holds alpha 1, so the white set above is
					// replaced on the first frame. If RedB and BlueB are both true, blue wins
					// because it is written last.
					if(RedB)
						TextToChange.color = Color.Lerp (Saved, new Color (1, 0, 0, 1), TimerToPinPongTimer);

					if (BlueB)
						TextToChange.color = Color.Lerp (Saved, new Color (0, 0, 1, 1), TimerToPinPongTimer);

			}

			if (TimerToDesapire < 0) 
			{
				// Once TimerToDesapire runs out, alpha drops by SpeedOfFade per second. With 2,
				// the text fades from 1 to 0 in half a second.
				TextToChange.color = new Color (TextToChange.color.r, TextToChange.color.g, TextToChange.color.b, TextToChange.color.a - Time.deltaTime*SpeedOfFade);
			}			

			TimerToReapiring = TimerToReapiring - Time.deltaTime;
			if (CanvasGG != null) 
			{
				if (TimerToReapiring > 0) 
				{
					CanvasGG.alpha = CanvasGG.alpha + Time.deltaTime/1.5f;
				}
			}
			yield return null;
		}
		TextToChange.enabled = false;
		TextToChange.GetComponentInParent<Canvas> ().enabled = false;
		TextToChange.GetComponentInParent<CanvasScaler> ().enabled = false;
		TextToChange.GetComponentInParent<GraphicRaycaster> ().enabled = false;
	}

}
