/*
 * Holds a rigidbody fully frozen until active is set. It then releases the body to fall and turn,
 * and spawns a particle effect. A separate collider stays enabled only while the body moves at 1
 * unit per second or faster.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;

// ловушка - освободить ось rigidbody и уронить на пол
public class TrapFreeCrushDown : MonoBehaviour
{
    [Header("Вкл/выкл")]
    public bool active;

    [Header("Какую ось освободить после активации ловушки")]
    public FreeAxis Axis = FreeAxis.X;
    public enum FreeAxis 
    {
        X,
        Y,
        Z,
    }
    public ParticleSystem ps;
    public Collider _collider;      // для урона, если упадет нам под ноги

    private void Start()
    {        
        // Freezing everything here keeps the object still, whatever constraints the inspector set.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        _collider.enabled = active;
    }
    private void Update()
    {
        if (active == true)
        {
            active = false;
            switch (Axis)
            {
                case FreeAxis.X:
                    // Every case keeps position Z frozen and frees position X and Y. Axis chooses
                    // the one rotation left free, which is X in this case.
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                    break;
                case FreeAxis.Y:
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                    break;
                case FreeAxis.Z:
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                    break;
            }           

            //эффект взрыва при старте
            var effect = Instantiate(ps, Vector3.zero, Quaternion.identity);               
            // Parented to this object's parent, not to this object, so the effect does not follow
            // the falling body.
            effect.transform.parent = this.transform.parent;
            effect.transform.position = this.ps.transform.position;
            effect.gameObject.SetActive(true);
        }   
        
    }

    private void FixedUpdate()
    {
        // Checked every physics step, so it overrides the Start setting. A body at rest or moving
        // at 0.5 has the collider off.
        if (GetComponent<Rigidbody>().velocity.magnitude >= 1f)
        {
            _collider.enabled = true;
        }
        else { _collider.enabled = false; }
    }
}
