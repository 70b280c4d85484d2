/*
 * Carries the character along with this platform by parenting it while a Player- or Hammer-tagged
 * collider is inside the trigger. Update polls for the scene's CharacterController until one is
 * found, then stops. The two flags are tracked separately, so the parent is kept while either part
 * is still inside.
 */
using UnityEngine;
using Assets._GetOverIt.Content._Programmers.Scripts.Character;
using CharacterController = Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController;

public class PhysPlatformFollow : MonoBehaviour
{
    [SerializeField] public GameObject character;
    [SerializeField] public bool playerStay, hammerStay;

    bool getCharacter = false;

    void Start()
    {
        getCharacter = true;
    }

    void Update()
    {
        if (getCharacter)
        {
            if (FindObjectOfType<CharacterController>())
            {
                if (character == null)
                {
                    character = FindObjectOfType<CharacterController>().gameObject;
                }
                if (character != null)
                {
                    getCharacter = false;
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            playerStay = true;
        }
        else if (other.transform.tag == "Hammer")
        {
            hammerStay = true;
        }

        if (hammerStay || playerStay)
        {
            // Parenting makes the character follow the platform's movement and rotation.
            character.transform.parent = transform;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            playerStay = false;
        }
        if (other.transform.tag == "Hammer")
        {
            hammerStay = false;
        }

        // The character is detached back to the scene root only after both have left.
        if (!hammerStay && !playerStay)
        {
            character.transform.parent = null;
        }
    }
}
