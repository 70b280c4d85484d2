// Stand-in for Unity's UnityEngine.ICanvasRaycastFilter: lets a component veto UI raycasts.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
