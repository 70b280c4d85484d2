// Stand-in for Unity's UnityEngine.CanvasGroup: alpha, interactable and blocksRaycasts for a subtree.
namespace UnityEngine
{
    public sealed partial class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private bool m_BlocksRaycasts = true;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
        /// <summary>
        /// Read-only in this stub, unlike Unity, where interactable can also be set.
        /// </summary>
        public bool interactable { get { return m_Interactable; } }
        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
    }
}
