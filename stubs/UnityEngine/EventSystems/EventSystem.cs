// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: keeps the current event system and the
// selected object. There is no raycasting, so no pointer is ever over a UI object.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public partial class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_systems = new List<EventSystem>();

        [SerializeField] private GameObject m_FirstSelected;
        [SerializeField] private bool m_sendNavigationEvents = true;
        [SerializeField] private int m_DragThreshold = 10;

        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;

        // The first enabled event system, like Unity.
        public static EventSystem current
        {
            get
            {
                s_systems.RemoveAll(s => s == null); // dropped without OnDisable (test resets)
                return s_systems.Count > 0 ? s_systems[0] : null;
            }
            set
            {
                int index = s_systems.IndexOf(value);
                if (index >= 0)
                {
                    s_systems.RemoveAt(index);
                    s_systems.Insert(0, value);
                }
            }
        }

        public GameObject firstSelectedGameObject { get { return m_FirstSelected; } set { m_FirstSelected = value; } }
        public bool sendNavigationEvents { get { return m_sendNavigationEvents; } set { m_sendNavigationEvents = value; } }
        public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }

        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
        public bool alreadySelecting { get { return m_SelectionGuard; } }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        // Sends OnDeselect to the old selection and OnSelect to the new one.
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            m_SelectionGuard = true;
            try
            {
                if (selected == m_CurrentSelected)
                    return;
                if (m_CurrentSelected != null)
                    foreach (var h in m_CurrentSelected.GetComponents<IDeselectHandler>())
                        h.OnDeselect(pointer);
                m_CurrentSelected = selected;
                if (m_CurrentSelected != null)
                    foreach (var h in m_CurrentSelected.GetComponents<ISelectHandler>())
                        h.OnSelect(pointer);
            }
            finally
            {
                m_SelectionGuard = false;
            }
        }

        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_systems.Add(this);
        }

        protected override void OnDisable()
        {
            s_systems.Remove(this);
            base.OnDisable();
        }

        protected override void Start()
        {
            base.Start();
            if (m_CurrentSelected == null && m_FirstSelected != null)
                SetSelectedGameObject(m_FirstSelected);
        }
    }
}
