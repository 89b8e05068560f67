/*
 * Scales every light named Point light by a percentage on demand: Start collects those lights
 * once, and setting either launch flag applies the change on the next Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointLightController : MonoBehaviour
{
    [HideInInspector]
    public List<Light> AllPointLight = new List<Light>();
    Light[] lights;
    public float IntensivityIncreaseOrDeacreseInPercentege;
    public bool LaunchChangeLightIncesiveInPercentage;
    public bool LaunchChangeLightRangeInPercentage;

    // Use this for initialization
    void Start()
    {
        // Lights created after Start are not added to the list.
        lights = FindObjectsOfType(typeof(Light)) as Light[];

        foreach (Light light in lights)
        {
            if (light.gameObject.name == "Point light")
            {
                AllPointLight.Add(light);
            }
        }

    }

    [HideInInspector]
    public void ChangeLightIntensivee()
    {
        for (int i = 0; AllPointLight.Count > i; i++)
        {
            // Adds the stored fraction of the current value: 0.2 turns intensity 2 into 2.4 and
            // -0.5 halves it; repeated runs compound, 2 to 2.4 to 2.88.
            AllPointLight[i].intensity += AllPointLight[i].intensity * IntensivityIncreaseOrDeacreseInPercentege;
        }
    }
    public void ChangeLightRange()
    {
        for (int i = 0; AllPointLight.Count > i; i++)
        {
            // Range uses the same fraction field as intensity.
            AllPointLight[i].range += AllPointLight[i].range * IntensivityIncreaseOrDeacreseInPercentege;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (LaunchChangeLightIncesiveInPercentage == true)
        {
            ChangeLightIntensivee();
            // The flag is cleared after one application, so each time it is set the lights are
            // scaled exactly once.
            LaunchChangeLightIncesiveInPercentage = false;
        }

        if (LaunchChangeLightRangeInPercentage == true)
        {
            ChangeLightRange();
            LaunchChangeLightRangeInPercentage = false;
        }
    }
}
