/*
 * Ad view bridge types: explicit integer codes for sizes and positions, public callbacks with and
 * without an error string, and internal variants that also carry a uniqueId.
 */
namespace AudienceNetwork
{
    /** \cond INTERFACE_NOT_DOCUMENTED */

  public enum AdSize {
    BANNER_HEIGHT_50 = 0,
    BANNER_HEIGHT_90 = 1,
    RECTANGLE_HEIGHT_250 = 2
  }

  public enum AdPosition {
    CUSTOM = 0,
    TOP = 1,
    BOTTOM = 2
  }

  public delegate void FBAdViewBridgeErrorCallback(string error);
  public delegate void FBAdViewBridgeCallback();

  delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
  delegate void FBAdViewBridgeExternalCallback(int uniqueId);

  /** \endcond */
}
