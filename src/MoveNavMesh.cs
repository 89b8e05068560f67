/*
 * Drives an enemy's NavMeshAgent according to moveMod: chasing the player (0), walking among
 * tagged checkpoints (1), roaming to random points around itself (2), visiting a supplied list of
 * targets (3), or heading to one position before resuming checkpoint patrol (4). Start gathers the
 * checkpoints and sets a first destination. A coroutine started in OnEnable then ticks every 0.1
 * s: it opens doors ahead, pauses the agent while the player's GapsEffect reports inside, and
 * picks a new destination on arrival. In chase mode it instead attacks when close and visible, or
 * re-paths toward the player. RndNearPoint and NewGenerPoint supply destinations, and the shared
 * targets list and actTarget index tie each chosen point to its later removal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class MoveNavMesh : MonoBehaviour
{
    public static Random rnd = new Random();
    public GameObject player;
    /// <summary>
    /// Mode selector read by Start and by every coroutine tick; modes 3 and 4 switch to 1 once
    /// their goal is used up, and only mode 0 takes the chase branch.
    /// </summary>
    public byte moveMod = 0;
    /// <summary>
    /// Cleared and refilled in Start from objects tagged "CheckPoint", so entries set in the
    /// inspector are replaced.
    /// </summary>
    public List<Transform> checkPoits;
    public GameObject prefabPatrolPoint;

    /// <summary>
    /// Working list that RndNearPoint chooses from; each reached entry is removed at actTarget, so
    /// a patrol lap visits every point before the list is refilled.
    /// </summary>
    public List<Transform> targets;
    public GameObject catterPlane; // cater
    /// <summary>
    /// Origins of the line-of-sight rays checked before an attack; every one of them must hit the
    /// player for the attack to happen.
    /// </summary>
    public Transform[] visibleCheckObj;

    /// <summary>
    /// Squared in the coroutine as the chase limit beyond which ActionManager.RunOff is called.
    /// </summary>
    public float maxFollowDist = 20;
    /// <summary>
    /// Squared as the attack range; grows by 1 on each tick where the path to the player is only
    /// partial and is reset otherwise.
    /// </summary>
    public float maxAttackDist = 4;
    public float patrolRange = 10;
    public float _angle;
    public float _dist;
    private bool isLoop = true;
    private NavMeshAgent _navAgent;
    private GameObject point;
    private NavMeshPath targetPath;
    /// <summary>
    /// Index into targets of the point last chosen by RndNearPoint; the coroutine removes that
    /// entry on arrival, so targets must not change between the choice and the removal.
    /// </summary>
    private int actTarget;
    private ActionManager _actManager;
    private NavMeshHit navPoint;
    private GapsEffect ge;
    private Enemy _enemy;

    /// <summary>
    /// Kept so that re-enabling stops the previous loop before starting a new one, leaving a single
    /// loop running.
    /// </summary>
    private Coroutine lastRoutine = null;
    void Start()
    {
        //Назначаем агента, менеджер действий, врага
        _navAgent = GetComponent<NavMeshAgent>();
        _actManager = GetComponent<ActionManager>();
        _enemy = GetComponent<Enemy>();

        targetPath = new NavMeshPath();
        ge = player.GetComponentInChildren<GapsEffect>();

        checkPoits.Clear();
        GameObject[] checkPointObjects = GameObject.FindGameObjectsWithTag("CheckPoint");
        foreach(GameObject checkPointObject in checkPointObjects){
            checkPoits.Add(checkPointObject.GetComponent<Transform>());
        }
        

        // Mode 0 hands control to ActionManager.RunOn; mode 1 copies the checkpoints into targets
        // before choosing; mode 3 uses targets as set in the inspector or by LightOn.
        switch (moveMod)
        {
            case 0:
                GetComponent<ActionManager>().RunOn();
                break;
            case 1:
                targets = new List<Transform>(checkPoits);
                _navAgent.SetDestination(RndNearPoint());
                break;
            case 2:
                _navAgent.SetDestination(NewGenerPoint(transform.position));
                break;
            case 3:
                _navAgent.SetDestination(RndNearPoint());
                break;
        }
    }
    private void OnEnable()
    {
        if (lastRoutine != null){
			StopCoroutine(lastRoutine);
		}
        lastRoutine = StartCoroutine (CoroutineUpdate ());
    }
    IEnumerator CoroutineUpdate () {
		yield return new WaitForSeconds(0.5f);
		// Squared once here, e.g. maxFollowDist 20 gives 400; stopRun is recomputed on each chase
		// tick because maxAttackDist can grow, and maxAttack keeps the starting value for the
		// reset.
		float stopRun = maxAttackDist*maxAttackDist;		
		float startRun = maxFollowDist*maxFollowDist;				
		float maxAttack = maxAttackDist;
		RaycastHit hit = new RaycastHit();
		while (isLoop) {
			OpenDoor();

			// While ge.inside is set, the agent is stopped unless it is already stopped or has
			// arrived; it resumes once the flag clears, and everything below runs only for a
			// moving agent.
			if(ge.inside){
			 if ( !(_navAgent.isStopped || _navAgent.remainingDistance<=_navAgent.stoppingDistance)){
				 _navAgent.isStopped = true;
			 }
			}else if (_navAgent.isStopped){
				_navAgent.isStopped = false;
			}
			if (_navAgent.isStopped == false){
				// remainingDistance can be Infinity while unknown, so the arrival test excludes
				// that value and any pending path.
				_dist = _navAgent.remainingDistance;
				//Конец пути, задаём новую цель для передвижения
				if (_dist != Mathf.Infinity && _dist<=_navAgent.stoppingDistance && (moveMod!=0 ) && !_navAgent.pathPending)
				{                                                   
					switch (moveMod)
					{
						case 1:
							// Mode 1: with one or no targets left, the full checkpoint list is
							// restored; otherwise the reached entry is removed. For example, 5
							// checkpoints are removed down to 1 and then refilled.
							if (targets.Count == 1 || targets.Count == 0)
							{
								targets = new List<Transform>(checkPoits);
							}
							else{
								targets.RemoveAt(actTarget);
							}
							_navAgent.SetDestination(RndNearPoint());
							break;
						case 2:
							// Draws random points until the agent has a path or one is being
							// computed.
							do{
							_navAgent.SetDestination(NewGenerPoint(transform.position));
							}while (!_navAgent.hasPath && !_navAgent.pathPending);
							break;
						case 3:
							// Mode 3 removes reached targets the same way. When they run out, it
							// switches to mode 1 with a random nearby point, and mode 1 refills
							// targets on its next arrival.
							if (targets.Count == 1 || targets.Count==0)
							{
								moveMod = 1;
								_navAgent.SetDestination(NewGenerPoint(transform.position));
							}
							else{
								targets.RemoveAt(actTarget);
								_navAgent.SetDestination(RndNearPoint());
							}
							break;
						// Arrival ends a GoToPos trip: walking speeds are restored and checkpoint
						// patrol resumes from whatever remains in targets.
						case 4:
							moveMod = 1;
							_navAgent.speed = _actManager.walkSpeed;
							_navAgent.angularSpeed = _actManager.walkAngular;       
							_navAgent.SetDestination(RndNearPoint());
							break;
					}
					
					// Optional marker: the previous marker is destroyed and a new one placed at
					// the current destination.
					if(prefabPatrolPoint){
						Destroy(point);
						point = Instantiate(prefabPatrolPoint, _navAgent.destination, Quaternion.identity) as GameObject;
					}
				}
				else if (moveMod == 0)//персонаж игрока обнаружен
				{// гонка 
					if ((player.transform.position-transform.position).sqrMagnitude != 0)
					{
						_navAgent.CalculatePath(player.transform.position, targetPath);
						// A partial path means the player can't be reached on the mesh, so the
						// attack range widens by 1 per tick. For example, from 4 to 7 after three
						// partial ticks, giving stopRun 49.
						if(targetPath.status==NavMeshPathStatus.PathPartial){
							maxAttackDist +=1;
						}else{
							maxAttackDist = maxAttack;
						}
						stopRun = maxAttackDist*maxAttackDist;

						float dist = _enemy.distToPlayer;
						// dist is compared against the squared ranges computed above.
						if (dist >= startRun) //персонажа игрока потеряли из виду 
						{
							_actManager.RunOff();//переключаем режим на патруль в Action Manager
						}
						else if (dist <= stopRun && _actManager.isRun && !_actManager.isAttack && !player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_Jumping) //для атаки [далеко не бежим \ чтобы не останавливать смену анимаций бега на перемещение руками при повороте камерой]
						{
							// Reached only when within stopRun, running, not already attacking and
							// with the player not jumping; each ray aims at the player camera, and
							// the first one that hits anything other than the player cancels the
							// attack.
							bool isVisible = true;
							foreach(Transform t in visibleCheckObj){
								Vector3 diff = _actManager.playerCameraPos.position - t.position;
								Physics.Raycast(t.position, diff, out hit);
								Debug.DrawLine( t.position, hit.point, Color.magenta );
								if (hit.transform != player.transform){
									isVisible = false;
									break;
								}
							}
							if(isVisible){
								// Integer Range excludes its upper bound, so variant is 2, 3 or 4;
								// the same value goes to Player.Dead and ActionManager.Attack, and
								// clearing isLoop ends this coroutine after the current tick.
								int variant = UnityEngine.Random.Range(2, 5);//топаем ногой или машем руками
								player.GetComponent<Player>().Dead(variant);
								_actManager.Attack(variant);
								isLoop = false;
							}
						}
						else
						{
							// If heading straight for the player gives no path, the navmesh is
							// sampled within patrolRange around the player instead. The sample
							// point is one unit lower when the height gap exceeds 1.
							_navAgent.SetDestination(player.transform.position);
							if ((!(_navAgent.hasPath)))
							{
								if(Mathf.Abs(player.transform.position.y-transform.position.y)>1)
								{
									NavMesh.SamplePosition(new Vector3(player.transform.position.x, player.transform.position.y - 1, player.transform.position.z), out navPoint, patrolRange, 1);
								}
								else
									NavMesh.SamplePosition(player.transform.position, out navPoint, patrolRange, 1);
								_navAgent.SetDestination(navPoint.position);
							}
						}
						if (prefabPatrolPoint)
						{
							Destroy(point);
							point = Instantiate(prefabPatrolPoint, _navAgent.destination, Quaternion.identity) as GameObject;
						}
					}
				}

				// Walking speed follows the angle between velocity and facing. Above 40 degrees,
				// speed is walkSpeed*(40/angle)-0.2, so 80 degrees with walkSpeed 2 gives 0.8 and
				// animator speed 0.3. Otherwise speed, angular speed and animator speed climb 0.1
				// per tick back to their walk caps.
				if ((moveMod != 0) && (!_actManager.isRun))//на основе угла между целевым направлением и взглядом направления меняем скорость и анимацию 
				{
					//передвижение пешком
					_angle = Vector3.Angle(_navAgent.velocity.normalized, transform.forward);
					if (_angle > 40)
					{
						_navAgent.speed = _actManager.walkSpeed*(40/_angle)- 0.2f;
						_navAgent.angularSpeed = _actManager.runAngular;
						GetComponent<Animator>().speed = 40/_angle- 0.2f;
					}
					else if (_navAgent.speed<_actManager.walkSpeed)
					{
						_navAgent.speed = Mathf.Min(_navAgent.speed+0.1f, _actManager.walkSpeed);
						_navAgent.angularSpeed = Mathf.Min(_navAgent.angularSpeed+0.1f, _actManager.walkAngular);
						GetComponent<Animator>().speed = Mathf.Min(GetComponent<Animator>().speed+0.1f, 1);
					}
				}
			}
			
			yield return new WaitForSeconds (0.1f);
		}
	}
	/// <summary>
    /// Поиск по списку точек следований точек, наиближайше к цели
    /// </summary>
    /// <returns>позиция на сетке выбранной точки</returns>
    public Vector3 RndNearPoint() 
    {
        // targets must not be empty, since targets[actTarget] is read at the end.
        if (targets.Count == 1)
        {
            actTarget = 0;
        }
        else
        {
            // Candidates are targets within 2 units of this object's height, so other floors are
            // skipped; if none qualify, every target becomes a candidate.
            List<int> fTargetsIndex = new List<int>();
            for (int i = 0; i <= targets.Count - 1; i++)
            {
                if (Mathf.Abs(targets[i].position.y - transform.position.y) < 2f)
                {
                    fTargetsIndex.Add(i);
                }
            }
            if (fTargetsIndex.Count == 0)
            {
                for (int i = 0; i <= targets.Count - 1; i++)
                {
                    fTargetsIndex.Add(i);
                }
            }
            if (fTargetsIndex.Count == 1)
            {
                actTarget = fTargetsIndex[0];
            }
            else
            {
                actTarget = fTargetsIndex[0];
                float distanceSqr = (targets[fTargetsIndex[0]].position - transform.position).sqrMagnitude;
                // With up to three candidates, the nearest by squared distance wins.
                if (fTargetsIndex.Count <= 3)
                {
                    for (int i = 1; i <= fTargetsIndex.Count - 1; i++)
                    {
                        if ((targets[fTargetsIndex[i]].position - transform.position).sqrMagnitude < distanceSqr)
                        {
                            actTarget = fTargetsIndex[i];
                            distanceSqr = (targets[fTargetsIndex[i]].position - transform.position).sqrMagnitude;
                                
                        }
                    }

                }else
                {
                    // With more candidates, the scan starts from the first three. Any later
                    // candidate closer than the best distance so far overwrites one of three
                    // slots, and the slot index cycles 0,1,2 on every candidate checked. A random
                    // slot is then returned, so the choice lands among near points rather than
                    // always the nearest.
                    int[] near3Target = new int[3] { fTargetsIndex[0], fTargetsIndex[1], fTargetsIndex[2] };
                    byte minNear3Target = 0;

                    for (int i = 3; i <= fTargetsIndex.Count - 1; i++)
                    {
                        if ((targets[fTargetsIndex[i]].position - transform.position).sqrMagnitude < distanceSqr)
                        {
                            near3Target[minNear3Target] = fTargetsIndex[i];
                            distanceSqr = (targets[fTargetsIndex[i]].position - transform.position).sqrMagnitude;
                        }
                        if (minNear3Target == 2)
                            minNear3Target = 0;
                        else
                            minNear3Target++;
                    }
                    actTarget = near3Target[UnityEngine.Random.Range(0, 3)];
                }               
            }
        }
        
        // The chosen target is snapped to the navmesh within 4 units using area mask 1.
        NavMesh.SamplePosition(targets[actTarget].position, out navPoint, 4, 1);
        return navPoint.position;
    }
    /// <summary>
    /// Случайная точка на сетке, но в пределах заданной зоны
    /// </summary>
    /// <returns>Случайная точка</returns>
    public Vector3 NewGenerPoint(Vector3 soursePoint)
    {
        // The offset is horizontal, up to patrolRange from the current position. Draws repeat
        // until the squared distance reaches half of patrolRange squared, i.e. about 0.71 of the
        // range, e.g. 7.07 for a range of 10.
        Vector3 randomDirection = transform.position + new Vector3(UnityEngine.Random.insideUnitCircle.x,0.01f,UnityEngine.Random.insideUnitCircle.y) * patrolRange;
        while((randomDirection-transform.position).sqrMagnitude<(patrolRange*patrolRange/2)){
            randomDirection = transform.position + new Vector3(UnityEngine.Random.insideUnitCircle.x,0.01f,UnityEngine.Random.insideUnitCircle.y) * patrolRange;
        }
        // Модифицируем location, определяя ближайшую доступную точку на сетке
        NavMesh.SamplePosition(randomDirection, out navPoint, patrolRange, 1);
        return navPoint.position;
    }
	/// <summary>
	/// Переключение режима на движение к интересующим объектам
	/// </summary>
	/// <param name="_targets">список интересующих объетов</param>
    public void LightOn(List<Transform> _targets){
        // Copies the supplied list, so later removals leave the caller's list intact; it must not
        // be empty.
        targets = new List<Transform>(_targets);
        moveMod = 3;
        _navAgent.SetDestination(RndNearPoint());
    }
    /// <summary>
    /// If the path's end lies within patrolRange, it heads there directly. Otherwise catterPlane is
    /// turned toward the first corner beyond the stopping distance, and random points in its box
    /// collider are tried until one yields a path.
    /// </summary>
    private void ToLightPath(){
        _navAgent.CalculatePath(targets[actTarget].position, targetPath);
        if((targetPath.corners[targetPath.corners.Length-1]-transform.position).sqrMagnitude<=patrolRange*patrolRange){
            _navAgent.SetDestination(RndNearPoint());
        }else{
            Vector3 point1;
            Vector3 point2;
            Vector3 randomPoint;

            int actCorner = 1;
            while ((targetPath.corners[actCorner] - transform.position).sqrMagnitude <= _navAgent.stoppingDistance * _navAgent.stoppingDistance && actCorner < targetPath.corners.Length)
            {
                actCorner += 1;
            }
            catterPlane.transform.LookAt(targetPath.corners[actCorner]);

            BoxCollider cater = catterPlane.GetComponent<BoxCollider>();
            
            do
            {
                // point1 and point2 lie on the two diagonals of the box's top face, offset by half
                // the collider size from bounds.center; randomPoint is a random blend of the two.
                point1 = Vector3.Lerp(cater.bounds.center + new Vector3(cater.size.x, cater.size.y, cater.size.z) * 0.5f,
                                                    cater.bounds.center + new Vector3(-cater.size.x, cater.size.y, -cater.size.z) * 0.5f,
                                                    UnityEngine.Random.value);
                point2 = Vector3.Lerp(cater.bounds.center + new Vector3(-cater.size.x, cater.size.y, cater.size.z) * 0.5f,
                                                    cater.bounds.center + new Vector3(cater.size.x, cater.size.y, -cater.size.z) * 0.5f,
                                                    UnityEngine.Random.value);
                randomPoint = Vector3.Lerp(point1, point2, UnityEngine.Random.value);
                Debug.DrawLine(transform.position, randomPoint, Color.black, 1f);
                NavMesh.SamplePosition(randomPoint, out navPoint, patrolRange, 1);
                _navAgent.SetDestination(navPoint.position);
            } while (!_navAgent.hasPath && !_navAgent.pathPending);
            if (prefabPatrolPoint)
            {
                Destroy(point);
                point = Instantiate(prefabPatrolPoint, navPoint.position, Quaternion.identity) as GameObject;
            }
            
        }
    }
    private void OpenDoor()
    {
        //дверь
        RaycastHit hit;
        // Casts 3 units forward from 1 unit above the pivot against Level2MainScript.ignorLayers.
        // A hit tagged Door uses the DoorScript on the parent if there is one, else on the
        // collider, and toggles it only when closed.
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
        Debug.DrawRay(pos, forward * 3, Color.red);

        if (Physics.Raycast(pos, forward, out hit, 3f, Level2MainScript.ignorLayers) && hit.collider.tag == "Door")
        {
            if (hit.collider.transform.parent && hit.collider.transform.parent.GetComponent<DoorScript>() || hit.collider.GetComponent<DoorScript>())
            {
                if (hit.collider.transform.parent && hit.collider.transform.parent.GetComponent<DoorScript>())
                {
                    if (!hit.collider.transform.parent.GetComponent<DoorScript>().open)
                    {
                        hit.collider.transform.parent.GetComponent<DoorScript>().ChangeDoorState();
                    }
                }
                else
                {
                    if (!hit.collider.GetComponent<DoorScript>().open)
                    {
                        hit.collider.GetComponent<DoorScript>().ChangeDoorState();
                    }
                }
            }
        }
    }

    // Для записки
    public void GoToPos(Vector3 pos, bool isNavPos=false)
    {
        // Mode 4 keeps the arrival branch from retargeting until this point is reached; positions
        // not already on the navmesh are snapped within 4 units. Speed is fixed at 3 until arrival
        // restores walking values.
        moveMod = 4;
        if (isNavPos)
        {
            _navAgent.SetDestination(pos);
        }
        else
        {
            moveMod = 4;
            NavMesh.SamplePosition(pos, out navPoint, 4, 1);
            _navAgent.SetDestination(navPoint.position);
        }
        _navAgent.speed = 3;
        _navAgent.angularSpeed = _actManager.runAngular;
        GetComponent<Animator>().speed = 1;
    }
}
