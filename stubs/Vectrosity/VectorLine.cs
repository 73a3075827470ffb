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
            float l = Mathf.Sqrt(up.x * up.x + up.y * up.y + up.z * up.z);
            Vector3 n = new Vector3(up.x / l, up.y / l, up.z / l);
            Vector3 u = Mathf.Abs(n.y) > 0.99f ? new Vector3(n.y, -n.x, 0) : new Vector3(n.z, 0, -n.x);
            float ul = Mathf.Sqrt(u.x * u.x + u.y * u.y + u.z * u.z);
            u = new Vector3(u.x / ul, u.y / ul, u.z / ul);
            Vector3 v = new Vector3(n.y * u.z - n.z * u.y, n.z * u.x - n.x * u.z, n.x * u.y - n.y * u.x);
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
