/*
 * Pins an object to the world position and rotation it had at Awake.
 */
using UnityEngine;

// фиксация позиции и поворота объекта

public class LabelLock : MonoBehaviour
{
    private Vector3 position;
    private Quaternion rotation;

    private void Awake()
    {
        position = transform.position;
        rotation = transform.rotation;
    }

    /// <summary>
    /// LateUpdate runs after Update, so motion applied earlier in the frame is overwritten.
    /// </summary>
    void LateUpdate()
    {
        transform.position = position;
        transform.rotation = rotation;
    }
}
