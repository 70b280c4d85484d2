// Stand-in for Unity's UnityEngine.EventSystems.BaseInputModule: an input module component; input
// here comes from the host or tests, so it does nothing by itself.
namespace UnityEngine.EventSystems
{
    public abstract partial class BaseInputModule : UIBehaviour
    {
        protected EventSystem eventSystem
        {
            get { return GetComponent<EventSystem>(); }
        }
    }
}
