using UnityEngine;

public class UseMeBaby : MonoBehaviour 
{

	public GameObject Obj1;
	public GameObject Obj2;
	public GameObject Obj3;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
