/** \cond INTERFACE_NOT_DOCUMENTED */

namespace AudienceNetwork
{
  public delegate void FBRewardedVideoAdBridgeCallback();
  public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

  /// <summary>
  /// These internal forms repeat the public callbacks with an extra leading integer uniqueId.
  /// </summary>
  delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
  delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
}

/** \endcond */
