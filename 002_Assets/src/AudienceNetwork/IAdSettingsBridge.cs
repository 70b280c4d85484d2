/*
 * Internal ad settings contract covering test devices, URL prefix, child-directed flag and bidder
 * token.
 */
namespace AudienceNetwork
{
  /** \cond INTERFACE_NOT_DOCUMENTED */
  interface IAdSettingsBridge {
    void addTestDevice(string deviceID);
    void setUrlPrefix(string urlPrefix);
    void setIsChildDirected(bool childDirected);
    string getBidderToken();
  }
  /** \endcond */
}
