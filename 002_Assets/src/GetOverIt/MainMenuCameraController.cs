using UnityEngine;

namespace GetOverIt
{
    /// <summary>
    /// Main menu camera: glides between a close view of the character (focus) and a wide view of
    /// the level (panorama), taking position and rotation from the two marker transforms.
    /// </summary>
    public class MainMenuCameraController : MonoBehaviour
    {
        [SerializeField]
        private Transform _focus;

        [SerializeField]
        private Transform _panorama;

        /// <summary>
        /// Share of the remaining way covered per second.
        /// </summary>
        [SerializeField]
        private float _speed = 3f;

        private Transform _target;

        public void SetToFocus()
        {
            _target = _focus;
        }

        public void SetToPanarama()
        {
            _target = _panorama;
        }

        private void LateUpdate()
        {
            if (_target == null)
                return;

            var t = Mathf.Clamp01(_speed * Time.deltaTime);
            transform.position = Vector3.Lerp(transform.position, _target.position, t);
            transform.rotation = Quaternion.Slerp(transform.rotation, _target.rotation, t);
        }
    }
}
