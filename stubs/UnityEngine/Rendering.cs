// Stand-in for the Unity engine (UnityEngine): camera maths, screen, renderers, materials, textures and particle systems (nothing is drawn), written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Resolution { public int width, height; }

    public static class Screen
    {
        public static int width = 1024, height = 768;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public RenderTexture targetTexture;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public static Camera main
        {
            get
            {
                foreach (var go in EngineHost.objects)
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        var c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        float HalfHeight
        {
            get { var z = GetComponent<tk2dCamera>(); return orthographicSize / (z != null ? z.ZoomFactor : 1); }
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position; float h = HalfHeight;
            return new Vector3(c.x + (s.x / Screen.width * 2 - 1) * h * aspect, c.y + (s.y / Screen.height * 2 - 1) * h, c.z + s.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position; float h = HalfHeight;
            return new Vector3(((w.x - c.x) / (h * aspect) + 1) / 2 * Screen.width, ((w.y - c.y) / h + 1) / 2 * Screen.height, w.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 s) { s.z = 0; return new Ray(ScreenToWorldPoint(s), new Vector3(0, 0, 1)); }
        public void Render() { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool own;
        public Material material
        {
            get
            {
                if (!own || sharedMaterial == null) { sharedMaterial = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial); own = true; }
                return sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }
        public Material(Material source)
        {
            name = source.name; shader = source.shader;
            floats = new Dictionary<string, float>(source.floats); textures = new Dictionary<string, Texture>(source.textures);
            scales = new Dictionary<string, Vector2>(source.scales); colors = new Dictionary<string, Color>(source.colors);
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetFloat(string n, float v) { floats[n] = v; }
        public void SetColor(string n, Color v) { colors[n] = v; }
        public Color GetColor(string n) { Color v; return colors.TryGetValue(n, out v) ? v : Color.white; }
        public void SetTexture(string n, Texture v) { textures[n] = v; }
        public Texture GetTexture(string n) { Texture v; return textures.TryGetValue(n, out v) ? v : null; }
        public void SetTextureScale(string n, Vector2 v) { scales[n] = v; }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public void Apply() { }
        public void ReadPixels(Rect source, int destX, int destY) { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        public void Pause() { }
    }
}
