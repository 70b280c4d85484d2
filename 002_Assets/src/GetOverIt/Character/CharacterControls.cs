/*
 * Turns player input into a hammer target for a locally controlled character. Create must supply
 * the camera and character before anything happens. During a short start delay the hammer aims at
 * a fixed screen point, and then it is enabled. After that, finger input is used in Finger mode,
 * and SetPositionJoystick can be called from outside with a stick vector. Every input becomes a
 * ray, which CalculatePhysics intersects with the hammer's plane. Timeline messages suspend input
 * while a timeline plays.
 */
using _GetOverIt.Content._Programmers.Scripts.Character;
using UniRx;
using UnityEngine;

namespace GetOverIt.Character
{
    public class CharacterControls : MonoBehaviour
    {
        private HammerController _hammer;

        private Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController _character;

        private Camera _camera;

        private Assets.game.GameControlMode _controlMethod;

        public bool IsActive { get; protected set; } = true;

        /// <summary>
        /// Countdown before the hammer is enabled. _delay is never set back to true here, so the
        /// startup phase runs once.
        /// </summary>
        private float _timerDelay = 0.5f;
        private bool _delay = true;

        public void Create(Camera worldCamera,
            Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController character)
        {
            _character = character;
            _hammer = character.hammer;
            _camera = worldCamera;
        }

        private void Awake()
        {
            MessageBroker.Default
                .Receive<TimeLineActivatedMessage>()
                .Subscribe(x => IsActive = false)
                .AddTo(gameObject);

            MessageBroker.Default
                .Receive<TimeLineDeactivatedMessage>()
                .Subscribe(x => IsActive = true)
                .AddTo(gameObject);
        }

        /// <summary>
        /// Returns until Create has supplied a hammer.
        /// </summary>
        private void FixedUpdate()
        {
            if (!IsActive || !_hammer)
            {
                return;
            }

            if (_delay)
            {
                // Inside FixedUpdate, Unity's Time.deltaTime is the fixed step, so the countdown
                // follows physics time.
                _timerDelay -= Time.deltaTime;
                if (_timerDelay <= 0f)
                {
                    _delay = false;
                    _timerDelay = .5f;
                    _hammer.Enable();
                }

                // Aims at 65% of screen width and 40% of screen height. This also happens on the
                // step that ends the delay.
                var pos = new Vector3(Screen.width * 0.65f, Screen.height * 0.4f, 0f);
                CalculatePhysics(_camera.ScreenPointToRay(pos));
            }

            // Finger input is read in every control mode, but only Finger mode applies it.
            var state = FingerUtilities.GetFingerState(out var position);
            if (state == FingerState.None)
            {
                return;
            }

            if (_controlMethod == Assets.game.GameControlMode.Finger)
            {
                CalculatePhysics(_camera.ScreenPointToRay(position));
            }
        }

        /// <summary>
        /// Maps a stick vector to a world point 2.6 units per unit of input from the character.
        /// Example: (1, 0, 0) targets 2.6 units to the right. The ray starts one unit behind that
        /// point along the camera's forward axis, so it meets the hammer plane near the point.
        /// </summary>
        public void SetPositionJoystick(Vector3 position)
        {
            if (_character == null || _camera == null)
                return;
            
            var offset = position * 2.6f;
            var clickRay = new Ray((_character.transform.position + offset - _camera.transform.forward),
                _camera.transform.forward);
            CalculatePhysics(clickRay);
        }

        /// <summary>
        /// If the ray misses the plane, the hammer's current Target is passed back, so the hammer
        /// holds its aim.
        /// </summary>
        private void CalculatePhysics(Ray clickRay)
        {
            if (!_hammer)
            {
                return;
            }

            var plane = _hammer.GetPlane(_camera.transform.forward);

            var hit = plane.Raycast(clickRay, out var distance);
            _hammer.CalculatePhysics(hit ? clickRay.origin + clickRay.direction * distance : _hammer.Target);
        }

        public void UpdateControlMode(Assets.game.GameControlMode controlMode) => _controlMethod = controlMode;
    }
}
