/// <summary>
/// Four touch phases: None, Down, Pressed and Up.
/// </summary>
public enum FingerState
{
    None,
    Down,
    Pressed,
    Up,
}
