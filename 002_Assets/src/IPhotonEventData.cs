/// <summary>
/// Pairs ToEventData with FromEventData so values travel as object arrays in Photon events.
/// </summary>
public interface IPhotonEventDataProvider
{
    object[] ToEventData();
}

public interface IPhotonEventData<TEventData> : IPhotonEventDataProvider
{
    TEventData FromEventData(object[] eventData);
}
