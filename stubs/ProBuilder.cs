// Stand-in for ProBuilder's mesh API (ProBuilder2.Common) as the examples call it: generated
// shapes with real geometry. Each face has vertices of its own; sharedIndices groups the vertices
// that share a position. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ProBuilder2.Common
{
    public enum Axis { Right, Left, Up, Down, Forward, Backward }
    [Flags] public enum RefreshMask { UV = 1, Colors = 2, Normals = 4, Tangents = 8, Collisions = 16, All = 31 }

    public static class pb_Constant
    {
        public static Material DefaultMaterial { get; } = new Material { name = "Default" };
    }

    public class pb_IntArray { public int[] array; }

    public class pb_Face
    {
        public int[] distinctIndices;
        public Material material;
    }

    public class pb_Object : MonoBehaviour
    {
        public pb_Face[] faces { get; private set; }
        public Vector3[] vertices { get; private set; }
        public Color[] colors { get; private set; }
        public pb_IntArray[] sharedIndices { get; private set; }

        /// <summary>A new object holding the given quads (four corners each), white.</summary>
        internal static pb_Object FromQuads(string name, List<Vector3[]> quads)
        {
            var pb = new GameObject(name).AddComponent<pb_Object>();
            pb.vertices = quads.SelectMany(q => q).ToArray();
            pb.colors = Enumerable.Repeat(Color.white, pb.vertices.Length).ToArray();
            pb.faces = quads.Select((q, i) => new pb_Face { distinctIndices = new[] { 4 * i, 4 * i + 1, 4 * i + 2, 4 * i + 3 } }).ToArray();
            pb.sharedIndices = Enumerable.Range(0, pb.vertices.Length)
                .GroupBy(i => (Mathf.Round(pb.vertices[i].x * 1000), Mathf.Round(pb.vertices[i].y * 1000), Mathf.Round(pb.vertices[i].z * 1000)))
                .Select(g => new pb_IntArray { array = g.ToArray() }).ToArray();
            return pb;
        }

        public void SetColors(Color[] colors) => this.colors = colors;
        public void SetFaceColor(pb_Face face, Color color) { foreach (var i in face.distinctIndices) colors[i] = color; }
        public void SetFaceMaterial(pb_Face[] faces, Material material) { foreach (var f in faces) f.material = material; }
        /// <summary>
        /// ToMesh, Refresh and RefreshColors do nothing here, so no Unity Mesh is ever built or
        /// updated. ProBuilder's own versions push the vertices, colours and faces into the
        /// object's mesh.
        /// </summary>
        public void ToMesh() { }
        public void Refresh(RefreshMask mask = RefreshMask.All) { }
        public void RefreshColors() { }
    }

    public static class pb_ShapeGenerator
    {
        public static pb_Object CubeGenerator(Vector3 size)
        {
            var h = size * 0.5f;
            Vector3 P(int x, int y, int z) => new Vector3(x * h.x, y * h.y, z * h.z);
            var quads = new List<Vector3[]>
            {
                new[] { P(-1, -1, 1), P(1, -1, 1), P(1, 1, 1), P(-1, 1, 1) },
                new[] { P(1, -1, -1), P(-1, -1, -1), P(-1, 1, -1), P(1, 1, -1) },
                new[] { P(1, -1, 1), P(1, -1, -1), P(1, 1, -1), P(1, 1, 1) },
                new[] { P(-1, -1, -1), P(-1, -1, 1), P(-1, 1, 1), P(-1, 1, -1) },
                new[] { P(-1, 1, 1), P(1, 1, 1), P(1, 1, -1), P(-1, 1, -1) },
                new[] { P(-1, -1, -1), P(1, -1, -1), P(1, -1, 1), P(-1, -1, 1) },
            };
            return pb_Object.FromQuads("Cube", quads);
        }

        /// <summary>A width by height plane cut into (widthCuts + 1) by (heightCuts + 1) faces, facing the axis.</summary>
        public static pb_Object PlaneGenerator(float width, float height, int widthCuts, int heightCuts, Axis axis, bool smooth)
        {
            int columns = widthCuts + 1, rows = heightCuts + 1;
            float dx = width / columns, dy = height / rows;
            Vector3 Place(float u, float v) => axis switch
            {
                Axis.Up => new Vector3(u, 0, v),
                Axis.Down => new Vector3(u, 0, -v),
                Axis.Right => new Vector3(0, v, u),
                Axis.Left => new Vector3(0, v, -u),
                Axis.Forward => new Vector3(-u, v, 0),
                _ => new Vector3(u, v, 0),
            };
            var quads = new List<Vector3[]>();
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < columns; c++)
                {
                    float u = -width / 2 + c * dx, v = -height / 2 + r * dy;
                    quads.Add(new[] { Place(u, v), Place(u + dx, v), Place(u + dx, v + dy), Place(u, v + dy) });
                }
            return pb_Object.FromQuads("Plane", quads);
        }
    }
}
