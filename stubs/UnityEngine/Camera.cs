// Stand-in for Unity's UnityEngine.Camera: Camera.main by tag, simple perspective/orthographic projections onto Screen.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public partial class Camera : Behaviour
    {
        public Camera()
        {
            fieldOfView = 60f;
            orthographicSize = 5f;
            nearClipPlane = 0.3f;
            farClipPlane = 1000f;
            rect = new Rect(0f, 0f, 1f, 1f);
            cullingMask = -1;
            clearFlags = CameraClearFlags.Skybox;
        }

        /// <summary>The first enabled, active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        public static Camera current { get { return main; } }

        public static Camera[] allCameras
        {
            get { return GameObject.AllSceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray(); }
        }

        public static int allCamerasCount { get { return allCameras.Length; } }

        public float fieldOfView { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; }
        public float nearClipPlane { get; set; }
        public float farClipPlane { get; set; }
        public float depth { get; set; }
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public int cullingMask { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; }

        /// <summary>Normalized viewport rectangle.</summary>
        public Rect rect { get; set; }

        public Rect pixelRect
        {
            get
            {
                float w = PixelSize.x, h = PixelSize.y;
                return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
            }
            set
            {
                float w = PixelSize.x, h = PixelSize.y;
                rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        private Vector2 PixelSize
        {
            get { return targetTexture != null ? new Vector2(targetTexture.width, targetTexture.height) : new Vector2(Screen.width, Screen.height); }
        }

        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }

        public float aspect
        {
            get { var r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; }
        }

        /// <summary>Half the view height at a distance of 1 (perspective) or in world units (orthographic).</summary>
        private float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var hh = HalfHeight(local.z);
            var hw = hh * aspect;
            if (hh == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(0.5f + 0.5f * local.x / hw, 0.5f + 0.5f * local.y / hh, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var hh = HalfHeight(position.z);
            var hw = hh * aspect;
            var local = new Vector3((position.x - 0.5f) * 2f * hw, (position.y - 0.5f) * 2f * hh, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                var p = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
                return new Ray(p, transform.forward);
            }
            var far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        public void Render() { }
    }
}
