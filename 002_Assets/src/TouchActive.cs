/*
 * Hands an object over to physics: any collision on this object makes the assigned Rigidbody
 * non-kinematic, or logs a message if none is assigned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TouchActive : MonoBehaviour
{

    public Rigidbody rigidbody;
    void Start()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (rigidbody != null)
        {
            rigidbody.isKinematic = false;
        }
        else
        {
            Debug.Log("Rigidbody not set!");
        }
    }
}
