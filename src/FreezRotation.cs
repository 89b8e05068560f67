/*
 * Keeps the hands' rotation fixed and their sway scripts off while the tracked object stands
 * still. FixedUpdate turns the tracked object's movement per physics step into a speed and sets
 * the Walk and Run flags. While either flag is set, Update saves the current rotation and enables
 * MovementRotationForHands and ShakeHands. When both are clear, LateUpdate puts back the saved
 * rotation and disables them.
 */
using UnityEngine;

public class FreezRotation : MonoBehaviour {

	public Quaternion RotationSave;
	public MovementRotationForHands MovementRotationForHandsC;
	public ShakeHands ShakeHandsC;
	public GameObject ObjectToChackSpeed;
	public bool Run;
	public bool Walk;
	public float speedPerSec;
	public float speed2;
	public float TimerToBeginSpinObjetsInHands;
	public float TimerToBeginSpinObjetsInHandsB;
	public Vector3 oldPosition;
	// Use this for initialization
	void Start () {
		this.RotationSave = this.transform.rotation;
		this.MovementRotationForHandsC = this.GetComponent<MovementRotationForHands>();
		this.ShakeHandsC = this.GetComponentInChildren<ShakeHands>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Run || Walk)
		{
			this.RotationSave = this.transform.rotation;
			
			this.MovementRotationForHandsC.enabled = true;
			this.ShakeHandsC.enabled = true;
		}
	}

	void FixedUpdate()
	{
		if(this.ObjectToChackSpeed && this.ObjectToChackSpeed.active)
		{
			// In FixedUpdate, Time.deltaTime is the fixed step, so moving 0.1 units in a 0.02 s
			// step gives 5 per second, which the check below classes as Run.
			this.speedPerSec = Vector3.Distance(this.oldPosition, this.ObjectToChackSpeed.transform.position)/Time.deltaTime;
			this.speed2 = Vector3.Distance(this.oldPosition, this.ObjectToChackSpeed.transform.position);
			this.oldPosition = this.ObjectToChackSpeed.transform.position;
			
			// Walk is the default while the object is active, so between 1 and 3.5 per second it
			// stays Walk.
			this.Walk = true;
			this.Run = false;
			
			this.TimerToBeginSpinObjetsInHands = this.TimerToBeginSpinObjetsInHandsB;
		}
		
		if(this.speedPerSec>3.5f)
		{
			this.Walk = false;
			this.Run = true;
			this.TimerToBeginSpinObjetsInHands = this.TimerToBeginSpinObjetsInHandsB;
		}
		
		if(this.speedPerSec<1f)
		{
			this.Walk = false;
			this.Run = false;
			
			// Counts down only while standing still. Any movement resets it to
			// TimerToBeginSpinObjetsInHandsB.
			this.TimerToBeginSpinObjetsInHands -=Time.deltaTime;
		}
		
	}
	
	void LateUpdate()
	{
		if(!this.Run && !this.Walk)
		{
			this.transform.rotation = this.RotationSave;
		
		
			this.MovementRotationForHandsC.enabled = false;
			this.ShakeHandsC.enabled = false;
		}
	}
}
