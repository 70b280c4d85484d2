/*
 * Sets the Rigidbody velocity once, at spawn, to speed along the horizontal direction of the
 * object's yaw, ignoring pitch and roll.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class BoltMover : MonoBehaviour
{
    public float speed;

    void Start()
    {
        Rigidbody m_Rigidbody = GetComponent<Rigidbody>();
        // A unit vector from yaw alone: 0° gives (0,0,1), 90° gives (1,0,0).
        Vector3 rot = new Vector3( Mathf.Sin( transform.rotation.eulerAngles.y * Mathf.Deg2Rad ) , 0f, Mathf.Cos( transform.rotation.eulerAngles.y * Mathf.Deg2Rad ) );
        rot *= speed;
        m_Rigidbody.velocity = rot;
    }

}
