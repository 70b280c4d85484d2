// Stand-in for TextMesh Pro's TMPro.TMP_Text: holds its text; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract partial class TMP_Text : Graphic
    {
        [SerializeField] private string m_text = string.Empty;

        public string text { get { return m_text; } set { m_text = value ?? string.Empty; } }
    }
}
