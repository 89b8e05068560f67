/*
 * Every 0.1 s after an initial 0.5 s, this decides whether to call ActionManager.RunOn. It only
 * does so while MoveNavMesh's moveMod is nonzero, the player is alive and the player is within
 * raysDistance. Three tests are tried in order: noise relative to distance, being inside
 * maxAttackDist, and a fan of raycasts from pointView that hits the player while the player's
 * light level is at least minLight. The player reference and attack range are copied from
 * MoveNavMesh in Start.
 */
using System.Collections;
using UnityEngine;

/// <summary> Видит ли скелет игрока?. </summary>
public class Enemy : MonoBehaviour
{
	/// <summary> Точка обзора. </summary>
    public Transform pointView;
    /// <summary>
    /// distToPlayer holds the squared distance, and every threshold it is compared with is squared
    /// or scaled to match.
    /// </summary>
    public float minLight, distToPlayer, triggerSoundLvl;

    public int rays = 10; // количество рейкастов
    public int raysDistance = 25; //длина каждого рейкаста
    public float angle = 50; // угол

    public float soundLvl;
    private float maxAttackDist;
    public GameObject player;
    /// <summary>
    /// iter cycles 0, 1, 2, so successive scans tilt the fan up by 0.2, level, then down by 0.2.
    /// </summary>
    private int iter;
    private Coroutine lastRoutine;


    void Start()
    {
        soundLvl = 0;
        iter = 0;
        maxAttackDist = GetComponent<MoveNavMesh>().maxAttackDist;
        player = GetComponent<MoveNavMesh>().player;
    }

    void OnEnable()
    {
        if (lastRoutine != null)
            StopCoroutine(lastRoutine);
        // OnEnable runs before Start, and SpotPlayer's opening wait lets Start assign player
        // first. Stopping the stored handle keeps at most one loop per component.
        lastRoutine = StartCoroutine(SpotPlayer());
    }

	/// <summary>
	/// Скелет видит игрока?.
	/// </summary>
	/// <returns><c>true</c>, если луч попал в игрока, иначе <c>false</c>.</returns>
	/// <param name="dir">Dir.</param>
	bool GetRaycast(Vector3 dir)
	{
        bool seesPlayer = false;
		RaycastHit hit = new RaycastHit();
        Vector3 origin = pointView.position;
        // Only a first hit on the player's own transform counts, so any collider in between blocks
        // sight.
        if (Physics.Raycast(origin, dir, out hit, raysDistance, Level2MainScript.ignorLayers))
		{
			if(hit.transform == player.transform)
			{
                seesPlayer = true;
				Debug.DrawLine(origin, hit.point, Color.green);
			}
			else
				Debug.DrawLine(origin, hit.point, Color.blue);
		}
		else
			Debug.DrawRay(origin, dir * raysDistance, Color.red);
        return seesPlayer;
	}

    bool RayToScan()
    {
        bool isee = false;
        bool isee2 = false;

        float a = 0f;
        float h, y;
        float p = 0;

        switch (iter)
        {
            case 0: p = 0.2f; iter++; break;
            case 1: p = 0f; iter++; break;
            case 2: p = -0.2f; iter = 0; break;
        }

        Vector3 dir;
        // The heading starts at 0 and grows by angle/rays degrees. With 50 and 10 that gives 0 to
        // 45 degrees on each side. The mirrored ray is skipped at h = 0, so 19 rays are cast.
        for (int i = 0; i < rays; i++)
        {
            h = Mathf.Sin(a);
            y = Mathf.Cos(a);
            a += angle * Mathf.Deg2Rad / rays;

            dir = pointView.TransformDirection(new Vector3(h, p, y));
            if (GetRaycast(dir))
                isee = true;

            if (h != 0)
            {
                dir = pointView.TransformDirection(new Vector3(-h, p, y));
                if (GetRaycast(dir))
                    isee2 = true;
            }
        }

        // The scan never stops early; all rays are cast even after one hits.
        return isee || isee2;
    }

	IEnumerator SpotPlayer()
	{
        yield return new WaitForSeconds(0.5f);
        while (true)
		{
            distToPlayer = ((player.transform.position) - transform.position).sqrMagnitude;

            // Comparing against raysDistance squared avoids a square root: 25 becomes 625.
            if (GetComponent<MoveNavMesh>().moveMod != 0 && !player.GetComponent<Player>().deaded && distToPlayer <= raysDistance * raysDistance)
            {
                var playerContr = player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
                // Noise builds per tick: running adds 2, jumping adds 3 and having no actItem adds
                // 1, for at most 6.
                if (!playerContr.m_IsWalking)
                    soundLvl += 2;
                if (playerContr.m_Jumping)
                    soundLvl += 3;
                if (!player.GetComponent<Player>().actItem)
                    soundLvl += 1;

                // Noise is divided by squared distance: 2 at 5 units gives 2/25*100 = 8, which is
                // then checked against triggerSoundLvl.
                if (soundLvl / distToPlayer * 100 > triggerSoundLvl)
                    GetComponent<ActionManager>().RunOn();
                else if (distToPlayer <= maxAttackDist * maxAttackDist)
                    GetComponent<ActionManager>().RunOn();
                else if (RayToScan())
                {
                    // The light level is only recalculated when a ray actually reaches the player.
                    player.GetComponentInChildren<LightLevel>().CalcAmountLight();
                    if (player.GetComponent<Player>().amountLight >= minLight)
                        GetComponent<ActionManager>().RunOn();
                }

                // Resetting every tick keeps noise from adding up across ticks.
                soundLvl = 0;
            }
            yield return new WaitForSeconds(0.1f);
		}
	}

}
