// Stand-in for Unity's UnityEngine.KeyCode: the keys the code reads, and the mouse buttons in order.
namespace UnityEngine
{
    public enum KeyCode { None, Escape, J, P, LeftControl, Mouse0, Mouse1, Mouse2 }
}
