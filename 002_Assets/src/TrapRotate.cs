/*
 * Turns the rigidbody by a fixed Euler step of speedX, speedY and speedZ degrees on each physics
 * step, so the real rate depends on the fixed timestep: 1 degree per step at 0.02 s is 50 degrees
 * per second.
 */
using UnityEngine;

public class TrapRotate : MonoBehaviour {

 public float speedX = 1f;
 public float speedY = 1f;
 public float speedZ = 1f;

private Rigidbody _rigidbody;

private void Awake()
{
    _rigidbody = GetComponent<Rigidbody>();
}


 private void FixedUpdate()
     {
 
             // equivalent to transform.Rotate(..) 
         _rigidbody.rotation *= Quaternion.Euler(new Vector3(speedX, speedY, speedZ));     
     }
}
