/*
 * Each frame casts a 3-unit ray from the centre of the given camera's view, skipping layers 8 and
 * 2, and logs when it hits an object named Cube.
 */
using UnityEngine;

public class test : MonoBehaviour {

	public GameObject cameraForRay;
	public static int ignorLayers = ~((1 << 8) | (1 << 2));

	void Start () {
	
	}
	
	void Update () {
		RaycastHit hitInf;
		Ray ray = cameraForRay.GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		Debug.DrawRay(ray.origin, ray.direction * 3, Color.blue);
		if (Physics.Raycast(ray, out hitInf, 3, ignorLayers)) {//если луч что-то задел
			if (hitInf.collider.name == "Cube") {
				Debug.Log("asfasfasfasfasf");
			}
		}
	}
}
