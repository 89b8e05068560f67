/*
 * When the player object enters this trigger, it enables the Animator on anim and then destroys
 * its own game object, so it fires only once.
 */
using UnityEngine;

public class Level2Part1MonsterTrigger : MonoBehaviour {
    public GameObject player, anim;

    void Start () {
	}
	
	void Update () {
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == player.gameObject)
        {
            anim.GetComponent<Animator>().enabled = true;
            // Only the copy named TriggerForMonster in level2part1 also hides Intro, if found, and
            // calls SaveGame.
            if (Application.loadedLevelName == "level2part1" && gameObject.name == "TriggerForMonster")
            {
                if (GameObject.Find("Intro"))
                    GameObject.Find("Intro").SetActive(false);
                GameObject.Find("MainScript").GetComponent<Level2Part1MainScript>().SaveGame("NoiseMain", 6);
            }
            Destroy(gameObject);
        }                
    }
}
