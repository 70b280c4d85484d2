using UnityEngine;

/// <summary>
/// Spins the object continuously at RotationAmount degrees per second on each axis.
/// </summary>
public class RotateBehaviour : MonoBehaviour
{
    public Vector3 RotationAmount;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the speed frame-rate independent; Rotate works in local space
        // by default.
        this.transform.Rotate(RotationAmount * Time.deltaTime);

    }
}
