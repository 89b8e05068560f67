/*
 * Component with empty Start and Update methods; it does nothing.
 */
using UnityEngine;

public class TestForRotation : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
