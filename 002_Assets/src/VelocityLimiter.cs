/*
 * When active, caps the assigned rigidbody's speed at MaxVelocity on each physics step while
 * keeping its direction.
 */
using TMPro;
using UnityEngine;

public class VelocityLimiter : MonoBehaviour
{
    [SerializeField]
    private bool _isActive = false;
    [SerializeField]
    private float MaxVelocity;
    [SerializeField]
    private Rigidbody _rigidbody;
    
    private void FixedUpdate()
    {
        if (!_rigidbody || !_isActive)
            return;

        _rigidbody.velocity = Vector3.ClampMagnitude(_rigidbody.velocity, MaxVelocity);
    }
}
