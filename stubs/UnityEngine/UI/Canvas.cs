// Stand-in for Unity's UnityEngine.Canvas (and RenderMode): holds its settings; nothing is drawn.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        WorldSpace
    }

    public sealed partial class Canvas : Behaviour
    {
        [SerializeField] private RenderMode m_RenderMode;
        [SerializeField] private float m_ScaleFactor = 1f;

        public RenderMode renderMode { get { return m_RenderMode; } }
        public float scaleFactor { get { return m_ScaleFactor; } }
    }
}
