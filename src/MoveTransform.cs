/*
 * Moves a CharacterController toward a target every 0.1 s without a navmesh: toward the player
 * when moveMod is true, otherwise around the checkPoits list in a loop. Each tick turns toward the
 * target by at most turnSpeed*0.1 degrees and steps moveSpeed*0.1 forward while farther than 2
 * units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveTransform : MonoBehaviour
{
    public GameObject player;
    public float moveSpeed = 2;
    public float turnSpeed = 90;
    public bool moveMod = true;
    public List<Transform> checkPoits;


    private CharacterController _controller;
    private Transform _thisTransform;
    private Transform _targetTransform;
    

    void Start()
    {
        _controller = GetComponent<CharacterController>();
        _thisTransform = transform;
        if (moveMod)
        {
            _targetTransform = player.transform;
        }
        else
        {
            _targetTransform = checkPoits[0];

        }
        StartCoroutine(CoroutineUpdate());
    }

    IEnumerator CoroutineUpdate()
    {
        int actCheckPoint = 0;
        while(true){
        

        Vector3 playerDirection = (_targetTransform.position - _thisTransform.position).normalized;

        float angle = Vector3.Angle(_thisTransform.forward, playerDirection);
        float maxAngle = turnSpeed * 0.1f;
        Quaternion rot = Quaternion.LookRotation(_targetTransform.position - _thisTransform.position);
        // Slerp by maxAngle/angle caps the turn: turnSpeed 90 allows 9 degrees per tick, so a 45
        // degree gap uses 0.2, and smaller gaps snap.
        if(maxAngle<angle){
            _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, rot, maxAngle/angle);
        }else{
            _thisTransform.rotation = rot;
        }


        if ((_targetTransform.position - _thisTransform.position).sqrMagnitude > 2*2)
        {
            _controller.Move(_thisTransform.forward * moveSpeed * 0.1f);
        }else{
            if(moveMod){
                _targetTransform = player.transform;
            }else{
                // Within 2 units the next checkpoint is taken, wrapping from the last back to 0;
                // the list must be non-empty, since Start reads index 0.
                if(actCheckPoint==checkPoits.Count-1){
                    actCheckPoint = 0;
                }else{
                    actCheckPoint++;
                }
                _targetTransform = checkPoits[actCheckPoint];

            }
        }
        yield return new WaitForSeconds(0.1f);
        }
    }

    void Update()
    {

    }
}
