/*
 * Disables a list of objects when the player is farther than DistanceToDisableObjects from this
 * object, and re-enables them once the player is closer.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoHider : MonoBehaviour {

	public List<GameObject> ListOfObjectsToDisable = new List <GameObject>();
	public float DistanceToDisableObjects;
	[Space(40)]
	public float DistanceToPlayer;
	public float DistanceToPlayer2;
	public GameObject MyBrotherToDontHide,PlayerG;
	bool Activated=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		DistanceToPlayer = Vector3.Distance (PlayerG.transform.position, this.transform.position);
		// Activated makes each switch happen once per crossing, not every frame; a distance
		// exactly at the threshold changes nothing.
		if (DistanceToPlayer > DistanceToDisableObjects && (Activated))
		{
			for (int i = 0; i < ListOfObjectsToDisable.Count; i++)
			{
				ListOfObjectsToDisable[i].SetActive(false);
				
			}
			Activated = false;
		}

		if(DistanceToPlayer < DistanceToDisableObjects && (!Activated))
		{
			for (int i = 0; i < ListOfObjectsToDisable.Count; i++)
			{
				ListOfObjectsToDisable[i].SetActive(true);


				
			}
			Activated = true;
		}
	}
}
