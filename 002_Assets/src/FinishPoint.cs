using UnityEngine;

/// <summary>
/// Marks the end of a race level; characters within PvPSettings.EndPointWinDistance of it have
/// finished.
/// </summary>
public class FinishPoint : MonoBehaviour
{
}
