/*
 * Native ad bridge callbacks: public ones with or without an error string, internal ones that also
 * take an integer uniqueId.
 */
namespace AudienceNetwork
{
/** \cond INTERFACE_NOT_DOCUMENTED */
    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);

    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
/** \endcond */
}
