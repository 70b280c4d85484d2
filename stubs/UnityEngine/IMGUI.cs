// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent, GUISkin), Gizmos, Graphics and ScreenCapture: values are kept, nothing is drawn.
namespace UnityEngine
{
    public partial class GUIContent
    {
        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
        public string text { get; set; }
    }

    public partial class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public partial class GUIStyle
    {
        public GUIStyle() { normal = new GUIStyleState { textColor = Color.white }; }

        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { textColor = other.normal.textColor };
            alignment = other.alignment;
            font = other.font;
            fontSize = other.fontSize;
        }

        public GUIStyleState normal { get; set; }
        public TextAnchor alignment { get; set; }
        public Font font { get; set; }
        public int fontSize { get; set; }

        /// <summary>A rough text size: half the font size per character, 1.2 font sizes high (13 px when unset).</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            var size = fontSize > 0 ? fontSize : 13;
            var length = content == null || content.text == null ? 0 : content.text.Length;
            // Unity measures the actual glyphs with the style's font and padding, while this stub
            // only estimates with a fixed 6 px margin: ten characters at the default 13 give 10 ×
            // 13 × 0.5 + 6 = 71 wide and 13 × 1.2 + 6 = 21.6 high.
            return new Vector2(length * size * 0.5f + 6f, size * 1.2f + 6f);
        }
    }

    public partial class GUISkin
    {
        public GUISkin() { box = new GUIStyle(); }
        public GUIStyle box { get; set; }
    }

    public partial class GUI
    {
        private static GUISkin s_skin;

        public static GUISkin skin { get { return s_skin ?? (s_skin = new GUISkin()); } }

        public static Color contentColor { get; set; }
        public static int depth { get; set; }

        static GUI() { contentColor = Color.white; }

        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { }
    }

    public partial class GUILayout
    {
        public static void Label(GUIContent content) { }
        public static void Space(float pixels) { }
    }

    public partial class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public partial class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public partial class ScreenCapture
    {
        /// <summary>Nothing is rendered, so no file is written; the request is logged.</summary>
        public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }

        public static void CaptureScreenshot(string filename, int superSize) { Debug.Log("ScreenCapture.CaptureScreenshot: " + filename); }
    }
}
