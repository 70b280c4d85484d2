/*
 * Spins the object about its Z axis at speed degrees per second and pulses its uniform scale
 * around 1 by plus or minus scale. Both use unscaled time, so changing timeScale does not affect
 * them.
 */
using UnityEngine;

namespace Assets.common.ui
{
    public class ScaleAndRotate : MonoBehaviour
    {
        public float speed;
        public float scale;
        public float scaleSpeed;


        void Update()
        {
            transform.Rotate(Vector3.forward, speed * Time.unscaledDeltaTime);
            transform.localScale = Vector3.one + Vector3.one * scale * Mathf.Sin(Time.unscaledTime * scaleSpeed);
        }
    }
}
