namespace DraneTro.Social
{
    /// <summary>
    /// Failure kinds of the social platform calls, carried by SocialException.
    /// </summary>
    public enum SocialErrorCode
    {
        Unknown,
        NotSupported,
        NotAuthenticated,
        AuthenticationFailed,
        Canceled,
        NetworkError
    }
}
