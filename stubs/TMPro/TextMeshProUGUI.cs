// Stand-in for TextMesh Pro's TMPro.TextMeshProUGUI: the UI text component (TMP_Text values only).
namespace TMPro
{
    public partial class TextMeshProUGUI : TMP_Text
    {
    }
}
