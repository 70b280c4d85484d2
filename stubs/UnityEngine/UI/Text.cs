// Stand-in for Unity's UnityEngine.UI.Text: holds its text; nothing is drawn.
namespace UnityEngine.UI
{
    public partial class Text : Graphic
    {
        [SerializeField] private string m_Text = string.Empty;

        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }
}
