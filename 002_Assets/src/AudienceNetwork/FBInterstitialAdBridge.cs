/** \cond INTERFACE_NOT_DOCUMENTED */

namespace AudienceNetwork
{
  public delegate void FBInterstitialAdBridgeCallback();
  public delegate void FBInterstitialAdBridgeErrorCallback(string error);

  /// <summary>
  /// Internal variants mirror the public callbacks but also take an integer uniqueId as their first
  /// argument.
  /// </summary>
  delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
  delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
}

/** \endcond */
