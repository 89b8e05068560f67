/*
 * The first time the player comes within DistanceToComplete, this reports ActivateThis as
 * completed to the player's FindPathToTarget, but only if that component's CurrentTarget is not
 * already past it.
 */
using UnityEngine;

public class DistanceToPlayerChack : MonoBehaviour {

	public GameObject PlayerG;
	public float DistanceToComplete = 4f;
	public int ActivateThis = 0;
	public bool DontCalled = true;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
		float Distance = Vector3.Distance(this.transform.position, PlayerG.transform.position);
		
		if(Distance < DistanceToComplete && DontCalled)
		{
			
			
			// Together the two clauses mean CurrentTarget <= ActivateThis. DontCalled is cleared
			// even when this test fails or the component is missing, so the first approach always
			// uses up the trigger.
			if(PlayerG.GetComponentInChildren<FindPathToTarget>() != null &&  PlayerG.GetComponentInChildren<FindPathToTarget>().CurrentTarget < ActivateThis 
			   || PlayerG.GetComponentInChildren<FindPathToTarget>() != null && PlayerG.GetComponentInChildren<FindPathToTarget>().CurrentTarget == ActivateThis)
			   PlayerG.GetComponentInChildren<FindPathToTarget>().TargetCOMPLETE(ActivateThis);
			
			DontCalled = false;
			
		}
			
	}
}
