using UnityEngine;
using Random = UnityEngine.Random;

public class BoltMover : MonoBehaviour
{
    public float speed;

    void Start()
    {
        Rigidbody m_Rigidbody = GetComponent<Rigidbody>();
        // Degrees to radians; only yaw counts, so flight stays level: yaw 90 moves along +x.
        Vector3 rot = new Vector3( Mathf.Sin( transform.rotation.eulerAngles.y * 0.0174532924f ) , 0f, Mathf.Cos( transform.rotation.eulerAngles.y * 0.0174532924f ) );
        rot *= speed;
        m_Rigidbody.velocity = rot;
    }

}
