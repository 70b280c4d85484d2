// Stand-in for Unity's UnityEngine.UI.LayoutRebuilder: there is no layout pass, so rebuilds are no-ops.
namespace UnityEngine.UI
{
    public partial class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
}
