// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: the fields of a pointer event,
// filled by whoever sends it (the host or a test). Camera fields are settable here since nothing raycasts.
namespace UnityEngine.EventSystems
{
    public partial class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem)
            : base(eventSystem)
        {
            pointerId = -1;
            eligibleForClick = false;
            clickCount = 0;
        }

        public int pointerId { get; set; }
        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 scrollDelta { get; set; }
        public float clickTime { get; set; }
        public int clickCount { get; set; }
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public bool useDragThreshold { get; set; }

        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }

        public Camera pressEventCamera { get; set; }
        public Camera enterEventCamera { get; set; }

        public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
        public bool IsScrolling() { return scrollDelta.sqrMagnitude > 0f; }

        public override string ToString()
        {
            return "<b>Position</b>: " + position + "\n<b>delta</b>: " + delta + "\n<b>pressPosition</b>: " + pressPosition
                   + "\n<b>button</b>: " + button + "\n<b>pointerPress</b>: " + pointerPress;
        }
    }
}
