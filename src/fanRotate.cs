/*
 * Spins the object every frame by rotationSpeed degrees per second on each axis.
 */
using UnityEngine;

public class fanRotate : MonoBehaviour {
	public Vector3 rotationSpeed = new Vector3(0, 0, 0);
	
	// Update is called once per frame
	void Update () {

		transform.Rotate (rotationSpeed * Time.deltaTime);
	}
}
