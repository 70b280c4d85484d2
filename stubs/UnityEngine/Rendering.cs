// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer) and TextMesh: they hold what is set on them.
using System.Linq;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        private Material[] m_materials = new Material[0];
        private bool m_ownCopies;

        public Renderer() { enabled = true; }

        public bool enabled { get; set; }

        public Material sharedMaterial
        {
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_materials.Clone(); }
            set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); m_ownCopies = false; }
        }

        /// <summary>The first read gives this renderer its own copies of the shared materials.</summary>
        public Material[] materials
        {
            // Unity's Renderer.materials can also be assigned; in this stub the property has only
            // this getter, so materials can be set only through sharedMaterial or sharedMaterials.
            get
            {
                if (!m_ownCopies)
                {
                    m_materials = m_materials.Select(m => m == null ? null : new Material(m)).ToArray();
                    m_ownCopies = true;
                }
                return (Material[])m_materials.Clone();
            }
        }
    }

    public partial class MeshRenderer : Renderer { }

    public partial class SkinnedMeshRenderer : Renderer
    {
        public SkinnedMeshRenderer() { bones = new Transform[0]; }
        public Transform[] bones { get; set; }
        public Mesh sharedMesh { get; set; }
    }

    public partial class SpriteRenderer : Renderer { }

    public partial class TextMesh : Component
    {
        public string text { get; set; }
    }
}
