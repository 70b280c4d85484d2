// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: base of the UI components, with the
// OnEnable/OnDisable/OnDestroy messages as protected virtual methods that subclasses override.
namespace UnityEngine.EventSystems
{
    public abstract partial class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
    }
}
