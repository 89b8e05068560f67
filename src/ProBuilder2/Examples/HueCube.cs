/*
 * Builds a unit cube at startup and gives each group of position-sharing vertices its own fully
 * saturated hue, spaced evenly around the colour wheel.
 */
using UnityEngine;
using ProBuilder2.Common;

namespace ProBuilder2.Examples
{
	public class HueCube : MonoBehaviour
	{
		pb_Object pb;

		void Start()
		{
			pb = pb_ShapeGenerator.CubeGenerator( Vector3.one );

			int num_shared_indices = pb.sharedIndices.Length;
			Color[] c = new Color[num_shared_indices];

			for(int i = 0; i < num_shared_indices; i++)
			{
				// Group i gets hue i/n*360, so with 8 groups the hues are 0, 45, ..., 315.
				c[i] = HSVtoRGB( ((float)i/num_shared_indices) * 360f, 1f, 1f);
			}

			Color[] colors = pb.colors;

			for(int i = 0; i < pb.sharedIndices.Length; i++)
				foreach(int t in pb.sharedIndices[i].array)
					colors[t] = c[i];

			pb.SetColors(colors);

			pb.Refresh(RefreshMask.All);
		}

		static Color HSVtoRGB(float h, float s, float v) {
			if (s == 0f) return new Color(v,v,v,1f);
			h /= 60f;
			float fracpart, p, u, t; 

			// Each 60-degree sector picks a channel order; for h=90 it is sector 1 with fracpart
			// 0.5, giving (0.5, 1, 0).
			int sector = (int)Mathf.Floor(h);
			fracpart = h - sector;
			p = v * (1 - s);
			u = v * (1 - s * fracpart);
			t = v * (1 - s * (1 - fracpart));
			
			switch (sector) { 
				    case 0: return new Color(v,t,p,1f);
				    case 1: return new Color(u,v,p,1f);
				    case 2: return new Color(p,v,t,1f);
				    case 3: return new Color(p,u,v,1f);
				    case 4: return new Color(t,p,v,1f);
				    default: return new Color(v,p,u,1f); }
		}
	}
}
