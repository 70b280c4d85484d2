/*
 * When a Player-tagged collider enters the trigger, finds a CharacterDeath in the scene and calls
 * Kill with the spawn object's transform.
 */
using UnityEngine;

// ловушка

public class Trap : MonoBehaviour
{
    [Header("Spawn Point")]
    public GameObject spawn;
    [Header("Character")]
    public CharacterDeath characterDeath;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Any inspector value of characterDeath is replaced by a scene search on every hit.
            this.characterDeath = FindObjectOfType<CharacterDeath>();
            this.characterDeath.Kill(spawn.transform);
        }        
    }
}
