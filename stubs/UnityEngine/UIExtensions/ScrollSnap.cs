// Stand-in for Unity UI Extensions' UnityEngine.UI.Extensions.ScrollSnap: pages are the children of
// the container (the ScrollRect's content when there is one, else this object's transform); the
// current page changes at once (no scrolling animation) and onPageChange reports it.
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
    public partial class ScrollSnap : MonoBehaviour
    {
        public delegate void PageSnapChange(int page);

        public event PageSnapChange onPageChange;

        private Transform m_container;
        private int m_pages;
        private int m_currentPage;

        public Transform containerTransform
        {
            get
            {
                if (m_container == null)
                {
                    var scrollRect = GetComponent<ScrollRect>();
                    m_container = scrollRect != null && scrollRect.content != null ? (Transform)scrollRect.content : transform;
                }
                return m_container;
            }
        }

        public void Start()
        {
            UpdateList();
        }

        // Counts the pages again after children were added or removed.
        public void UpdateList()
        {
            m_pages = containerTransform.childCount;
            if (m_currentPage >= m_pages)
                m_currentPage = Mathf.Max(0, m_pages - 1);
        }

        public int CurrentPage()
        {
            return m_currentPage;
        }

        // Jumps to the page (clamped to the pages there are) and reports it.
        public void SetPage(int page)
        {
            m_currentPage = Mathf.Clamp(page, 0, Mathf.Max(0, m_pages - 1));
            if (onPageChange != null)
                onPageChange(m_currentPage);
        }

        // Moves to another existing page and reports it; out-of-range or current pages are ignored.
        public void ChangePage(int page)
        {
            if (page < 0 || page >= m_pages || page == m_currentPage)
                return;
            m_currentPage = page;
            if (onPageChange != null)
                onPageChange(m_currentPage);
        }
    }
}
