/// <summary>
/// Four connection states, from Connected through ConnectedAndReady and Connecting to Disconnect.
/// </summary>
public enum ConnectionStatus
{
    Connected,
    ConnectedAndReady,
    Connecting,
    Disconnect,
}
