/*
 * Picks the current target from mainObjests, records visited indices in pastObject, and retunes
 * slot 1 of Radio to that target with a random sound and frequency. Awake picks the first target.
 * Start finds targets that also sit at Radio.objects index 2 or above, and a coroutine polls their
 * stations every half second, advancing the target when one plays audibly. SavePastObjStr and
 * LoadPastObj turn pastObject into a comma-separated string and back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainObjectSwitch : MonoBehaviour
{
    public GameObject[] mainObjests;
    public Radio Radio;
    public AudioSource[] radiostationSounds;

    /// <summary>
    /// Indices into mainObjests in the order they were added; after a load, the last entry is the
    /// current target.
    /// </summary>
    private List<int> pastObject = new List<int>();

    private int curObj;
    private Dictionary<int, int> sphereObj;

    void Awake()
    {
        NextMainObject();
    }

    void Start()
    {
        sphereObj = new Dictionary<int, int>();
        int numObj;
        for (int i = 0; i < mainObjests.Length - 1; i++)
        {
            // LastIndexOf returns -1 when the object is absent; only radio indices above 1 are
            // kept, which excludes slot 1, the slot this class rewrites.
            numObj = System.Array.LastIndexOf(Radio.objects, mainObjests[i]);
            if (numObj > 1)
                sphereObj.Add(i, numObj);
        }
        if (sphereObj.Count > 0)
            StartCoroutine(CoroutineUpdate());
    }

    IEnumerator CoroutineUpdate()
    {
        while (sphereObj.Count > 0)
        {
            foreach (KeyValuePair<int, int> pair in sphereObj)
            {
                if (Radio.radiostation[pair.Value].GetComponent<AudioSource>().isPlaying && Radio.radiostation[pair.Value].GetComponent<AudioSource>().volume > 0)
                {
                    // Removing an entry changes the dictionary, so the loop must break at once
                    // rather than continue enumerating.
                    sphereObj.Remove(pair.Key);
                    NextMainObject();
                    break;
                }

            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// An empty string leaves the state unchanged, and a token that is not an integer makes
    /// int.Parse throw; for example, "0,1,3" restores curObj as 3 without appending to the list.
    /// </summary>
    public void LoadPastObj(string PastObjStr)
    {
        if (PastObjStr != string.Empty)
        {
            string[] objArray = PastObjStr.Split(',');
            pastObject = new List<int>(System.Array.ConvertAll(objArray, s => int.Parse(s)));
            curObj = pastObject[pastObject.Count - 1];
            if (mainObjests[curObj] == null)
            {
                // A null target points slot 1 at mainObjests[0] with the first sound and frequency
                // 30, which lies outside the 2 to 18 random range.
                Radio.objects[1] = mainObjests[0];
                Radio.radiostation[1].GetComponent<AudioSource>().volume = 0;
                Radio.radiostation[1] = radiostationSounds[0].GetComponent<AudioSource>();
                Radio.radiostationfrequency[1] = 30;
            }
            else
            {
                Radio.objects[1] = mainObjests[curObj];
                // The old station is muted before it is replaced.
                Radio.radiostation[1].GetComponent<AudioSource>().volume = 0;
                Radio.radiostation[1] = radiostationSounds[Random.Range(0, radiostationSounds.Length)].GetComponent<AudioSource>();
                Radio.radiostationfrequency[1] = Random.Range(2f, 18f);
                // The frequency is rerolled up to five times to keep it more than 3 away from slot
                // 0's; after five tries it may still be close.
                for (int j = 0; j < 5; j++)
                {
                    if (Mathf.Abs(Radio.radiostationfrequency[1] - Radio.radiostationfrequency[0]) > 3)
                        break;
                    Radio.radiostationfrequency[1] = Random.Range(2f, 18f);
                }
            }
        }
    }

    public string SavePastObjStr()
    {
        if (pastObject.Count == 0)
        {
            return string.Empty;
        }

        string pastObjStr = string.Empty;

        foreach (int num in pastObject)
            pastObjStr += num.ToString() + ',';

        // Drops the trailing comma, so [0,1,3] becomes "0,1,3".
        pastObjStr = pastObjStr.Substring(0, pastObjStr.Length - 1);
        return pastObjStr;
    }

    /// <summary>
    /// With trigObj set, an unrecorded index is only recorded, and curObj stays the same. The
    /// current index, or an object not in mainObjests, advances the target. Any other recorded
    /// index does nothing.
    /// </summary>
    public void NextMainObject(GameObject trigObj = null)
    {
        if (trigObj != null)
        {
            int numTriger = System.Array.IndexOf(mainObjests, trigObj);
            if (numTriger != -1)
            {
                if (pastObject.IndexOf(numTriger) == -1)
                {
                    pastObject.Add(numTriger);
                    return;
                }
                else if (numTriger == curObj)
                {
                    NextMainObject();
                    return;
                }
                return;
            }
            else
            {
                NextMainObject();
                return;
            }
        }

        // Takes the first recorded index whose successor is not recorded, then steps one forward
        // unless it is already the last index; for example, [0,1,3] gives 1 and then 2.
        if (pastObject.Count > 0)
        {
            for (int i = 0; i < pastObject.Count; i++)
            {
                if (pastObject.IndexOf(pastObject[i] + 1) == -1)
                {
                    curObj = pastObject[i];
                    break;
                }
            }
            if (curObj < mainObjests.Length - 1)
            {
                curObj++;
            }
        }
        // This index is appended even if it is already recorded, which happens when the last index
        // cannot advance.
        pastObject.Add(curObj);

        if (mainObjests[curObj] == null)
        {
            Radio.objects[1] = mainObjests[0];
            Radio.radiostation[1].GetComponent<AudioSource>().volume = 0;
            Radio.radiostation[1] = radiostationSounds[0].GetComponent<AudioSource>();
            Radio.radiostationfrequency[1] = 30;
        }
        else
        {
            Radio.objects[1] = mainObjests[curObj];
            Radio.radiostation[1].GetComponent<AudioSource>().volume = 0;
            Radio.radiostation[1] = radiostationSounds[Random.Range(0, radiostationSounds.Length)].GetComponent<AudioSource>();
            Radio.radiostationfrequency[1] = Random.Range(2f, 18f);
            for (int j = 0; j < 5; j++)
            {
                if (Mathf.Abs(Radio.radiostationfrequency[1] - Radio.radiostationfrequency[0]) > 3)
                    break;
                Radio.radiostationfrequency[1] = Random.Range(2f, 18f);
            }
        }
    }
}
