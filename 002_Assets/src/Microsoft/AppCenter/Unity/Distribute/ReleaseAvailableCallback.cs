namespace Microsoft.AppCenter.Unity.Distribute
{
    /// <summary>
    /// A callback function invoked when an update is available.
    /// </summary>
    /// <param name="releaseDetails">Release details for the update.</param>
    /// <returns>True if the SDK should handle the update, false if the app
    /// will display its own update flow.</returns>
    public delegate bool ReleaseAvailableCallback(ReleaseDetails releaseDetails);
}
