/*
 * Application settings asset filled in from the inspector: resource sprite atlases, a drop system
 * reference, server and storage paths with their keys, store and community links, ad and service
 * identifiers, and mission map options. Each value is read through a get-only property, and
 * per-platform values go through PlatformDependentString.current. serverVersionUrl, storeUrl,
 * updateLink and assetBundlesPath pass through ApplyProps, which puts the application name and
 * bundle identifier into placeholder tokens. A small extension class turns a MissionMapUnlockMode
 * into visibility and unlock flags.
 */
using System;
using Assets.game.scenes;
using DraneTro;
using DraneTro.DropSystem;
using UnityEngine;
using UnityEngine.U2D;

namespace Assets.game
{
    [CreateAssetMenu]
    public sealed class AppSettings : ScriptableObject
    {
        /// <summary>
        /// Serializable pair of per-platform values; the properties below read it through current.
        /// </summary>
        [Serializable]
        public class PlatformDependentString
        {
            public string android;
            public string ios;

            public string current
            {
                get
                {
                    return android;
                }
            }
        }

        [SerializeField] private SpriteAtlas[] m_resourceAtlases;
        [SerializeField, NotNull] private DropSystem m_dropSystem;

        [Space(10)]
        [Header("Server")]
        [SerializeField] private string m_serverApiUrl;
        [SerializeField] private string m_serverCryptKey;
        /// <summary>
        /// Default file name for stored progress. progressPath returns it without placeholder
        /// substitution.
        /// </summary>
        [SerializeField] private string m_progressPath = "UserLocalData.dat";
        [SerializeField] private string m_progressCryptKey;
        [SerializeField] private string m_assetBundlesPath;

        [Header("Config")]
        [SerializeField] private string m_applicationName;
        /// <summary>
        /// Returned by applicationBuild when no cloud build manifest is available.
        /// </summary>
        [SerializeField] private int m_applicationBuild = 0;
        [SerializeField] private string m_serverVersionUrl;
        [SerializeField] private string m_dataCryptKey;

        [Header("Store Urls")]
        [SerializeField] private PlatformDependentString m_storeUrl;

        [Header("Social Urls")]
        [SerializeField] private string m_vkCommunityUrl;
        [SerializeField] private string m_fbCommunityUrl;
        [SerializeField] private string m_discordCommunityUrl;
        [SerializeField] private string m_supportUrl;

        [Header("HockeyApp")]
        [SerializeField] private PlatformDependentString m_hockeyAppID;

        [Header("Admob Ads")]
        [SerializeField] private PlatformDependentString m_appID;
        [SerializeField] private PlatformDependentString m_bannerAdUnitID;
        [SerializeField] private PlatformDependentString m_interstitialAdUnitID;
        /// <summary>
        /// One entry per rewarded ad unit; admobRewardedAdUnitID maps them in the same order.
        /// </summary>
        [SerializeField] private PlatformDependentString[] m_rewardedAdUnitID;

        [Header("UnityAds")]
        [SerializeField] private PlatformDependentString m_unityAdsAppId;

        
        [Header("MissinMap")]
        [SerializeField] private MissionMapUnlockMode m_missionMapUnlockMode = MissionMapUnlockMode.VisibleWithAutoUnlock;
        [SerializeField] private bool m_missionMapPvpPromo = false;

        public MissionMapUnlockMode missionMapUnlockMode => m_missionMapUnlockMode;
        public bool missionMapPvpPromo => m_missionMapPvpPromo;

        public SpriteAtlas[] resourceAtlases
        {
            get
            {
                return m_resourceAtlases;
            }
        }

        public DropSystem dropSystem
        {
            get
            {
                return m_dropSystem;
            }
        }

        public string unityAdsAppId
        {
            get
            {
                return m_unityAdsAppId.current;
            }
        }

        public string admobAppID
        {
            get
            {
                return m_appID.current;
            }
        }

        public string admobBannerAdUnitID
        {
            get
            {
                return m_bannerAdUnitID.current;
            }
        }

        public string admobInerstitialAdUnitID
        {
            get
            {
                return m_interstitialAdUnitID.current;
            }
        }

        public string[] admobRewardedAdUnitID
        {
            get
            {
                // Builds a new array on every read, with one string per configured entry.
                return Array.ConvertAll(m_rewardedAdUnitID, o => o.current);
            }
        }

        public string hockeyAppID
        {
            get
            {
                return m_hockeyAppID.current;
            }
        }

        public string vkCommunityUrl
        {
            get
            {
                return m_vkCommunityUrl;
            }
        }

        public string fbCommunityUrl
        {
            get
            {
                return m_fbCommunityUrl;
            }
        }

        public string discordCommunityUrl
        {
            get
            {
                return m_discordCommunityUrl;
            }
        }

        public string supportUrl
        {
            get
            {
                return m_supportUrl;
            }
        }

        public string serverApiUrl
        {
            get
            {
                return m_serverApiUrl;
            }
        }

        public string serverCryptKey
        {
            get
            {
                return m_serverCryptKey;
            }
        }

        public string progressPath
        {
            get
            {
                return m_progressPath;
            }
        }

        public string progressCryptKey
        {
            get
            {
                return m_progressCryptKey;
            }
        }

        /// <summary>
        /// Returns the cloud build manifest's target name when a manifest exists, otherwise the
        /// serialized name. ApplyProps uses this value for &lt;APPNAME&gt;.
        /// </summary>
        public string applicationName
        {
            get
            {
                if (cloudManifest != null)
                    return cloudManifest.cloudBuildTargetName;

                return m_applicationName;
            }
        }

        public int applicationBuild
        {
            get
            {
                if (cloudManifest != null)
                    return cloudManifest.buildNumber;

                return m_applicationBuild;
            }
        }

        public string serverVersionUrl
        {
            get
            {
                return ApplyProps(m_serverVersionUrl);
            }
        }

        public string dataCryptKey
        {
            get
            {
                return m_dataCryptKey;
            }
        }

        /// <summary>
        /// Same value as storeUrl.
        /// </summary>
        public string updateLink
        {
            get
            {
                return ApplyProps(m_storeUrl.current);
            }
        }

        public string storeUrl
        {
            get
            {
                return ApplyProps(m_storeUrl.current);
            }
        }

        public string assetBundlesPath
        {
            get
            {
                return ApplyProps(m_assetBundlesPath);
            }
        }

        /// <summary>
        /// Replaces every &lt;APPNAME&gt; and &lt;IDENTIFIER&gt; token. For example,
        /// bundles/&lt;APPNAME&gt; with application name Demo becomes bundles/Demo, and text
        /// without tokens comes back unchanged. The path must be non-null, because Replace is
        /// called on it directly.
        /// </summary>
        private string ApplyProps(string path)
        {
            return
                path.
                    Replace("<APPNAME>", applicationName).
                    Replace("<IDENTIFIER>", Application.identifier);
        }

        internal CloudBuildManifest cloudManifest
        {
            get
            {
                return null;
            }
        }
        
    }

    /// <summary>
    /// Reads a MissionMapUnlockMode. HidedWithManualUnlock is the only manual mode,
    /// VisibleWithAutoUnlock and HidedWithAutoUnlock count as auto, and only VisibleWithAutoUnlock
    /// is visible. Any other enum value answers false to all three.
    /// </summary>
    public static class MissionMapUnlockModeExtension
    {
        public static bool IsManualUnlock(this MissionMapUnlockMode self) => self == MissionMapUnlockMode.HidedWithManualUnlock;
        public static bool IsAutoUnlock(this MissionMapUnlockMode self) => self == MissionMapUnlockMode.VisibleWithAutoUnlock || self == MissionMapUnlockMode.HidedWithAutoUnlock;
        public static bool IsVisible(this MissionMapUnlockMode self) => self == MissionMapUnlockMode.VisibleWithAutoUnlock;
    }
}
