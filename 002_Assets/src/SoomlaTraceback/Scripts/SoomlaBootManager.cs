/*
 * Starts Soomla Traceback in Awake using values set in the Inspector. It copies the four flags
 * into a SoomlaConfig, then passes that config and AppId to Initialize.
 */
using Soomla;
using Soomla.Traceback;
using UnityEngine;

namespace SoomlaTraceback.Scripts
{
    public class SoomlaBootManager : MonoBehaviour
    {
        public string AppId;
        public bool TestMode;
        public string UserId;

        public bool CollectAdvertisingId;
        public bool ValidateVersions;
        public bool SendAttributionData;

        void Awake()
        {
            SoomlaConfig config = new SoomlaConfig
            {
                TestMode = TestMode,
                ValidateVersions = ValidateVersions,
                SendAttributionData = SendAttributionData,
                CollectAdvertisingId = CollectAdvertisingId
            };
            // UserId is assigned only when it is non-empty, so null or "" leaves the
            // SoomlaConfig's own value in place.
            if (!string.IsNullOrEmpty(UserId))
                config.UserId = this.UserId;
            Soomla.Traceback.SoomlaTraceback.Initialize(AppId, config);
        }
    }
}
