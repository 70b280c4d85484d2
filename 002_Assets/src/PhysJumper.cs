/*
 * A jump pad trigger. While it is active, any entering object tagged Player gets an upward force
 * on its Rigidbody, and the particle system plays or stops to match the active flag.
 */
using UnityEngine;

public class PhysJumper : MonoBehaviour
{
    [Header("Сила импульса")]
    [Range(10f, 100f)]
    public float forceJump = 30;

    [Header("Вкл/выкл")]
    public bool active;

    [Header("Система частиц")]
    public ParticleSystem particles;

    bool prewActive;

    void Start()
    {
        prewActive = active;
        OnOff();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "Player")
        {
            if (active)
            {
                // The slider value is scaled by 10000, so the default of 30 adds a force of 300000
                // for that physics step.
                col.transform.GetComponent<Rigidbody>().AddForce(Vector3.up * forceJump * 10000);
            }
        }
    }

    void Update()
    {
        // Polling catches changes to active made from the inspector or from other scripts.
        if (active != prewActive)
        {
            prewActive = active;
            OnOff();
        }
    }

    void OnOff()
    {
        if (active)
        {
            particles.Play();
        }
        else
        {
            particles.Stop();
        }
    }
}
