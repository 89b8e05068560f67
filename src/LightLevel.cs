/*
 * Keeps a list of lights whose colliders are inside this object's trigger and, when
 * CalcAmountLight is called, recomputes the parent Player's amountLight from them. Spot lights are
 * scored by a range and cone test, other lights by a raycast that must reach the Player-tagged
 * collider, and an active flashlight adds a fixed bonus.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightLevel : MonoBehaviour {
	public List<Light> LightsOnArea;  
	public Vector3 playerPos;
	public Transform controlPos;
	
	private Player _player;

	void Start () {
		// Start replaces any list set in the inspector with an empty one.
		LightsOnArea = new List<Light>();
		_player = GetComponentInParent<Player>();
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.GetComponent<Light>() || other.gameObject.GetComponentInChildren<Light>())
		{
			// The object's own Light is preferred over a child Light, and OnTriggerExit makes the
			// same choice, so exit removes the light that enter added.
			if(other.gameObject.GetComponent<Light>())
				LightsOnArea.Add(other.gameObject.GetComponent<Light>());
			else if(other.gameObject.GetComponentInChildren<Light>())
				LightsOnArea.Add(other.gameObject.GetComponentInChildren<Light>());
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.gameObject.GetComponent<Light>()|| other.gameObject.GetComponentInChildren<Light>())
		{
			if(other.gameObject.GetComponent<Light>())
				LightsOnArea.Remove(other.gameObject.GetComponent<Light>());
			else if(other.gameObject.GetComponentInChildren<Light>())
				LightsOnArea.Remove(other.gameObject.GetComponentInChildren<Light>());
		}
	}
	
	public void CalcAmountLight() {
		RaycastHit hit = new RaycastHit();
		
		_player.amountLight = 0;
		Color rayColor = Color.red;
		float distance = 0;
		
		foreach (Light curl in LightsOnArea) {			
			if(curl.enabled) {
			if(curl.type == LightType.Spot) {			
				playerPos = transform.position;
				distance = (playerPos - curl.transform.position).sqrMagnitude;
			
				// Both sides are squared, so no square root is needed; the contribution divides by
				// squared distance, e.g. range 10, intensity 2, squared distance 16 adds 1.25.
				if(distance < curl.range*curl.range) {
					rayColor = Color.blue;
					// Cone test: the dot product times 1000 must reach 980 minus spotAngle, so a
					// spotAngle of 30 needs a dot of at least 0.95.
					if (Vector3.Dot(curl.transform.forward, (playerPos-curl.transform.position).normalized) * 1000 >= 980 - curl.spotAngle) {
						_player.amountLight += curl.range * curl.intensity/distance;
						rayColor = Color.green;
					}
				}
				Debug.DrawLine(curl.transform.position, playerPos, rayColor);
			} else {
				playerPos = transform.position;
			
				if(Physics.Raycast(curl.transform.position, playerPos-curl.transform.position, out hit)) {
					// Hits nearer than 1 unit are skipped; here the contribution divides by the
					// unsquared hit distance.
					if(hit.distance < curl.range && hit.distance > 1) {
						if(hit.collider.tag == "Player") {
							_player.amountLight += curl.range * curl.intensity/hit.distance;
							Debug.DrawLine(curl.transform.position, hit.point, Color.green);
						} else {
							Debug.DrawLine(curl.transform.position, hit.point, Color.blue);
						}
					}
				} else {
					Debug.DrawRay(curl.transform.position, playerPos-curl.transform.position , Color.red);		
				}
			}
		}
		}
		// An enabled flashlight light adds a flat 4 when actItem is set.
		if(_player.actItem) {
			Light flashLight = _player.flashlight.GetComponentInChildren<Light>();
			if(flashLight) 
				if(flashLight.enabled)
					_player.amountLight += 4;
		}
	}
}
