// Stand-in for Unity's UnityEngine.UI.MaskableGraphic: a Graphic that masks may clip (a flag here).
namespace UnityEngine.UI
{
    public abstract partial class MaskableGraphic : Graphic
    {
        [SerializeField] private bool m_Maskable = true;

        public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }

        public virtual void RecalculateMasking() { }
        public virtual void RecalculateClipping() { }
    }
}
