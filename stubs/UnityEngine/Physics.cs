// Stand-in for Unity's 3D physics: Rigidbody and colliders keep what is set, casts hit nothing; tests inject contacts through SendMessage.

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionZ = 1, FreezeRotationX = 2, FreezeRotationY = 4, FreezeRotationZ = 8, FreezeAll = 15
    }

    public enum QueryTriggerInteraction { Ignore }

    /// <summary>Keeps velocity and pose; forces change the velocity of a body of mass 1, nothing moves by itself.</summary>
    public partial class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        /// <summary>An impulse changes the velocity at once; a force acts for one fixed step.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
        }

        public void WakeUp() { }
    }

    public partial class Collider : Component
    {
        public Collider() { enabled = true; }
        public bool enabled { get; set; }
    }

    public partial class BoxCollider : Collider
    {
        public BoxCollider() { size = Vector3.one; }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
    }

    /// <summary>What OnCollisionEnter receives; tests and the host build it and send it with SendMessage.</summary>
    public partial class Collision
    {
        public Collider collider { get; set; }
        public Vector3 relativeVelocity { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public partial class SpringJoint : Component
    {
        public float minDistance { get; set; }
    }

    /// <summary>No simulation: casts report no hit, collision rules are not kept.</summary>
    public partial class Physics
    {
        public static Vector3 gravity { get; set; }

        static Physics() { gravity = new Vector3(0f, -9.81f, 0f); }

        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = default(RaycastHit);
            return false;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2) { }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
    }

    /// <summary>The layers the code names: "Default" (0) and the project's "Player" (8).</summary>
    public partial struct LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            return layerName == "Default" ? 0 : layerName == "Player" ? 8 : -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            var mask = 0;
            foreach (var n in layerNames)
            {
                var layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
