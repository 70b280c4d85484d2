// Stand-in for Unity's UnityEngine.Plane: a normal and a distance from the origin; ray intersection.
namespace UnityEngine
{
    public partial struct Plane
    {
        private Vector3 m_Normal;
        private float m_Distance;

        /// <summary>The plane through inPoint facing inNormal.</summary>
        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = inNormal.normalized;
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }

        public Vector3 normal { get { return m_Normal; } }
        public float distance { get { return m_Distance; } }

        /// <summary>True when the ray meets the plane in front of its origin; enter is the distance along the ray (0 when parallel).</summary>
        public bool Raycast(Ray ray, out float enter)
        {
            var along = Vector3.Dot(ray.direction, m_Normal);
            var toPlane = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
            if (Mathf.Approximately(along, 0f))
            {
                enter = 0f;
                return false;
            }
            enter = toPlane / along;
            return enter > 0f;
        }
    }
}
