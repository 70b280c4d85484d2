// Stand-in for Unity's UnityEngine.Camera: Camera.main by tag, a perspective projection (60° vertical field of view) onto the whole Screen.
using System;
using System.Linq;

namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        private static readonly float s_halfHeight = (float)Math.Tan(30.0 * Math.PI / 180.0);

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return GameObject.ActiveUnder(SceneManagement.SceneManager.AllRoots()).Where(g => g.CompareTag("MainCamera"))
                    .SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);
            }
        }

        public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }

        private static float Aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        /// <summary>x and y from 0 to 1 across the view, z the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var hh = local.z * s_halfHeight;
            if (hh == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(0.5f + 0.5f * local.x / (hh * Aspect), 0.5f + 0.5f * local.y / hh, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(Screen.width == 0 ? 0f : position.x / Screen.width, Screen.height == 0 ? 0f : position.y / Screen.height, position.z);
        }

        /// <summary>From the camera through the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var v = ScreenToViewportPoint(position);
            var local = new Vector3((v.x - 0.5f) * 2f * s_halfHeight * Aspect, (v.y - 0.5f) * 2f * s_halfHeight, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
