// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the current (enabled) event system.
// Nothing raycasts the UI, so no pointer is ever over a UI object.
namespace UnityEngine.EventSystems
{
    public partial class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (current == null)
                current = this;
        }

        protected override void OnDisable()
        {
            if (current == this)
                current = null;
            base.OnDisable();
        }
    }
}
