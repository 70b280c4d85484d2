// Stand-in for TextMesh Pro's TMPro.TextMeshPro: the world-space text component (TMP_Text values only).
namespace TMPro
{
    public partial class TextMeshPro : TMP_Text
    {
    }
}
