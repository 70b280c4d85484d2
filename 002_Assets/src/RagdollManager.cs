/*
 * A hammer collision switches the center body from kinematic to physics-driven.
 */
using UnityEngine;

public class RagdollManager : MonoBehaviour
{
    public Rigidbody center;

    private void OnCollisionEnter(Collision other)
    {
        if(other.transform.tag== "Hammer")
        center.isKinematic = false;
    }

}
