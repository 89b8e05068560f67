/*
 * Fades a group of lights up while the player is within DistanceToLight of this object and back
 * down when the player is farther away. Start records each light's starting intensity as its cap
 * and then sets it to zero. In Update, one shared CurrentBright value rises or falls and is copied
 * to the lights.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterLight : MonoBehaviour
{
    public GameObject PlayerG;
    public List<GameObject> Lights = new List<GameObject>();
    public List<float> LightsLevel = new List<float>();
    public float DistanceToLight = 1.3f;
    public float SpeedOfLight = 1;
    public float DistanceToPlayer;
    public float CurrentBright;
    public float MaxBright;

    void Start()
    {
        for (int i = 0; i < Lights.Count; i++)
        {
            // LightsLevel is assigned by index, so it must already have at least as many entries
            // as Lights.
            LightsLevel[i] = Lights[i].GetComponent<Light>().intensity;
            if (MaxBright < LightsLevel[i])
            {
                MaxBright = LightsLevel[i];
            }
            Lights[i].GetComponent<Light>().intensity = 0.0f;
        }
    }

    void Update()
    {
        DistanceToPlayer = Vector3.Distance(transform.position, PlayerG.transform.position);
        if (DistanceToLight > DistanceToPlayer)
        {
            if (MaxBright > CurrentBright)
            {
                // Brightness changes at 2 times SpeedOfLight per second; at speed 1 it reaches 1.0
                // in half a second.
                CurrentBright += Time.deltaTime / 0.5f * SpeedOfLight;
            }
            for (int i = 0; i < Lights.Count; i++)
            {
                // Each light follows only while CurrentBright is below its own cap, so it stops at
                // the last value under that cap.
                if (CurrentBright < LightsLevel[i])
                {
                    Lights[i].GetComponent<Light>().intensity = CurrentBright;
                }
            }
        }
        // At exactly DistanceToLight, neither branch runs and the lights hold their value.
        if (DistanceToLight < DistanceToPlayer)
        {
            if (CurrentBright > 0.0f)
            {
                CurrentBright -= Time.deltaTime / 0.5f * SpeedOfLight;
            }
            if (CurrentBright < 0.0f)
            {
                CurrentBright = 0.0f;
            }
            for (int i = 0; i < Lights.Count; i++)
            {
                if (CurrentBright > 0)
                {
                    Lights[i].GetComponent<Light>().intensity = CurrentBright;
                }
            }
        }
    }
}
