/*
 * Drives a bot-controlled character by moving its hammer toward randomly chosen points around the
 * body. Activate starts two coroutines that share the _position field. UpdateAi picks a new target
 * after a random start delay and then after each random action delay. UpdateView pushes the latest
 * target into the hammer once per physics step. Both loops run only while ValidateState holds: not
 * paused, the view is a bot owned locally, and the model's bot flag is active. Stop ends both
 * loops.
 */
using System.Collections;
using _GetOverIt.Content._Programmers.Scripts.Character;
using UniRx;
using UnityEngine;

namespace GetOverIt.Character
{
    public class CharacterBotControls : MonoBehaviour
    {
        private CharacterView _view;

        private CharacterModel _model;

        private HammerController _hammer;

        private Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController _character;

        private Camera _camera;

        private bool _isActive;

        private Coroutine _logic;

        private Coroutine _update;

        /// <summary>
        /// Latest target point chosen by UpdateAi. UpdateView keeps feeding it to the hammer until
        /// the next decision replaces it.
        /// </summary>
        private Vector3 _position;

        /// <summary>
        /// Radius of the last decision, kept only so OnDrawGizmos can draw the sampling circle.
        /// </summary>
        private float _radius;

        /// <summary>
        /// Nothing in this class changes this value, so Activate always writes float.MaxValue into
        /// the hammer's JumpAngleLimit.
        /// </summary>
        private float _jumpAngle = float.MaxValue;
        
        public bool IsActive => _isActive;

        public bool IsPaused { get; protected set; }
        
        /// <summary>
        /// Caches sibling components. The character controller must already expose its hammer here.
        /// The subscriptions live as long as the GameObject and set IsPaused while a timeline
        /// plays.
        /// </summary>
        private void Awake()
        {
            _view = GetComponent<CharacterView>();
            _model = GetComponent<CharacterModel>();
            _character = GetComponent<Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController>();
            _hammer = _character.hammer;
            
            MessageBroker.Default
                .Receive<TimeLineActivatedMessage>()
                .Subscribe(x => IsPaused = true)
                .AddTo(gameObject);

            MessageBroker.Default
                .Receive<TimeLineDeactivatedMessage>()
                .Subscribe(x => IsPaused = false)
                .AddTo(gameObject);
        }

        /// <summary>
        /// Calling Stop first means a repeated Activate replaces the running coroutines instead of
        /// adding a second pair.
        /// </summary>
        public void Activate()
        {
            Stop();

            _isActive = true;
            
            _character.hammer.JumpAngleLimit = _jumpAngle;
            
            _logic = StartCoroutine(UpdateAi());
            _update = StartCoroutine(UpdateView());
        }

        /// <summary>
        /// Clearing _isActive also ends both loops at their next check. The null checks let Stop
        /// run before any Activate or twice in a row.
        /// </summary>
        public void Stop()
        {
            _isActive = false;

            if (_logic != null)
            {
                StopCoroutine(_logic);
                _logic = null;
            }
            
            if (_update != null)
            {
                StopCoroutine(_update);
                _update = null;
            }
        }

        private void OnDisable()
        {
            Stop();
        }

        /// <summary>
        /// The start delay is drawn once from BotStartDelay (x is the minimum, y the maximum). Each
        /// later decision waits a fresh ActionDelay draw.
        /// </summary>
        private IEnumerator UpdateAi()
        {
            var delayRange = _model.AiConfiguration.BotStartDelay;
            var startDelay = Random.Range(delayRange.x, delayRange.y);
            
            yield return new WaitForSeconds(startDelay);

            var counter = 0;
            while (_isActive)
            {
                // While the state is invalid, the loop polls every frame without consuming a
                // motion entry or waiting an action delay.
                if (!ValidateState())
                {
                    yield return null;
                    continue;
                }

                var decisions = _model.AiConfiguration.Motion;

                // Cycles through the Motion table in order. With three entries, counter values 0,
                // 1, 2, 3 give indexes 0, 1, 2, 0. An empty table makes the modulo throw.
                var index = counter % decisions.Length;
                var vector = decisions[index];

                _position = GetPosition(vector.x, vector.y);

                counter++;

                var delay = Random.Range(_model.AiConfiguration.ActionDelay.x, _model.AiConfiguration.ActionDelay.y);
                yield return new WaitForSeconds(delay);
            }
        }

        /// <summary>
        /// Waits one frame before checking state, then waits for the fixed step so the hammer is
        /// driven in step with physics.
        /// </summary>
        private IEnumerator UpdateView()
        {
            while (_isActive)
            {
                yield return null;
                if (!ValidateState())
                {
                    continue;
                }

                yield return new WaitForFixedUpdate();
                CalculatePhysics(_position);
            }
        }
        
        private bool ValidateState()
        {
            return !IsPaused && _view.IsBot && _view.IsMine && _view.Model.IsBotActive;
        }

        private void OnDrawGizmos()
        {
            if (!_character)
            {
                return;
            }
            
            var cached = Gizmos.color;
            Gizmos.color = Color.magenta;
            Gizmos.DrawWireSphere(_character.transform.position, _radius);

            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(_position, 0.3f);
            Gizmos.color = cached;
        }

        /// <summary>
        /// Takes angles in degrees and a radius drawn from RadiusRange. It returns a point on that
        /// circle in the XY plane around the character. Example: angle 90 and radius 2 give an
        /// offset of about (0, 2, 0).
        /// </summary>
        private Vector3 GetPosition(float minAngle, float maxAngle)
        {
            // The radius comes through BotAiModel.AiConfiguration, while UpdateAi reads delays and
            // motion through AiConfiguration directly.
            var configuration = _model.BotAiModel.AiConfiguration;
            _radius = Random.Range(configuration.RadiusRange.x, configuration.RadiusRange.y);
            
            var angle = Random.Range(minAngle, maxAngle);
            var cos = Mathf.Cos(Mathf.Deg2Rad * angle) * _radius;
            var sin = Mathf.Sin(Mathf.Deg2Rad * angle) * _radius;
            
            return _character.transform.position + new Vector3(cos, sin, 0);
        }

        private void CalculatePhysics(Vector3 position)
        {            
            _hammer.CalculatePhysics(position);
        }
    }
}
