/*
 * When the player enters this trigger, an inactive monster is activated at monsterplace's position
 * and rotation, and the trigger then destroys itself so it fires only once.
 */
using UnityEngine;

public class Level2TriggerForMonsterAttack : MonoBehaviour {
    public GameObject player, monster, monsterplace;

	void Start () {
	}
	
	void Update () {
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == player.gameObject)
        {
            if (!monster.active)
            {
                monster.SetActive(true);
                monster.transform.position = monsterplace.transform.position;
                monster.transform.rotation = monsterplace.transform.rotation;
            }
            Destroy(gameObject);
        }    
    }
}
