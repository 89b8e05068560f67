/*
 * Bobs this object through a list of waypoints while a tracked object moves. FixedUpdate measures
 * that object's speed each step. Update sorts the speed into walk (1.5–3.5) or run (above 3.5) and
 * lerps toward the current waypoint, advancing within 0.05 and wrapping to the first. Below 1 it
 * eases back to waypoint 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShakeHands : MonoBehaviour {
	public bool ShakeWhenWalk;
	public bool ShakeWhenRun;
	public int NumberOfPositionToMove;
	public List<GameObject> PositionToMove=new List<GameObject>();
	public float speed = 2;
	public float SmoothTime=0.3f;
	public float speedRot=12;
	public float Runspeed=9;
	public float RunspeedRot=9;
	public float CallBackSpeed=2;
	public float Distance;
	public float speed2;
	public float speedPerSec;
	public Vector3 oldPosition;
	public GameObject ObjectToChackSpeed;
	// Use this for initialization
	void Start () {

	}
	void FixedUpdate(){
		// Inside FixedUpdate, deltaTime is the fixed step, so moving 0.06 in 0.02 s gives 3 units
		// per second, which counts as walking.
		speedPerSec = Vector3.Distance(oldPosition, ObjectToChackSpeed.transform.position)/Time.deltaTime;
		speed2 = Vector3.Distance(oldPosition, ObjectToChackSpeed.transform.position);
		oldPosition = ObjectToChackSpeed.transform.position;

	}


	// Update is called once per frame
	void Update () {

		// Between 1 and 1.5, or at exactly 3.5, no branch fires and the previous mode stays.
		if (speedPerSec> 1.5f && speedPerSec<3.5f) {
			ShakeWhenWalk = true;
			ShakeWhenRun = false;
				
			}
		if (speedPerSec>3.5f) {
			ShakeWhenWalk = false;
			ShakeWhenRun = true;
		}
		if (speedPerSec<1f) {
			ShakeWhenWalk = false;
			ShakeWhenRun = false;
			NumberOfPositionToMove = 0;
			// Scales the return by the Distance left from the last walk or run frame.
			transform.position = Vector3.Lerp(transform.position,PositionToMove[NumberOfPositionToMove].transform.position,Time.deltaTime*CallBackSpeed*Distance);
		}

		if(ShakeWhenWalk){
			Distance = Vector3.Distance(transform.position,PositionToMove[NumberOfPositionToMove].transform.position);
			if(Distance<0.05f){
				NumberOfPositionToMove++;
			}
			if(NumberOfPositionToMove>PositionToMove.Count-1){
				NumberOfPositionToMove=0;
			}
			
			transform.position =  Vector3.Lerp(transform.position,PositionToMove[NumberOfPositionToMove].transform.position,Time.deltaTime*speed);
			
			
			
		}


		if(ShakeWhenRun){
			Distance = Vector3.Distance(transform.position,PositionToMove[NumberOfPositionToMove].transform.position);
			if(Distance<0.05f){
				NumberOfPositionToMove++;
			}
			if(NumberOfPositionToMove>PositionToMove.Count-1){
				NumberOfPositionToMove=0;
			}
			
			transform.position = Vector3.Lerp(transform.position,PositionToMove[NumberOfPositionToMove].transform.position,Time.deltaTime*Runspeed);
			
		}




	}
	}
