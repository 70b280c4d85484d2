/*
 * Parses a version string of the form build/bundle into an integer build number and a bundle name.
 */
using System;

namespace Assets.game.app {
  internal class AppVersionInfo {
    public int buildVersion { get; private set; }
    public string bundleVersion { get; private set; }

    public AppVersionInfo(int buildVersion, string bundleVersion) {
      this.buildVersion = buildVersion;
      this.bundleVersion = bundleVersion;
    }

    /// <summary>
    /// Needs exactly one slash, an integer before it, and default or a b-prefixed name after it.
    /// 42/default and 42/b3 parse; 42/release, x/default and 1/2/3 return false and leave
    /// versionInfo null.
    /// </summary>
    public static bool TryParse(string str, out AppVersionInfo versionInfo) {
      versionInfo = null;
      if (String.IsNullOrEmpty(str)) return false;

      var strs = str.Split('/');
      if (strs.Length != 2) return false;

      int buildVersion;
      if (!int.TryParse(strs[0], out buildVersion)) return false;

      var bundleVersion = strs[1];
      if (bundleVersion != "default" && !bundleVersion.StartsWith("b")) return false;

      versionInfo = new AppVersionInfo(buildVersion, bundleVersion);
      return true;
    }
  }
}
