// Stand-in for Unity's art assets (Sprite, Texture, Material, Mesh, Font, Shader, AudioClip...): blank handles holding what is set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }
    public enum SpriteMeshType { FullRect = 0, Tight = 1 }

    public partial class Sprite : Object
    {
        internal Sprite() { }
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public Vector2 pivot { get; internal set; }
        public float pixelsPerUnit { get; internal set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public partial class Texture : Object
    {
        protected int m_width;
        protected int m_height;
        internal Texture() { }
        public virtual int width { get { return m_width; } set { m_width = value; } }
        public virtual int height { get { return m_height; } set { m_height = value; } }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; }
    }

    public partial class Texture2D : Texture
    {
        private Color[] m_pixels;

        internal Texture2D() { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_width = width;
            m_height = height;
            format = textureFormat;
            m_pixels = new Color[width * height];
        }

        public TextureFormat format { get; private set; }

        public static Texture2D whiteTexture { get { return new Texture2D(4, 4); } }

        public Color GetPixel(int x, int y) { return m_pixels == null || x < 0 || y < 0 || x >= m_width || y >= m_height ? new Color(0, 0, 0, 0) : m_pixels[y * m_width + x]; }

        public void SetPixel(int x, int y, Color color)
        {
            if (m_pixels != null && x >= 0 && y >= 0 && x < m_width && y < m_height) m_pixels[y * m_width + x] = color;
        }

        public Color[] GetPixels() { return m_pixels == null ? new Color[0] : (Color[])m_pixels.Clone(); }

        public void SetPixels(Color[] colors) { m_pixels = (Color[])colors.Clone(); }

        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public bool Resize(int width, int height) { m_width = width; m_height = height; m_pixels = new Color[width * height]; return true; }
        public byte[] EncodeToPNG() { return new byte[0]; }
        public byte[] EncodeToJPG() { return new byte[0]; }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public partial class RenderTexture : Texture
    {
        internal RenderTexture() { }

        public RenderTexture(int width, int height, int depth)
        {
            m_width = width;
            m_height = height;
        }

        public static RenderTexture active { get; set; }
        public bool Create() { return true; }
        public void Release() { }
        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public partial class Shader : Object
    {
        internal Shader() { }

        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name) { return name == null ? 0 : name.GetHashCode(); }
    }

    /// <summary>Keeps the values set on it by property name.</summary>
    public partial class Material : Object
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        internal Material() { }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var e in source.m_values) m_values[e.Key] = e.Value;
        }

        public Shader shader { get; set; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public int renderQueue { get; set; }

        private T Get<T>(string key)
        {
            object v;
            return m_values.TryGetValue(key, out v) && v is T ? (T)v : default(T);
        }

        public bool HasProperty(string name) { return m_values.ContainsKey(name); }

        public void SetFloat(string name, float value) { m_values[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInt(string name, int value) { m_values[name] = value; }
        public int GetInt(string name) { return Get<int>(name); }
        public void SetColor(string name, Color value) { m_values[name] = value; }
        public Color GetColor(string name) { return Get<Color>(name); }
        public void SetTexture(string name, Texture value) { m_values[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name); }
        public void SetTextureOffset(string name, Vector2 value) { m_values[name + "_ST_offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get<Vector2>(name + "_ST_offset"); }
        public void SetTextureScale(string name, Vector2 value) { m_values[name + "_ST_scale"] = value; }
        public Vector2 GetTextureScale(string name) { return Get<Vector2>(name + "_ST_scale"); }
        public void EnableKeyword(string keyword) { m_values["keyword:" + keyword] = true; }
        public void DisableKeyword(string keyword) { m_values.Remove("keyword:" + keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_values.ContainsKey("keyword:" + keyword); }
    }

    public partial class Mesh : Object
    {
        public Mesh() { vertices = new Vector3[0]; triangles = new int[0]; normals = new Vector3[0]; uv = new Vector2[0]; }
        public Vector3[] vertices { get; set; }
        public int[] triangles { get; set; }
        public Vector3[] normals { get; set; }
        public Vector2[] uv { get; set; }
        public Color[] colors { get; set; }
        public int vertexCount { get { return vertices.Length; } }
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; normals = new Vector3[0]; uv = new Vector2[0]; }
    }

    public partial class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public int fontSize { get; set; }
    }

    public partial class AudioClip : Object
    {
        internal AudioClip() { }
        public float length { get; internal set; }
        public int samples { get; internal set; }
        public int channels { get; internal set; }
        public int frequency { get; internal set; }
    }

    public partial class RuntimeAnimatorController : Object
    {
        internal RuntimeAnimatorController() { }
    }

    public partial class AnimationClip : Object
    {
        public AnimationClip() { }
        public float length { get; set; }
        public bool legacy { get; set; }
    }

    public partial class PhysicMaterial : Object
    {
        public PhysicMaterial() { }
        public float bounciness { get; set; }
        public float dynamicFriction { get; set; }
        public float staticFriction { get; set; }
    }

}
