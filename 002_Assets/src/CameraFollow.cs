/*
 * Moves the camera in x and y toward a target transform every frame at a fixed speed, leaving z
 * untouched, so it trails the target in a 2D plane. Legacy mode steps toward the target's own
 * position; MoveTowards steps toward the target plus offset. Awake caches the Camera and registers
 * the instance as Default, and Start detaches the camera from its parent. ResetPosition instead
 * snaps the camera onto the target in one call.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public enum Mode {
        Legacy,
        MoveTowards
    }


    public Mode mode = Mode.Legacy;
    public Transform target;
    public float speed;
    /// <summary>
    /// Holds the instance whose Awake ran last.
    /// </summary>
    public static CameraFollow Default { get; protected set; }
    public Vector2 offset;
    public Camera Camera;

    private void Awake()
    {
        Camera = GetComponent<Camera>();
        Default = this;
    }

    private void Start()
    {
        // Once detached, the camera no longer inherits a parent's movement and only moves through
        // Update.
        transform.SetParent(null);
    }

    private void Update()
    {
        if (target == null) return;

        switch (mode) 
        {
            case Mode.Legacy:
                Vector3 selfPosition = transform.position;
                Vector3 position = target.position;

                // Each axis moves by speed * deltaTime and is clamped, so it never overshoots:
                // with speed 10 and deltaTime 0.02, a gap of 0.1 closes in one 0.2 step and lands
                // exactly on the target.
                if(selfPosition.x < position.x)
                {
                    selfPosition.x += Time.deltaTime * speed;
                    if (selfPosition.x > position.x) selfPosition.x = position.x;
                }
                else
                {
                    selfPosition.x -= Time.deltaTime * speed;
                    if (selfPosition.x < position.x) selfPosition.x = position.x;
                }

                if (selfPosition.y < position.y)
                {
                    selfPosition.y += Time.deltaTime * speed;
                    if (selfPosition.y > position.y) selfPosition.y = position.y;
                }
                else
                {
                    selfPosition.y -= Time.deltaTime * speed;
                    if (selfPosition.y < position.y) selfPosition.y = position.y;
                }

                transform.position = new Vector3(selfPosition.x, selfPosition.y, selfPosition.z);
                break;

            case Mode.MoveTowards:
                Vector3 t = target.position;
                Vector3 tr = transform.position;

                // MoveTowards clamps the step the same way, but the goal is the target position
                // shifted by offset.
                tr.x = Mathf.MoveTowards(tr.x, t.x + offset.x, Time.deltaTime * speed);
                tr.y = Mathf.MoveTowards(tr.y, t.y + offset.y, Time.deltaTime * speed);

                transform.position = tr;
                break;
        }
    }

    private void ResetInternal()
    {
        Vector3 position = target.position;
        // Snaps x and y onto the target with no offset, even in MoveTowards mode; z is kept.
        // target must be set first.
        transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    public static void ResetPosition()
    {
        // Looks up the camera with FindObjectOfType rather than through Default.
        FindObjectOfType<CameraFollow>().ResetInternal();
    }
}
