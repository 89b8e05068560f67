/*
 * When the player enters this trigger, plays the sound on les and enables its Animator. Nothing
 * happens while that sound is already playing, so repeat entries don't restart it.
 */
using UnityEngine;

public class InvisibleWall : MonoBehaviour {
	
	public	GameObject	player;
	public	GameObject	les;


	// Use this for initialization
	void Start () {

	}


	// Update is called once per frame
	void Update () 
	{

	}

	void	OnTriggerEnter(Collider other)
	{
		if(other.gameObject == this.player.gameObject)
		{
			if (!les.GetComponent<AudioSource>().isPlaying){
				les.GetComponent<AudioSource>().Play ();
				les.GetComponent<Animator>().enabled = true;
			}
		}
	}


}
