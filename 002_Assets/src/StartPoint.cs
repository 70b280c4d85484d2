using UnityEngine;

/// <summary>
/// Marks where a level spawns the player; only its transform is read.
/// </summary>
public class StartPoint : MonoBehaviour
{
}
