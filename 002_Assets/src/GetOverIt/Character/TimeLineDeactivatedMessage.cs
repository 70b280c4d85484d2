namespace GetOverIt.Character
{
    /// <summary>
    /// Sent through MessageBroker when a timeline ends: player input resumes, bots pause.
    /// </summary>
    public class TimeLineDeactivatedMessage
    {
    }
}
