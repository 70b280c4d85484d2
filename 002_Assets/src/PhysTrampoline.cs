/*
 * Pushes a Player-tagged rigidbody that collides with it, with a direction set by angle and a
 * strength set by force, while active is on.
 */
using UnityEngine;

public class PhysTrampoline : MonoBehaviour
{
    [Header("Вкл/выкл")]
    public bool active;

    [Header("Сила импульса"), Range(0, 100)]
    public float force = 30f;

    [Header("Угол толчка"), Range(0, 180)]
    public float angle;
   
    private bool prewActive;
    private float _angle;

    private void Start()
    {
        prewActive = active;

        // Maps angle to the x share of the push: 0 gives 1 (straight along x), 90 gives 0
        // (straight up), 180 gives -1, which yields (-1, 2).
        _angle = 1f - angle / 90f;

        OnOff();
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Player")
        {
            if (active == true)
            {
                // With force 30 and angle 45, _angle is 0.5 and the push is (0.5, 0.5) * 300000.
                // The player needs a Rigidbody.
                col.transform.GetComponent<Rigidbody>().AddForce(new Vector3(_angle, 1 - _angle) * force * 10000f);
                Debug.Log(string.Format("{0} / {1}", 1 - _angle, _angle)); // ОТЛАДКА
            }
        }
    }

    private void Update()
    {
        // На случай изменения в инспекторе
        if (active != prewActive)
        {
            prewActive = active;
            OnOff();
        }
    }

    private void OnOff()
    {
        if (active == true)
        {

        }
        else
        {

        }
    }
}
