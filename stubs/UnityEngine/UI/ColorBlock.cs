// Stand-in for Unity's UnityEngine.UI.ColorBlock: the tints a Selectable uses per state.
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public partial struct ColorBlock
    {
        [SerializeField] private Color m_NormalColor;
        [SerializeField] private Color m_HighlightedColor;
        [SerializeField] private Color m_PressedColor;
        [SerializeField] private Color m_SelectedColor;
        [SerializeField] private Color m_DisabledColor;
        [SerializeField] private float m_ColorMultiplier;
        [SerializeField] private float m_FadeDuration;

        public Color normalColor { get { return m_NormalColor; } set { m_NormalColor = value; } }
        public Color highlightedColor { get { return m_HighlightedColor; } set { m_HighlightedColor = value; } }
        public Color pressedColor { get { return m_PressedColor; } set { m_PressedColor = value; } }
        public Color selectedColor { get { return m_SelectedColor; } set { m_SelectedColor = value; } }
        public Color disabledColor { get { return m_DisabledColor; } set { m_DisabledColor = value; } }
        public float colorMultiplier { get { return m_ColorMultiplier; } set { m_ColorMultiplier = value; } }
        public float fadeDuration { get { return m_FadeDuration; } set { m_FadeDuration = value; } }

        public static ColorBlock defaultColorBlock
        {
            get
            {
                var c = new ColorBlock();
                c.m_NormalColor = new Color(1f, 1f, 1f, 1f);
                c.m_HighlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f);
                c.m_PressedColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 1f);
                c.m_SelectedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f);
                c.m_DisabledColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5019608f);
                c.m_ColorMultiplier = 1f;
                c.m_FadeDuration = 0.1f;
                return c;
            }
        }
    }
}
