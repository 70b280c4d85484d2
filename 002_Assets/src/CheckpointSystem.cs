/*
 * Queries the checkpoints held by the MonoSystem base. It can deactivate every checkpoint whose id
 * is at or below a given id. It can also look up a checkpoint's spawn position by id, returning
 * null and logging an error when no checkpoint matches.
 */
using System.Timers;
using Assets.GetOverIt.Framework.Systems;
using UnityEngine;
using MonoSystem = Assets.GetOverIt.Framework.Systems.MonoSystem<Checkpoint>;

public class CheckpointSystem : MonoSystem
{
    public void DeactivateBefore(int id)
    {
        foreach (var checkpoint in this.components)
        {
            // The comparison is inclusive, so DeactivateBefore(3) also deactivates checkpoint 3.
            if (checkpoint.idCheckpoint <= id)
            {
                checkpoint.Deactivate();
            }
        }
    }

    public Vector3? GetCheckpointPositionByID(int id)
    {
        var checkpoint = this.components.Find(o => o.idCheckpoint == id);

        if (checkpoint == null)
        {
            Debug.LogErrorFormat("Checkpoint with id={0} not exists", id);
            return null;
        }

        return checkpoint.GetSpawnPosition();
    }
}
