// Stand-in for Unity's UnityEngine.Timeline.TrackAsset: the base of timeline tracks; nothing here
// holds clips or plays a timeline.
using System;

namespace UnityEngine.Timeline
{
    [Serializable]
    public abstract partial class TrackAsset : ScriptableObject
    {
    }
}
