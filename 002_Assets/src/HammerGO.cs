/*
 * Turns the hammer into a loose physics object: SetFree shows the stick, hides both hand objects
 * and adds a Rigidbody that stays in its Z plane and can only spin about Z.
 */
using UnityEngine;


public class HammerGO : MonoBehaviour
{
    

    public GameObject hammerPalka;
    public GameObject handL;
    public GameObject handR;
    public void SetFree()
    {
        hammerPalka.SetActive(true);
        handL.SetActive(false);
        handR.SetActive(false);

        gameObject.AddComponent<Rigidbody>();
        RigidbodyConstraints rc = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        gameObject.GetComponent<Rigidbody>().constraints = rc;
    }
}
