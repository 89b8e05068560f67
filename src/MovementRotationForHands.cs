/*
 * Sways this transform in reaction to two other objects turning. Every TimerToUpdate seconds it
 * samples the change in GameObjectToSaveRotationX's local X angle and GameObjectToSaveRotationY's
 * local Y angle. Any change beyond 12 degrees rotates this transform each frame at a fixed rate
 * scaled by PowerOfMovementHands, which drains while turning. Once both changes are small, power
 * is restored, and after TimeToChange the local rotation eases back to the one captured in Start.
 */
using UnityEngine;

public class MovementRotationForHands : MonoBehaviour {

    public float PowerOfMovementHands = 1;
    /// <summary>
    /// Copy of the inspector value taken in Start, restored whenever both sampled changes are
    /// within 12 degrees.
    /// </summary>
    private float PowerOfMovementHandsB = 1;
    [Space(50)]
    public bool Previous = false;
    public float SavedRotationX;
    public float SavedRotationY;

    public Vector3 SavedRotationXG;
    public Vector3 SavedRotationYG;
    public float DifferentsX;
    public float DifferentsY;
    Quaternion SavedRotation;

   Vector3 CurrentRotation;


    public GameObject GameObjectToSaveRotationX;
    public GameObject GameObjectToSaveRotationY;

    float TimeToMoveToStatPos;
    float TimeToBackUp;

    float TimeToChange = 0.7f;
    float TimeToChangeB = 0.7f;

    float TimerForHands;

    public float TimerToUpdate = 0.3f;
    public float TimerToUpdateB = 0.3f;

    Vector3 AngleForvard;
    float AngleBackUp;

    float AngleDifferece;

    float TimerBeforeAngleBackUp ;
    float TimerBeforeAngleBackUpB;


	void Start () {
        SavedRotation = transform.localRotation;
        PowerOfMovementHandsB = PowerOfMovementHands;
        AngleForvard = transform.forward;
    }
	
	void Update () {

        // AngleDifferece records how much the angle between forward and the starting forward
        // changed since the last sample; a change above 3 degrees drains power by deltaTime/4 per
        // frame.
        TimerBeforeAngleBackUp -= Time.deltaTime;

        if (TimerBeforeAngleBackUp < 0)
        {
            AngleDifferece = AngleBackUp - Vector3.Angle(AngleForvard, transform.forward);
            AngleBackUp = Vector3.Angle(AngleForvard, transform.forward);

            TimerBeforeAngleBackUp = TimerBeforeAngleBackUpB;

        }


        TimerToUpdate -= Time.deltaTime;
        if (TimerToUpdate < 0)
        {



            // DeltaAngle returns the signed shortest difference in -180..180, so a wrap from 359
            // to 1 counts as 2 degrees; the saved angles then become the base for the next sample.
            DifferentsX = Mathf.DeltaAngle(GameObjectToSaveRotationX.transform.localEulerAngles.x,SavedRotationXG.x);
     
            DifferentsY = Mathf.DeltaAngle(GameObjectToSaveRotationY.transform.localEulerAngles.y, SavedRotationYG.y);
            


            SavedRotationXG = GameObjectToSaveRotationX.transform.localEulerAngles;
            SavedRotationYG = GameObjectToSaveRotationY.transform.localEulerAngles;



            TimerToUpdate = TimerToUpdateB;
        }

            // A sampled change persists until the next sample, so this runs every frame for up to
            // TimerToUpdate seconds: yaw at 24 or -17 degrees per second times power, draining
            // power by deltaTime/3 and resetting the return timers.
            if (DifferentsY > 12)
            {
                transform.rotation = transform.rotation * Quaternion.Euler(0, 24 * Time.deltaTime * PowerOfMovementHands, 0);
                TimeToMoveToStatPos = 0;
                TimeToChange = 0;
                if (PowerOfMovementHands > 0)
                    PowerOfMovementHands -= Time.deltaTime/3;
            }
            if (DifferentsY < -12)
            {
                transform.rotation = transform.rotation * Quaternion.Euler(0, -17 * Time.deltaTime * PowerOfMovementHands, 0);
                TimeToMoveToStatPos = 0;
                TimeToChange = 0;
                if (PowerOfMovementHands > 0)
                    PowerOfMovementHands -= Time.deltaTime / 3;
            }

        if (Mathf.Abs(AngleDifferece) > 3)
        {
            if (PowerOfMovementHands > 0)
                PowerOfMovementHands -= Time.deltaTime / 4;
        }
           
            
                             
            // Pitch follows the same pattern at -20 and 18.5 degrees per second.
            if (DifferentsX > 12)
            {
                transform.rotation = transform.rotation * Quaternion.Euler(-20 * Time.deltaTime * PowerOfMovementHands, 0, 0);
                TimeToMoveToStatPos = 0;
                TimeToChange = 0;
                if (PowerOfMovementHands > 0)
                    PowerOfMovementHands -= Time.deltaTime / 3;
            }
            if (DifferentsX < -12)
            {
                transform.rotation = transform.rotation * Quaternion.Euler(18.5f * Time.deltaTime * PowerOfMovementHands, 0, 0);
                TimeToMoveToStatPos = 0;
                TimeToChange = 0;
                if (PowerOfMovementHands > 0)
                    PowerOfMovementHands -= Time.deltaTime / 3;
            }
                    



        // TimeToChange counts down only while both changes stay inside ±12.
        if (DifferentsX < 12 && DifferentsX > -12 && DifferentsY < 12 && DifferentsY > -12)
        {
            TimeToChange -= Time.deltaTime;
            PowerOfMovementHands = PowerOfMovementHandsB;
        }
        // The lerp factor grows by deltaTime/2, so it passes 0.99 after about 2 seconds.
        if (TimeToChange < 0)
        {
            
            
            TimeToMoveToStatPos += Time.deltaTime/2;
            transform.localRotation = Quaternion.Lerp(transform.localRotation, SavedRotation, TimeToMoveToStatPos);
        }
        // Rearms the 0.7 s delay once the return is nearly complete and backs the factor off
        // slightly.
        if (TimeToMoveToStatPos > 0.99f)
        {
            TimeToChange = TimeToChangeB;
            TimeToMoveToStatPos -= Time.deltaTime/2;
            if (TimeToMoveToStatPos < 0)
            {
                TimeToMoveToStatPos = 0;
            }
            TimerForHands = 0;
        }

        

    }
}
