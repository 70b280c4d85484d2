using System;

namespace Assets.game
{
    /// <summary>
    /// The fields of Unity Cloud Build's UnityCloudBuildManifest.json that AppSettings reads: the
    /// build target name and the build number.
    /// </summary>
    [Serializable]
    internal class CloudBuildManifest
    {
        public string cloudBuildTargetName;
        public int buildNumber;
    }
}
