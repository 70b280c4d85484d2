/*
 * Marks a save point: when a collider tagged Player enters this trigger and blockedEnter is false,
 * idCheckpoint is passed to GameControl.SaveCheckpoint. GetSpawnPosition gives the world position
 * of the spawn point object, and Deactivate hides the whole root object.
 */
using Assets.GetOverIt.Framework.Systems;
using DraneTro;
using UnityEngine;

public class Checkpoint : MonoComponent<Checkpoint>
{
    public GameControl gc;

    [NotNull]
    public GameObject m_root;
    [NotNull]
    public GameObject m_flag;
    [NotNull]
    public GameObject m_spawnPoint;

    [Header("Номер Чекпоинта")]
    public int idCheckpoint = 0;
    [Header("Возможность входа")]
    public bool blockedEnter = false;

    public Vector3 GetSpawnPosition()
    {
        return m_spawnPoint.transform.position;
    }

    public void Deactivate()
    {
        m_root.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!blockedEnter)
        {
            if (other.CompareTag("Player"))
            {
                gc.SaveCheckpoint(idCheckpoint);
            }
        }
    }
}
