/*
 * Keeps this object alive across scene loads from its first frame on.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(this.gameObject);
    }
}
