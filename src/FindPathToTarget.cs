/*
 * Draws a glowing line along a NavMesh path toward a selected target, fading it in while V is held
 * and out otherwise. TargetCOMPLETE picks the target by index from TargetsToChack. Each Update
 * then keeps the agent near its parent, checks a path to the target and copies the agent's path
 * corners into the LineRenderer. Start caches the material's colors before blacking them out, and
 * Update's fades depend on those cached values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class FindPathToTarget : MonoBehaviour
{
    #region randoms

    public NavMeshPath Patht;
    public int CurrentTarget; //this will select ita active from that list form targets
    public float HighOfLine = 1f;
    public float SpeedOfShine = 1f;

    private Color ColorOfLine;
    private Color ColorOfLineB;
    private Color ColorOfLine2;
    private Color ColorOfLineBDif;

    #endregion randoms
    public GameObject TargetToFallowTarget;  //this will select it from a list From navCont (NAVIGATIONCONTROLLER)!!!!!! true view and LineShine

    public bool LineShine;
    public bool LineFade;
    public float Shinin;

    public LineRenderer ThislineRenderer;
    public NavMeshAgent NMAT;

    public List<GameObject> TargetsToChack = new List<GameObject>();
    	
    #region bestpath stuff
    private Color ColorOfLineBlack = new Color(0, 0, 0, 0);//alpha
     
    public float Debugger = 5f;
    public float DebuggerB = 5f;
    #endregion bestpath stuff


    // Use this for initialization
    void Start()
    {
        // Store the original emission and base colors, then set both to transparent black so the
        // line starts hidden; Update lerps between black and these stored colors.
        ColorOfLineB = GetComponent<LineRenderer>().material.GetColor("_EmissionColor");
        GetComponent<LineRenderer>().material.SetColor("_EmissionColor", ColorOfLineBlack);

        ColorOfLineBDif = GetComponent<LineRenderer>().material.color;
        GetComponent<LineRenderer>().material.color = ColorOfLineBlack;
    }
 
    public void TargetCOMPLETE( int CurrentTargetC){
        CurrentTarget = CurrentTargetC;
		// This is CurrentTarget <= Count - 1; an index past the end leaves the current target
		// unchanged, as does a null entry.
		if (CurrentTarget < (TargetsToChack.Count-1) || CurrentTarget == (TargetsToChack.Count -1) ){
            if(TargetsToChack[CurrentTarget] != null)
            {
                TargetToFallowTarget = TargetsToChack[CurrentTarget].gameObject;
            }
		}
    }
    void Update()
    {
        Debugger -= Time.deltaTime;
        if (Input.GetKey(KeyCode.V))
        {
            LineShine = true;
        }
        if (!Input.GetKey(KeyCode.V))
        {
            LineShine = false;
        }
        if (LineShine)
        {
            // Shinin rises by SpeedOfShine per second and is clamped to 1; with SpeedOfShine 1, a
            // full fade-in from 0 takes about one second.
            if(Shinin < 1)
            {
                Shinin += Time.deltaTime * SpeedOfShine;
            }
            if(Shinin >1)
            {
                Shinin = 1;
            }
            ColorOfLine = Color.Lerp(ColorOfLineBlack, ColorOfLineB, Shinin);
            GetComponent<LineRenderer>().material.SetColor("_EmissionColor", ColorOfLine);

            ColorOfLine2 = Color.Lerp(ColorOfLineBlack, ColorOfLineBDif, Shinin);
            GetComponent<LineRenderer>().material.color = ColorOfLine2;
        }
        if (!LineShine)
        {
            // Fading out stops subtracting once Shinin is at or below 0.001, and any overshoot
            // below zero is clamped, so Shinin stays between 0 and 1.
            if(Shinin > 0.001f) 
            {
                Shinin -= Time.deltaTime * SpeedOfShine;
            }
            if (Shinin < 0f)
            {
                Shinin = 0f;
            }
            ColorOfLine = Color.Lerp(ColorOfLineBlack, ColorOfLineB, Shinin);
            GetComponent<LineRenderer>().material.SetColor("_EmissionColor", ColorOfLine);

            ColorOfLine2 = Color.Lerp(ColorOfLineBlack, ColorOfLineBDif, Shinin);
            GetComponent<LineRenderer>().material.color = ColorOfLine2;
        }



        if (TargetToFallowTarget != null)
        {
            // If this object has drifted more than 2 units from its parent, the agent is warped
            // back to the parent and the local offset is reset.
            if(Vector3.Distance(transform.position, transform.parent.position) > 2) 
            {
                NMAT.Warp(transform.parent.position);
                transform.localPosition = new Vector3(0f, 0f, 0f);
            }
            if (ThislineRenderer.positionCount < 1)
            {
                ThislineRenderer.SetVertexCount(1);
            }

            // A fresh path is tested every frame; only when it fully reaches the target are the
            // destination and the line updated, so otherwise the line keeps its last vertices.
            Patht = new NavMeshPath();
            NMAT.CalculatePath(TargetToFallowTarget.transform.position, Patht);
            if(Patht.status == NavMeshPathStatus.PathComplete) 
            {
                NMAT.SetDestination(TargetToFallowTarget.transform.position);
                // The vertex count follows the agent's path corners, and positions are written
                // only for two or more corners, each raised by HighOfLine.
                ThislineRenderer.SetVertexCount(NMAT.path.corners.Length);
                if (NMAT.path.corners.Length > 1)
                {
                    for (int i = 0; i < NMAT.path.corners.Length; i++)
                    {
                        ThislineRenderer.SetPosition(i, NMAT.path.corners[i] + new Vector3(0f, HighOfLine, 0f));
                    }
                }
            }
        }
    }
}
