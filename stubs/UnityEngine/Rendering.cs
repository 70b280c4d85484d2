// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer) and TextMesh: they hold what is set on them.
using System.Linq;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        private bool m_enabled = true;
        private Material[] m_sharedMaterials = new Material[0];
        private bool m_instanced;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

        public bool isVisible { get { return m_enabled && gameObject != null && gameObject.activeInHierarchy; } }

        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; }
        public int sortingLayerID { get; set; }

        public Material sharedMaterial
        {
            get { return m_sharedMaterials.Length > 0 ? m_sharedMaterials[0] : null; }
            set { m_sharedMaterials = new[] { value }; m_instanced = false; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_sharedMaterials.Clone(); }
            set { m_sharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); m_instanced = false; }
        }

        /// <summary>Like Unity: the first access copies the shared materials into this renderer's own instances.</summary>
        public Material[] materials
        {
            get
            {
                if (!m_instanced)
                {
                    m_sharedMaterials = m_sharedMaterials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                    m_instanced = true;
                }
                return (Material[])m_sharedMaterials.Clone();
            }
            set { m_sharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); m_instanced = true; }
        }

        public Material material
        {
            get { var m = materials; return m.Length > 0 ? m[0] : null; }
            set { materials = new[] { value }; }
        }
    }

    public partial class MeshRenderer : Renderer { }

    public partial class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; }
        public Transform rootBone { get; set; }
        public Mesh sharedMesh { get; set; }

        public SkinnedMeshRenderer() { bones = new Transform[0]; }
    }

    public partial class SpriteRenderer : Renderer
    {
        public SpriteRenderer() { color = Color.white; }
        public Sprite sprite { get; set; }
        public Color color { get; set; }
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public partial class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public partial class TextMesh : Component
    {
        public TextMesh() { color = Color.white; fontSize = 0; characterSize = 1f; }
        public string text { get; set; }
        public Color color { get; set; }
        public int fontSize { get; set; }
        public float characterSize { get; set; }
        public Font font { get; set; }
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
    }

    public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
}
