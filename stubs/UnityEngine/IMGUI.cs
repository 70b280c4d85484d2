// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent, GUISkin), Gizmos, Graphics and ScreenCapture: values are kept, nothing is drawn.
namespace UnityEngine
{
    public partial class GUIContent
    {
        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
        public string text { get; set; }
        public Texture image { get; set; }
        public string tooltip { get; set; }
        public static GUIContent none { get { return new GUIContent(""); } }
    }

    public partial class GUIStyleState
    {
        public Color textColor { get; set; }
        public Texture2D background { get; set; }
    }

    public partial class GUIStyle
    {
        public GUIStyle() { normal = new GUIStyleState { textColor = Color.white }; fontSize = 0; }

        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            alignment = other.alignment;
            font = other.font;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            wordWrap = other.wordWrap;
        }

        public GUIStyleState normal { get; set; }
        public TextAnchor alignment { get; set; }
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; }

        /// <summary>A rough text size: half the font size per character, 1.2 font sizes high (13 px when unset).</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            var size = fontSize > 0 ? fontSize : 13;
            var length = content == null || content.text == null ? 0 : content.text.Length;
            return new Vector2(length * size * 0.5f + 6f, size * 1.2f + 6f);
        }

        public static GUIStyle none { get { return new GUIStyle(); } }
    }

    public partial class GUISkin : ScriptableObject
    {
        public GUISkin() { box = new GUIStyle(); label = new GUIStyle(); button = new GUIStyle(); }
        public GUIStyle box { get; set; }
        public GUIStyle label { get; set; }
        public GUIStyle button { get; set; }
    }

    public sealed partial class GUILayoutOption { }

    public partial class GUI
    {
        private static GUISkin s_skin;

        public static GUISkin skin
        {
            get { return s_skin ?? (s_skin = (GUISkin)ScriptableObject.CreateInstance(typeof(GUISkin))); }
            set { s_skin = value; }
        }

        public static Color color { get; set; }
        public static Color contentColor { get; set; }
        public static Color backgroundColor { get; set; }
        public static int depth { get; set; }
        public static bool enabled { get; set; }

        static GUI()
        {
            color = Color.white;
            contentColor = Color.white;
            backgroundColor = Color.white;
            enabled = true;
        }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, GUIContent content) { }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public partial class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Space(float pixels) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }

    public partial class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public partial class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }

    public partial class ScreenCapture
    {
        /// <summary>Nothing is rendered, so no file is written; the request is logged.</summary>
        public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }

        public static void CaptureScreenshot(string filename, int superSize) { Debug.Log("ScreenCapture.CaptureScreenshot: " + filename); }

        public static Texture2D CaptureScreenshotAsTexture() { return new Texture2D(Screen.width, Screen.height); }
    }
}
