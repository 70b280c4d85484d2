/*
 * Hides scenery while the player is inside this trigger: a collider tagged Player entering turns
 * off the MeshRenderer of every object in hideObject, and leaving turns them back on.
 */
using UnityEngine;

public class HideObject : MonoBehaviour
{
    [Header("Количество скрываемых объектов")]
    [Range(1, 10)]
    public static int objectCount;
    public GameObject[] hideObject = new GameObject[objectCount];

    void OnTriggerEnter(Collider other)
    {
        MeshRendererEnabler(other, false);
    }

    void OnTriggerExit(Collider other)
    {
        MeshRendererEnabler(other, true);
    }

    private void MeshRendererEnabler(Collider coll, bool enabled)
    {
        if (coll.tag == "Player")
        {
            foreach (GameObject go in hideObject)
            {
                go.GetComponent<MeshRenderer>().enabled = enabled;
            }
        }
    }

}
