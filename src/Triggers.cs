/*
 * Shows the assigned message when any collider enters this trigger, then destroys this object so
 * the trigger fires only once.
 */
using UnityEngine;

public class Triggers : MonoBehaviour {

	public GameObject message;

	void Start () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		message.SetActive (true);
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
