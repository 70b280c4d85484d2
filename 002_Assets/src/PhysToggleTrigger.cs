/*
 * Sets active on the controlled object's PhysMovingPlatform, or on its TrapFreeCrushDown if there
 * is no platform, the first time a Player-tagged collider enters. The switch works once in one
 * direction.
 */
using DraneTro;
using UnityEngine;

public class PhysToggleTrigger : MonoBehaviour
{
    [Header("Вкл/выкл")]
    public bool active;

    [NotNull, Header("Объект для управления")]
    public GameObject controlObject;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            // If active was already true in the inspector, entering never changes the controlled
            // object.
            if (active != true)
            {
                active = true;

                // Механизм "подъёмный мост"
                if (controlObject.GetComponent<PhysMovingPlatform>() != null)
                {
                    controlObject.GetComponent<PhysMovingPlatform>().active = active; 
                }
                // Магнитная ловушка
                else if (controlObject.GetComponent<TrapFreeCrushDown>() != null)
                {
                    controlObject.GetComponent<TrapFreeCrushDown>().active = active;
                }
            }
        }
    }
}
