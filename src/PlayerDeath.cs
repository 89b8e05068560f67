/*
 * Plays the player's death: PlayDeath switches off the item scripts and the Player component,
 * waits 0.3 s, enables the child Animator that has been off since Start, and triggers the death
 * animation for the given variant with a matching attack sound. After deathTime it records one
 * achievement step and puts any active pause menu into its defeat state.
 */
using System.Collections;
using UnityEngine;


	public class PlayerDeath: MonoBehaviour
	{
	    public float 
        deathTime = 3;
    public AudioSource
        attack1;
    public AudioSource
        attack2;
    public AudioSource
        attack3;
    public bool saveAch;

    public bool saveAch2;

    private SteamStatsAndAchievements m_StatsAndAchievements;

    void OnEnable()
    {
        m_StatsAndAchievements = FindObjectOfType<SteamStatsAndAchievements>();
    }

    void Start(){
		// Kept off until PlayDeath enables it, so the death animation cannot start early.
		GetComponentInChildren<Animator>().enabled = false;
	}


	public IEnumerator PlayDeath(GameObject flashlight, GameObject radio, int variant){

        if (flashlight)
        {
            if (flashlight.active == true)
            {
                flashlight.GetComponent<Flashlight>().enabled = false;
            }
        }
        if (radio)
        {
            if (radio.active == true)
            {
                radio.GetComponent<Radio>().enabled = false;
            }
        }
        Player player = GetComponent<Player>();
		player.enabled = false;
		
		yield return new WaitForSeconds(0.3f);
		
		Animator fpc_anim = GetComponentInChildren<Animator>();
		
		
		fpc_anim.enabled = true;
		
		fpc_anim.SetTrigger("goDeath");
		fpc_anim.SetInteger("varDeath", variant);
		
		
		// Variants 2 to 4 each play one attack sound; any other variant is silent.
		if (variant == 2)
        {
            attack1.GetComponent<AudioSource>().Play();
        }
        
        if (variant == 3)
        {
            attack2.GetComponent<AudioSource>().Play();
        }
        if (variant == 4)
        {
            attack3.GetComponent<AudioSource>().Play();
        }


        yield return new WaitForSeconds(deathTime);
        // saveAch limits the achievement update to once per component, and it only runs when a
        // stats object was found in OnEnable.
        if (saveAch == false)
        {
            if (m_StatsAndAchievements)
            {
                m_StatsAndAchievements.ChangeAchive(6, 1);
                m_StatsAndAchievements.StoreStats();
                saveAch = true;
            }
        }



            // The regular and VR pause menus are handled separately; each one found active is
            // flagged as a defeat and paused before ChangeState.
            if (GameObject.Find("PauseMenu") && GameObject.Find("PauseMenu").active == true)
        {
            GameObject.Find("PauseMenu").GetComponent<PauseMenu>().defeat = true;
            GameObject.Find("PauseMenu").GetComponent<PauseMenu>().pause = true;
            GameObject.Find("PauseMenu").GetComponent<PauseMenu>().ChangeState();
        }

        if (GameObject.Find("PauseMenuVR") && GameObject.Find("PauseMenuVR").active == true)
        {
            GameObject.Find("PauseMenuVR").GetComponent<PauseMenu>().defeat = true;
            GameObject.Find("PauseMenuVR").GetComponent<PauseMenu>().pause = true;
            GameObject.Find("PauseMenuVR").GetComponent<PauseMenu>().ChangeState();
        }

    }


    /// <summary>
    /// Polls every 0.01 s until the noise scale reaches 0.8, then until the grayscale ramp offset
    /// falls to -0.5; it changes neither value itself.
    /// </summary>
    IEnumerator AddEff(PP_Noise _noise, GrayscaleEffect _gray)
    {
        while (_noise.noiseScale < 0.8f)
        {
            yield return new WaitForSeconds(0.01f);
        }
        while (_gray.rampOffset > -0.5f)
        {
            yield return new WaitForSeconds(0.01f);
        }



    }
}
