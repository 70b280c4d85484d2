// Stand-in for Unity's UnityEngine.UI.Mask and RectMask2D: settings only; nothing is clipped.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class Mask : UIBehaviour
    {
        [SerializeField] private bool m_ShowMaskGraphic = true;

        public bool showMaskGraphic { get { return m_ShowMaskGraphic; } set { m_ShowMaskGraphic = value; } }

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public partial class RectMask2D : UIBehaviour
    {
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
}
