// Stand-in for Unity's UnityEngine.UI.Slider: holds its value within its default range 0..1.
namespace UnityEngine.UI
{
    public partial class Slider : Selectable
    {
        [SerializeField] private float m_Value;

        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }
}
