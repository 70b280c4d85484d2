using UnityEngine;

namespace _GetOverIt.Content._Programmers.Scripts.Character
{
    /// <summary>
    /// The character's tool. Input sets a target; each physics step the tool's head moves toward
    /// it, kept within reach of the pivot (the character), at most speed units per second.
    /// </summary>
    public class HammerController : MonoBehaviour
    {
        /// <summary>
        /// The point the tool swings around; the character's root.
        /// </summary>
        [SerializeField]
        private Transform _pivot;

        [SerializeField]
        private Collider[] _colliders = new Collider[0];

        /// <summary>
        /// Reach limits; CorrectedIKforDistance maps this same 0.8..2.1 range to arm poses.
        /// </summary>
        [SerializeField]
        private float _minDistance = 0.8f;

        [SerializeField]
        private float _maxDistance = 2.1f;

        [SerializeField]
        private float _speed = 20f;

        /// <summary>
        /// Distance from the pivot to the head after the last physics step.
        /// </summary>
        public float curDistance;

        private bool _controlled = true;

        private Rigidbody _body;

        public Vector3 Target { get; set; }

        public Vector3 Position => transform.position;

        /// <summary>
        /// Steepest push angle, in degrees from up, that may throw the character; bots set it. The
        /// push itself is the physics engine's part.
        /// </summary>
        public float JumpAngleLimit { get; set; } = float.MaxValue;

        private void Awake()
        {
            _body = GetComponent<Rigidbody>();
            Target = transform.position;
        }

        /// <summary>
        /// The head follows the target from now on.
        /// </summary>
        public void Enable()
        {
            _controlled = true;
        }

        /// <summary>
        /// The head stops following; the target is still kept.
        /// </summary>
        public void Disable()
        {
            _controlled = false;
        }

        public void IgnoreCollisionWith(Collider other)
        {
            foreach (var own in _colliders)
                Physics.IgnoreCollision(own, other);
        }

        /// <summary>
        /// The plane through the pivot facing normal, on which targets are picked.
        /// </summary>
        public Plane GetPlane(Vector3 normal)
        {
            return new Plane(normal, _pivot.position);
        }

        public void CalculatePhysics(Vector3 target)
        {
            Target = target;
        }

        private void FixedUpdate()
        {
            var pivot = _pivot.position;
            if (_controlled)
            {
                var offset = Target - pivot;
                var distance = Mathf.Clamp(offset.magnitude, _minDistance, _maxDistance);
                var wanted = pivot + (offset.sqrMagnitude > 0f ? offset.normalized : Vector3.right) * distance;

                var step = wanted - transform.position;
                var maxStep = _speed * Time.deltaTime;
                if (step.magnitude > maxStep)
                    step = step.normalized * maxStep;

                if (_body)
                    _body.MovePosition(transform.position + step);
                else
                    transform.position += step;
            }

            curDistance = (transform.position - pivot).magnitude;
        }
    }
}
