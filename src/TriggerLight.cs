/*
 * Switches a group of lights on or off together and makes each lamp model's glow match its light.
 * Start brings every lamp's emission in line with its light's initial enabled state. Switch flips
 * every light and reports the resulting state. EmissionSwitch works on the light's parent object,
 * picking which material carries the glow and turning emission on or off.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerLight : MonoBehaviour
{
    public Light[] pointLights;

   public List<Transform> pointTargets;

   void Start ()
   {
      foreach(Light curLight in pointLights)
      {
            EmissionSwitch(curLight);
      }
	}
	
   public bool Switch()
   {
      foreach (Light curLight in pointLights)
      {
         curLight.enabled = !curLight.enabled;
         EmissionSwitch(curLight);
      }

      // Reports the first light's state after the flip, so the array must hold at least one light.
      if (pointLights[0].enabled)
      {
         return true;
      }
      else
      {
         return false;
      }
   }  
    public void EmissionSwitch(Light curLight)
    { 
        // Each light must have a parent transform holding the lamp model.
        GameObject lampObject = curLight.transform.parent.gameObject;
        if (lampObject.GetComponent<Renderer>())
        {
            // Renderer.material returns a per-renderer material instance, so the emission changes
            // affect only this lamp.
            Material mat = lampObject.GetComponent<Renderer>().material;
            if (lampObject.GetComponent<AudioSource>())
            {
                // Audio sources on the lamp and its children are disabled on every call, whether
                // the light is being turned on or off.
                lampObject.GetComponent<AudioSource>().enabled = false;
            }
            
            foreach (AudioSource childSource in lampObject.GetComponentsInChildren<AudioSource>())
            {
                childSource.enabled = false;
            }

            // Without a main texture, the glow material is taken from a renderer under the lamp's
            // first child, so such a lamp needs at least one child.
            if (mat.mainTexture == null)
            {
               if (lampObject.transform.GetChild(0).gameObject.GetComponentInChildren<Renderer>())
                {
                    mat = lampObject.transform.GetChild(0).gameObject.GetComponentInChildren<Renderer>().material;
                }
            }
            else if (mat.mainTexture)
            {
                // For this texture name, the glow lives in the renderer's second material slot.
                // Its "_EmColor" colour is set to yellow when the light is on and black when it is
                // off.
                if (mat.mainTexture.name == "metalElements_C")
                {
               mat = lampObject.GetComponent<Renderer>().materials[1];
                       
                       
                        if (curLight.enabled)
                        {
                            mat.SetColor("_EmColor", Color.yellow);
                        }
                        else
                        {
                            mat.SetColor("_EmColor", Color.black);
                        }
                }
            }


            // The emission keyword is toggled on whichever material was chosen above.
            if (curLight.enabled)
            {
                mat.EnableKeyword("_EMISSION");
            }
            else
            {
                mat.DisableKeyword("_EMISSION");
            }
        }
    }
}
