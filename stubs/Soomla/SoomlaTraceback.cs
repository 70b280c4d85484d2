// Stand-in for Soomla's Soomla.Traceback.SoomlaTraceback: initializing is written to the log.
using UnityEngine;

namespace Soomla.Traceback
{
    public static class SoomlaTraceback
    {
        public static void Initialize(string appId, SoomlaConfig config)
        {
            Debug.Log(string.Format("SoomlaTraceback.Initialize {0} testMode={1} userId={2}", appId, config.TestMode, config.UserId));
        }
    }
}
