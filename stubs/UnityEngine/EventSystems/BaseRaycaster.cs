// Stand-in for Unity's UnityEngine.EventSystems.BaseRaycaster: a raycaster component; nothing is raycast here.
namespace UnityEngine.EventSystems
{
    public abstract partial class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }
    }
}
