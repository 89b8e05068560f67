/*
 * Switches ObjectToActivate on once when this component starts; the other callbacks do nothing.
 */
using UnityEngine;

public class CallActivation : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{

        ObjectToActivate.SetActive(true);

    }
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnDisable()
	{

	}

    public GameObject ObjectToActivate;
}
