// Stand-in for ProBuilder's mesh API (ProBuilder2.Common) as the examples call it. Its geometry is
// not written yet: the generators say so.
using System;
using UnityEngine;

namespace ProBuilder2.Common
{
    public enum Axis { Right, Left, Up, Down, Forward, Backward }
    [Flags] public enum RefreshMask { UV = 1, Colors = 2, Normals = 4, Tangents = 8, Collisions = 16, All = 31 }

    public static class pb_Constant
    {
        public static Material DefaultMaterial { get; } = new Material();
    }

    public class pb_IntArray { public int[] array = new int[0]; }

    public class pb_Face { public int[] distinctIndices = new int[0]; }

    public class pb_Object : MonoBehaviour
    {
        public pb_Face[] faces { get; internal set; } = new pb_Face[0];
        public Vector3[] vertices { get; internal set; } = new Vector3[0];
        public Color[] colors { get; internal set; } = new Color[0];
        public pb_IntArray[] sharedIndices { get; internal set; } = new pb_IntArray[0];
        public void SetColors(Color[] colors) => this.colors = colors;
        public void SetFaceColor(pb_Face face, Color color) { foreach (var i in face.distinctIndices) colors[i] = color; }
        public void SetFaceMaterial(pb_Face[] faces, Material material) { }
        public void ToMesh() { }
        public void Refresh(RefreshMask mask = RefreshMask.All) { }
        public void RefreshColors() { }
    }

    public static class pb_ShapeGenerator
    {
        public static pb_Object CubeGenerator(Vector3 size) => throw new NotImplementedException("pb_ShapeGenerator.CubeGenerator");
        public static pb_Object PlaneGenerator(float width, float height, int widthCuts, int heightCuts, Axis axis, bool smooth) =>
            throw new NotImplementedException("pb_ShapeGenerator.PlaneGenerator");
    }
}
