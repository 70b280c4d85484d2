/// <summary>
/// Reasons a device ID request can fail.
/// </summary>
public enum YandexAppMetricaRequestDeviceIDError
{
    /// <summary>
    /// Unknown error.
    /// </summary>
    UNKNOWN,
    /// <summary>
    /// Error of error connection.
    /// </summary>
    NETWORK,
    /// <summary>
    /// Can not get device ID. Probably the device is not supported.
    /// </summary>
    INVALID_RESPONSE
};
