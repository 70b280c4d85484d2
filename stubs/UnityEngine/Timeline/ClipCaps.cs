// Stand-in for Unity's UnityEngine.Timeline.ClipCaps and ITimelineClipAsset: what a clip supports.
namespace UnityEngine.Timeline
{
    public enum ClipCaps
    {
        None = 0
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }
}
