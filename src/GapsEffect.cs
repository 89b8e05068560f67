/*
 * Every 0.16 seconds, checks whether this object lies within any active gap, taken as a sphere
 * whose radius is half the gap's x scale. While it does, the grayscale effect is on and the noise
 * scale and the sound volume rise by 0.1 per tick until the noise reaches 2. Outside all gaps both
 * fall by 0.1 per tick and clamp at 0, so a full rise or fall takes about 20 ticks, or 3.2
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class GapsEffect : MonoBehaviour 
{

	public	GameObject[]	gap;
	private	PP_Noise 		Effect;
	private	GrayscaleEffect		Effect2;

	private	float 		WaitSeconds = 0.16f;
	public 	bool		inside;
	public	AudioSource	Zvon;

	// Use this for initialization
	void Start () 
	{
		
	}

	void OnEnable()
	{
		Zvon=Zvon.GetComponent<AudioSource>();
		Effect = GetComponent<PP_Noise>();
		Effect2 = GetComponent<GrayscaleEffect>();

		StartCoroutine (CoroutineUpdate ());
	}
	
	IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			inside = false;
			// Grayscale is turned off at the start of each tick and back on only if some gap still
			// contains the object.
			Effect2.enabled = false;
			
			foreach (GameObject thegap in this.gap)
			{
				if(thegap && thegap.active)
				{
					if( Vector3.Distance(thegap.transform.position, this.transform.position) < thegap.transform.localScale.x/2)
					{
						inside = true;
						Effect2.enabled = true;
						Debug.Log(Effect);
						
						// Each containing gap adds its own step, so two overlapping gaps raise the
						// noise by 0.2 per tick.
						if(Effect.noiseScale<2)
						{
							Effect.noiseScale += 0.1f;
							Zvon.volume+=0.1f;
						}
					}
				}
			}
			
			if(!inside)
			{
			
				if(this.Effect.noiseScale>0)
				{
					if(this.Effect.noiseScale-0.1f>0){
						this.Effect.noiseScale -= 0.1f;
						this.Zvon.volume-=0.1f;
					}
					else{
						this.Effect.noiseScale = 0;
						this.Zvon.volume=0;
					}
				}
				
			}
					
			yield return new WaitForSeconds (this.WaitSeconds);
		}

	}

	// Update is called once per frame
	void Update () 
	{

	}
}
