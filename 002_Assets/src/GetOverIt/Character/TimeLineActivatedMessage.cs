namespace GetOverIt.Character
{
    /// <summary>
    /// Sent through MessageBroker when a timeline starts: player input stops, bots resume.
    /// </summary>
    public class TimeLineActivatedMessage
    {
    }
}
