using AOT;

namespace Microsoft.AppCenter.Unity
{
    /// <summary>
    /// To be used only for testing.
    ///
    /// Possible values:
    /// - AppCenter : App Center only (default)
    /// - OneCollector : One Collector only
    /// - Both : App Center + One Collector
    /// - NoSecret : without secret
    /// - Skip : Will not call configure/setEnabled
    /// </summary>
    public enum StartupType
    {
        /// <summary>
        /// AppCenter is member 0, so default(StartupType) is the default named in the summary.
        /// </summary>
        AppCenter,
        OneCollector,
        Both,
        NoSecret,
        Skip
    }
}
