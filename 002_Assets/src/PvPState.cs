/// <summary>
/// PvP room phases stored as a byte, in order from Initialize to Stop.
/// </summary>
public enum PvPState : byte
{
    Initialize,
    WaitForPlayers,
    WaitForStart,
    Playing,
    Finish,
    Stop
}
