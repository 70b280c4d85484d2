// Stand-in for TextMesh Pro's TMPro.TMP_FontAsset: a font asset handle with no data.
using UnityEngine;

namespace TMPro
{
    public partial class TMP_FontAsset : ScriptableObject
    {
    }
}
