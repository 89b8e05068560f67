/*
 * Measures the player's distance every frame and, the first time it drops below DistanceToDie,
 * calls Player.Dead with TypeOfDead. DieAlready makes this happen only once.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour {

	public GameObject PlayerG;
	
	public float DistanceToPlayer;
	public float DistanceToDie = 5f;
	
	public bool DieAlready = false;
	
	public int TypeOfDead = 6;
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
		DistanceToPlayer = Vector3.Distance(PlayerG.transform.position, this.transform.position);
		
		// The comparison is strict, so a player exactly at DistanceToDie survives. Clearing
		// DieAlready re-arms the zone.
		if(DistanceToDie > DistanceToPlayer && DieAlready == false)
		{
			
			DieAlready = true;
			
			PlayerG.GetComponent<Player>().Dead(TypeOfDead);
			
		}
		
	}
}
