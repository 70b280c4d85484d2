// Stand-in for Unity's UnityEngine.Playables.PlayableBehaviour: the per-frame callback a playable's
// behaviour overrides; a no-op by default.
using System;

namespace UnityEngine.Playables
{
    [Serializable]
    public abstract partial class PlayableBehaviour
    {
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
    }
}
