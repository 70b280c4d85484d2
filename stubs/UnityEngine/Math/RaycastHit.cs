// Stand-in for Unity's UnityEngine.RaycastHit: a data holder filled by whoever reports a hit.
namespace UnityEngine
{
    public partial struct RaycastHit
    {
        public Vector3 normal { get; set; }
    }
}
