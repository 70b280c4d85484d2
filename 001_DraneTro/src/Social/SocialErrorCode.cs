namespace DraneTro.Social
{
    /// <summary>
    /// Failure kinds of the social platform calls, carried by SocialException; no call site names
    /// one yet.
    /// </summary>
    public enum SocialErrorCode
    {
    }
}
