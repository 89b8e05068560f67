/*
 * Generates a subdivided plane, then each frame moves this object along a Perlin-noise path above
 * it, colours blue the face whose centre lies closest, and resets the previous one to white.
 */
using UnityEngine;
using ProBuilder2.Common;

public class HighlightNearestFace : MonoBehaviour
{
	pb_Object target;
	pb_Face nearest;

	public float travel = 50f, speed = .2f;

	void Start()
	{
		target = pb_ShapeGenerator.PlaneGenerator(travel, travel, 25, 25, Axis.Up, false);
		target.SetFaceMaterial(target.faces, pb_Constant.DefaultMaterial);
		target.transform.position = new Vector3(travel * .5f, 0f, travel * .5f);
		target.ToMesh();
		target.Refresh();

		// put the camera over the top of it
		Camera cam = Camera.main;
		cam.transform.position = new Vector3(25f, 40f, 0f);
		cam.transform.localRotation = Quaternion.Euler(new Vector3(65f, 0f, 0f));
	}

	void Update()
	{
		float t = Time.time * speed;
		// PerlinNoise returns roughly 0 to 1, so x and z stay within about 0 to travel at a fixed
		// height of 2.
		Vector3 noise = new Vector3(Mathf.PerlinNoise(t, t) * travel, 2f, Mathf.PerlinNoise(t+1f, t+1f) * travel);
		transform.position = noise;

		if(target == null)
		{
			Debug.LogWarning("Missing the ProBuilder Mesh target!");
			return;
		}

		Vector3 localSpaceTransform = target.transform.InverseTransformPoint(transform.position); // must be in local space

		// Only the last highlighted face is reset, so this script leaves at most one face blue.
		if(nearest != null)
			target.SetFaceColor(nearest, Color.white);	// clear current nearest

		int len = target.faces.Length;
		float distance = Mathf.Infinity;
		nearest = target.faces[0];

		for(int i = 0; i < len; i++)
		{
			float dist = Vector3.Distance(localSpaceTransform, FaceCenter(target, target.faces[i]));
			if( dist < distance )
			{
				distance = dist;
				nearest = target.faces[i];
			}
		}

		target.SetFaceColor(nearest, Color.blue);
		target.RefreshColors();
	}

	Vector3 FaceCenter(pb_Object pb, pb_Face face)
	{
		// pb must be in local space
		Vector3[] v = pb.vertices;
		Vector3 t = Vector3.zero;
		// Each distinct vertex counts once; corners (0,0,0), (2,0,0), (0,0,2) and (2,0,2) average
		// to (1,0,1).
		foreach(int i in face.distinctIndices)
		{
			t.x += v[i].x;
			t.y += v[i].y;
			t.z += v[i].z;
		}
		float count = face.distinctIndices.Length;
		t.x /= count; t.y /= count; t.z /= count;
		return t;
	}
}
