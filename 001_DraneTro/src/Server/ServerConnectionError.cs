namespace DraneTro.Server
{
    /// <summary>
    /// Failure kinds of a server request, carried by ServerConnectionException.
    /// </summary>
    public enum ServerConnectionError
    {
        NetworkError,
        HttpError,
        InvalidResponse,
        ServerError,
        NotAuthenticated
    }
}
