using UnityEngine;

public class lockcursour : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Cursor.lockState = CursorLockMode.Confined;
    }
	
	// Update is called once per frame
	void Update () {
        Cursor.lockState = CursorLockMode.Confined;
    }
    void FixedUpdate()
    {
        Cursor.lockState = CursorLockMode.Confined;
    }
    private void LateUpdate()
    {
        Cursor.lockState = CursorLockMode.Confined;
    }

}
