// Stand-in for Unity's art assets (Sprite, Texture, Material, Mesh, Font, Shader, AudioClip): blank handles holding what is set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public partial class Sprite : Object
    {
        internal Sprite() { }
    }

    public partial class Texture : Object
    {
        internal Texture() { }
    }

    public partial class Texture2D : Texture
    {
        internal Texture2D() { }
    }

    public partial class RenderTexture : Texture
    {
        internal RenderTexture() { }
    }

    public partial class Shader : Object
    {
        internal Shader() { }
    }

    /// <summary>Keeps the values set on it by property name.</summary>
    public partial class Material : Object
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        internal Material() { }

        /// <summary>
        /// The shader argument is ignored in this stub; Unity's constructor gives the new material
        /// that shader.
        /// </summary>
        public Material(Shader shader) { }

        public Material(Material source)
        {
            name = source.name;
            foreach (var e in source.m_values) m_values[e.Key] = e.Value;
        }

        public void SetFloat(string name, float value) { m_values[name] = value; }
        public float GetFloat(string name) { object v; return m_values.TryGetValue(name, out v) ? (float)v : 0f; }
        public void SetTexture(string name, Texture value) { m_values[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { m_values[name + " offset"] = value; }
    }

    public partial class Mesh : Object
    {
        /// <summary>
        /// Empty in this stub; Unity recomputes the normals from the triangles.
        /// </summary>
        public void RecalculateNormals() { }
    }

    public partial class Font : Object { }

    public partial class AudioClip : Object
    {
        internal AudioClip() { }
    }
}
