/*
 * On the first trigger entry by any collider, turns the stop light off and the go light on; later
 * entries change nothing.
 */
using UnityEngine;

public class LightPole : MonoBehaviour
{
    bool active = false;
    public GameObject lightStop;
    public GameObject lightGo;

    private void OnTriggerEnter(Collider col)
    {
        if (!active)
        {
            lightStop.SetActive(false);
            lightGo.SetActive(true);
        }
        active = true;
    }
}
