using UnityEngine;

namespace GetOverIt.Trap
{
    /// <summary>
    /// A trap moved by its animator, which the PvP race holds still until the start and runs
    /// during play.
    /// </summary>
    public class TrapAnimated : MonoBehaviour
    {
        [SerializeField]
        private Animator _animator;

        public void Play()
        {
            _animator.speed = 1f;
        }

        public void Stop()
        {
            _animator.speed = 0f;
        }
    }
}
