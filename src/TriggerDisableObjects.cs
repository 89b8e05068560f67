/*
 * Shows up to five assigned objects while the collider named "Player (2)" is inside this trigger,
 * and hides them again when it leaves. Slots left unassigned are skipped.
 */
using UnityEngine;

public class TriggerDisableObjects : MonoBehaviour {


   public GameObject go1;
   public GameObject go2;
   public GameObject go3;
   public GameObject go4;
   public GameObject go5;

	void Start ()
   {
		
	}
	
	void Update ()
   {
	
	}

   void OnTriggerEnter(Collider other)
   {
      // The match is on the exact object name. Any other collider entering the trigger changes
      // nothing.
      if (other.name == "Player (2)")
      {
         // Unity's implicit bool check is false for unassigned or destroyed objects, so empty
         // slots are skipped.
         if (go1)
         {
            go1.SetActive(true);
         }
         if (go2)
         {
            go2.SetActive(true);
         }
         if (go3)
         {
            go3.SetActive(true);
         }
         if (go4)
         {
            go4.SetActive(true);
         }
         if (go5)
         {
            go5.SetActive(true);
         }
      }
   }

   void OnTriggerExit(Collider other)
   {
      // The same name check applies on exit, so only the named player hides the objects again.
      if (other.name == "Player (2)")
      {
         if (go1)
         {
            go1.SetActive(false);
         }
         if (go2)
         {
            go2.SetActive(false);
         }
         if (go3)
         {
            go3.SetActive(false);
         }
         if (go4)
         {
            go4.SetActive(false);
         }
         if (go5)
         {
            go5.SetActive(false);
         }
      }
   }
}
