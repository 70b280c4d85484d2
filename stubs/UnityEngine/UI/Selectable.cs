// Stand-in for Unity's UnityEngine.UI.Selectable: the interactable flag (also switched off by a
// CanvasGroup above), the object's Image and the pressed sprite. There is no keyboard navigation
// or focus, and no visual transitions.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public partial class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private SpriteState m_SpriteState;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public SpriteState spriteState { get { return m_SpriteState; } set { m_SpriteState = value; } }
        public Image image { get { return GetComponent<Image>(); } }

        // Interactable itself and not held off by an enabled CanvasGroup on it or above it.
        public bool IsInteractable()
        {
            if (!m_Interactable)
                return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var group in t.GetComponents<CanvasGroup>())
                    if (group.enabled && !group.interactable)
                        return false;
            return true;
        }

        // Nothing keeps a keyboard selection here.
        public void Select() { }
    }
}
