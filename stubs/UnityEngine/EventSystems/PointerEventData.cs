// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: the fields of a pointer event,
// filled by whoever sends it (the host or a test).
namespace UnityEngine.EventSystems
{
    public partial class PointerEventData
    {
        // Unity's constructor; the event system is not needed for anything here.
        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Camera pressEventCamera { get; set; }
    }
}
