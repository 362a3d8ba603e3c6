// Stand-in for Unity's rendering objects: meshes, renderers, materials (they return what is set on them) and
// textures with real pixels (PNG and JPEG through StbImageSharp, PNG out through StbImageWriteSharp); a screen capture
// is a black picture of the screen's size, as nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Color[] colors = new Color[0];
        public Bounds bounds;
        /// <summary>
        /// Leaves colors as they were. Unity's Mesh.Clear drops all vertex data, colors included.
        /// </summary>
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
    }


    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here. Unity's Shader.Find returns null when no shader has
        /// that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
        /// <summary>
        /// Does nothing here. Unity sets the value for every shader.
        /// </summary>
        public static void SetGlobalVector(string name, Vector4 value) { }
    }

    /// <summary>Holds the colours, floats, textures and keywords set on it and returns them.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var kv in source.props) props[kv.Key] = kv.Value; keywords.UnionWith(source.keywords); }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        T Get<T>(string key, T def) { return props.TryGetValue(key, out object v) && v is T t ? t : def; }
        /// <summary>
        /// Integer ids are stored under "#"-prefixed keys, apart from names. So a value set by name
        /// is not found through the PropertyToID of that name, whereas in Unity both address the
        /// same property.
        /// </summary>
        static string Id(int id) { return "#" + id; }
        public void SetColor(string name, Color c) { props[name] = c; }
        public void SetColor(int id, Color c) { props[Id(id)] = c; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public Color GetColor(int id) { return Get(Id(id), Color.white); }
        public void SetFloat(string name, float v) { props[name] = v; }
        public void SetFloat(int id, float v) { props[Id(id)] = v; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public float GetFloat(int id) { return Get(Id(id), 0f); }
        public void SetInt(string name, int v) { props[name] = (float)v; }
        public int GetInt(string name) { return (int)Get(name, 0f); }
        public void SetTexture(string name, Texture t) { props[name] = t; }
        public void SetTexture(int id, Texture t) { props[Id(id)] = t; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public Texture GetTexture(int id) { return Get<Texture>(Id(id), null); }
    }

    public class MaterialPropertyBlock
    {
        readonly Material values = new Material((Shader)null);
        public void SetColor(string name, Color c) { values.SetColor(name, c); }
        public void SetColor(int id, Color c) { values.SetColor(id, c); }
        public Color GetColor(string name) { return values.GetColor(name); }
        public void SetFloat(string name, float v) { values.SetFloat(name, v); }
        public void SetFloat(int id, float v) { values.SetFloat(id, v); }
        public float GetFloat(string name) { return values.GetFloat(name); }
        public void SetTexture(string name, Texture t) { values.SetTexture(name, t); }
        /// <summary>
        /// Does nothing here. Unity's Clear empties the block.
        /// </summary>
        public void Clear() { }
    }

    /// <summary>Each renderer gets its own copies of its shared materials the first time material(s) is read, as in Unity.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        bool instanced;
        MaterialPropertyBlock block;
        /// <summary>
        /// Built only from the position and scale here. Unity's bounds enclose the rendered
        /// geometry in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])(value ?? new Material[0]).Clone(); instanced = false; } }
        public Material[] materials
        {
            get
            {
                if (!instanced) { shared = shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray(); instanced = true; }
                return (Material[])shared.Clone();
            }
            set { shared = (Material[])(value ?? new Material[0]).Clone(); instanced = true; }
        }
        public Material material { get { var m = materials; return m.Length > 0 ? m[0] : null; } set { materials = new[] { value }; } }
        public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { sharedMaterials = new[] { value }; } }
        public void SetPropertyBlock(MaterialPropertyBlock b) { block = b; }
        /// <summary>
        /// Leaves b untouched. Unity fills it with the values last set on the renderer.
        /// </summary>
        public void GetPropertyBlock(MaterialPropertyBlock b) { }
    }

    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh sharedMesh; }
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public float startWidth, endWidth;
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
        public void SetPosition(int i, Vector3 p) { points[i] = p; }
        public Vector3 GetPosition(int i) { return points[i]; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14, ETC2_RGBA8 = 47, ASTC_6x6 = 49 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Real pixels, stored bottom row first as in Unity.</summary>
    public class Texture2D : Texture
    {
        Color32[] pixels;
        int w, h;
        public TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.format = format; Resize(width, height); }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height, format, mipChain) { }
        public override int width { get { return w; } set { } }
        public override int height { get { return h; } set { } }
        public bool isReadable { get { return true; } }

        public bool Resize(int width, int height) { w = width; h = height; pixels = new Color32[w * h]; return true; }
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = c; }
        public Color[] GetPixels() { return pixels.Select(p => (Color)p).ToArray(); }
        public Color[] GetPixels(int x, int y, int bw, int bh)
        {
            var r = new Color[bw * bh];
            for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) r[j * bw + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixels(Color[] c) { pixels = c.Select(p => (Color32)p).ToArray(); }
        public void SetPixels(int x, int y, int bw, int bh, Color[] c) { for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) SetPixel(x + i, y + j, c[j * bw + i]); }
        public void SetPixels32(Color32[] c) { pixels = (Color32[])c.Clone(); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        /// <summary>
        /// isReadable stays true whatever makeNoLongerReadable is. In Unity, passing true drops the
        /// CPU copy, and later pixel reads fail.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        /// <summary>
        /// Pixels and format stay as they are. Unity compresses the texture and changes its format
        /// to a compressed one.
        /// </summary>
        public void Compress(bool highQuality) { }

        /// <summary>Decodes PNG or JPEG bytes into this texture; false when they are not an image.</summary>
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            StbImageSharp.ImageResult img;
            try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            if (img == null) return false;
            Resize(img.Width, img.Height);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int s = ((h - 1 - y) * w + x) * 4;
                    pixels[y * w + x] = new Color32(img.Data[s], img.Data[s + 1], img.Data[s + 2], img.Data[s + 3]);
                }
            return true;
        }

        byte[] TopDownBytes()
        {
            var data = new byte[w * h * 4];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    Color32 c = pixels[y * w + x];
                    int d = ((h - 1 - y) * w + x) * 4;
                    data[d] = c.r; data[d + 1] = c.g; data[d + 2] = c.b; data[d + 3] = c.a;
                }
            return data;
        }

        public byte[] EncodeToPNG()
        {
            using (var ms = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(TopDownBytes(), w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
                return ms.ToArray();
            }
        }

    }


    /// <summary>The screen as it is drawn: with no renderer here, a black picture of the screen's size.</summary>
    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture()
        {
            var shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            shot.SetPixels32(Enumerable.Repeat(new Color32(0, 0, 0, 255), Screen.width * Screen.height).ToArray());
            return shot;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public bool Create() { return true; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Rect textureRect { get { return rect; } }
        /// <summary>
        /// pivot is dropped, and pixelsPerUnit is dropped by the overload below. Unity's sprite
        /// keeps both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }
}
