// Stand-in for Unity's UnityEngine.CanvasRenderer: keeps the colour and alpha a Graphic renders with.
namespace UnityEngine
{
    public sealed partial class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;

        public bool cull { get; set; }

        public void SetColor(Color color) { m_Color = color; }
        public Color GetColor() { return m_Color; }

        public void SetAlpha(float alpha) { m_Color.a = alpha; }
        public float GetAlpha() { return m_Color.a; }

        public void Clear() { }
    }
}
