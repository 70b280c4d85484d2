// Stand-in for Unity's UnityEngine.Timeline.ClipCaps and ITimelineClipAsset: what a clip supports.
using System;

namespace UnityEngine.Timeline
{
    [Flags]
    public enum ClipCaps
    {
        None = 0,
        Looping = 1 << 0,
        Extrapolation = 1 << 1,
        ClipIn = 1 << 2,
        SpeedMultiplier = 1 << 3,
        Blending = 1 << 4,
        All = Looping | Extrapolation | ClipIn | SpeedMultiplier | Blending
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }
}
