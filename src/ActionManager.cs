/*
 * Switches an enemy's NavMeshAgent between walking and running at the player, and runs a timed
 * attack sequence. Walk speed and turn rate are read from the agent in Awake, so RunOff can
 * restore them. Attack stops the agent and starts two coroutines at once: one turns the body
 * toward the player camera. The other fires the animation after 0.3 s, then resumes walking to a
 * new point after attackTime plus 0.1 s more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ActionManager : MonoBehaviour {

    public bool isRun;
    public bool isAttack;
    NavMeshAgent _navAgent;
    MoveNavMesh _moveNavMesh;
    Animator _animManager;
    public float walkSpeed;
    public float runSpeed = 4;
    public float walkAngular;
    public float runAngular = 80;
    public float attackTime = 2;
    public Transform playerCameraPos;
    AnimatorStateInfo stateInfo;
    Coroutine waitRunOff;

    private void Awake()
    {
        _navAgent = GetComponent<NavMeshAgent>();
        _moveNavMesh = GetComponent<MoveNavMesh>();
        _animManager = GetComponent<Animator>();

        walkSpeed = _navAgent.speed;
        walkAngular = _navAgent.angularSpeed;
        

        // Without an assigned target, the camera found under MoveNavMesh's player is used as the
        // point to face.
        if (!playerCameraPos)
        {
            
            playerCameraPos = _moveNavMesh.player.GetComponentInChildren<Camera>().transform;
        }
    }
    public void RunOn()
    {
        if (waitRunOff != null) StopCoroutine(waitRunOff);
        _moveNavMesh.moveMod = 0;
        _navAgent.speed = runSpeed;
        _navAgent.angularSpeed = runAngular;
        // The destination is the player's position at this call only; it is not followed here as
        // the player moves.
        _navAgent.SetDestination(_moveNavMesh.player.transform.position);
        _animManager.SetTrigger("goRun");
        _animManager.SetBool("isRun", true);
        GetComponent<Animator>().speed = 1.0f;
        isRun = true;
    }
    public void RunOff()
    {
        _moveNavMesh.moveMod = 2;
        _navAgent.speed = walkSpeed;
        _navAgent.angularSpeed = walkAngular;
        _navAgent.SetDestination(_moveNavMesh.NewGenerPoint(transform.position));
        _animManager.SetBool("isRun", false);
        isRun = false;
        // Eight seconds after this call, WaitRunOff changes moveMod from 2 to 1, unless RunOn comes first.
        waitRunOff = StartCoroutine(WaitRunOff());
    }

    public void Attack(int variant)
    {
        if (!isAttack) {
            isAttack = true;
            _moveNavMesh.enabled = false;
            _navAgent.destination = transform.position;
            _navAgent.isStopped = true;
            StartCoroutine(WaitAttack(variant));
            StartCoroutine(RotateToPlayer());
        }
    }

    IEnumerator RotateToPlayer()
    {
        Quaternion newRotation = Quaternion.LookRotation(playerCameraPos.position - transform.position);
        newRotation.y += 0.05f;
        _navAgent.speed = 0;

        float timePass = Time.deltaTime;

        // Every 0.05 s the slerp factor timePass/5 grows by 0.01, so turning speeds up; the loop
        // ends once the rotations' y components differ by at most 0.005.
        while (Mathf.Abs(transform.rotation.y - newRotation.y) > 0.005f)
        {
            newRotation = Quaternion.LookRotation(playerCameraPos.position - transform.position);
            newRotation.x = transform.rotation.x;
            newRotation.z = transform.rotation.z;
            newRotation = newRotation.normalized;
            transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, timePass / 5);
            timePass += 0.05f;
            yield return new WaitForSeconds(0.05f);
        }
    }



    IEnumerator WaitAttack(int variant)
    {
        yield return new WaitForSeconds(0.3f);
        _animManager.SetInteger("varAttack", variant);
        _animManager.SetTrigger("goAttack");
        StartCoroutine(WaitAfterAttack());
    }

    IEnumerator WaitAfterAttack()
    {
        yield return new WaitForSeconds(attackTime);
        _moveNavMesh.enabled = true;
        // MoveNavMesh is enabled only around this call and stays disabled after the attack.
        Vector3 newPoint = _moveNavMesh.NewGenerPoint(transform.position);
        _moveNavMesh.enabled = false;
        yield return new WaitForSeconds(0.1f);
        _navAgent.isStopped = false;
        _navAgent.SetDestination(newPoint);
        _navAgent.speed = walkSpeed;
        _animManager.SetBool("isRun", false);
    }
    IEnumerator WaitRunOff()
    {
        yield return new WaitForSeconds(8f);
        _moveNavMesh.moveMod = 1;
    }

}
