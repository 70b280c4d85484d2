/// <summary>
/// PvP error reasons: None, MaxCCUReached or ConnectionFail.
/// </summary>
public enum PvPErrorStatus
{
    None,
    MaxCCUReached,
    ConnectionFail
}
