// Stand-in for Vectrosity (vector line drawing library): own code written for this project from the game's calls; keeps the points, draws nothing.
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous, Discrete }
    public enum Joins { Weld, None, Fill }

    public class VectorLine
    {
        public string name;
        public Vector3[] points3;
        public Material material;
        public Color color = Color.white;
        public float lineWidth, textureScale;
        public LineType lineType;
        public Joins joins = Joins.None;
        public Transform drawTransform;
        public bool isAutoDrawing;

        public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType)
        {
            this.name = name; points3 = points; this.material = material; lineWidth = width; this.lineType = lineType;
        }

        public VectorLine(string name, Vector3[] points, Color color, Material material, float width)
            : this(name, points, material, width, LineType.Discrete) { this.color = color; }

        public void MakeCircle(Vector3 origin, Vector3 up, float radius)
        {
            Vector3 n = up.normalized;
            Vector3 u = (Mathf.Abs(n.y) > 0.99f ? new Vector3(n.y, -n.x, 0) : new Vector3(n.z, 0, -n.x)).normalized;
            Vector3 v = Vector3.Cross(n, u);
            int count = points3.Length;
            for (int i = 0; i < count; i++)
            {
                float a = count > 1 ? 2 * Mathf.PI * (i % (count - 1)) / (count - 1) : 0;
                points3[i] = origin + (u * Mathf.Cos(a) + v * Mathf.Sin(a)) * radius;
            }
        }

        public void Draw3DAuto() { isAutoDrawing = true; }

        public static void Destroy(ref VectorLine line)
        {
            if (line != null) line.isAutoDrawing = false;
            line = null;
        }
    }
}
