/*
 * Makes any light that enters this trigger flicker until it leaves. The light's bounceIntensity
 * doubles as the running flag. OnTriggerExit sets it to zero, which ends the coroutine loop, and
 * the coroutine then restores the original intensity and bounce values.
 */
using UnityEngine;
using System.Collections;

public class TriggerEnemy : MonoBehaviour
{
    public Transform Enemy;

    void FixedUpdate()
    { 
      
    }

    void OnTriggerEnter(Collider other)
    {
        // A Light on the entering object itself is preferred over one found in its children.
        if (other.gameObject.GetComponent<Light>() || other.gameObject.GetComponentInChildren<Light>())
        {
            if (other.gameObject.GetComponent<Light>())
            {
                StartCoroutine(CoroutineFlickering(other.gameObject.GetComponent<Light>()));
            }
            else if (other.gameObject.GetComponentInChildren<Light>())
            {
                StartCoroutine(CoroutineFlickering(other.gameObject.GetComponentInChildren<Light>()));
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.GetComponent<Light>() || other.gameObject.GetComponentInChildren<Light>())
        {
         Light getedLight = null;
         if (other.gameObject.GetComponent<Light>())
         {
            getedLight = other.gameObject.GetComponent<Light>();
         }
         else if (other.gameObject.GetComponentInChildren<Light>())
         {
            getedLight = other.gameObject.GetComponentInChildren<Light>();
         }
         // Setting this to zero stops CoroutineFlickering at its next tick. The coroutine then
         // puts back the bounce value it saved, so the light's settings return to what they were.
         getedLight.bounceIntensity = 0.0f; 
        }
    }

    IEnumerator CoroutineFlickering(Light getedLight)
    {
        // The original values are captured when the flicker starts so they can be restored at the
        // end.
        float defIntens = getedLight.intensity;
        float defBounce = getedLight.bounceIntensity;
        float TimeDown = 0.0f;

        // A light whose bounceIntensity is already zero never enters the loop and is restored
        // immediately.
        while (getedLight.bounceIntensity > 0.0f)
        {
            if (TimeDown > 0)
            {
                TimeDown -= 0.1f;
            }
            if (TimeDown < 0)
            {
                TimeDown = 0;
            }
            if (TimeDown == 0)
            {
                // Picks an intensity between zero and 80% of the original, held for a random 0.1
                // to 0.3 seconds. For example, a hold of 0.25 ticks down to 0.15, then 0.05, then
                // -0.05, which is clamped to 0, so a new intensity is chosen on the fourth
                // 0.1-second tick.
                getedLight.intensity = Random.Range(0.0f, defIntens * 0.8f);
                TimeDown = Random.Range(0.1f, 0.3f);
            }
            yield return new WaitForSeconds(0.1f);
        }
        getedLight.intensity = defIntens;
        getedLight.bounceIntensity = defBounce;
    }
}
