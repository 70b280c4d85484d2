// Stand-in for Unity's UnityEngine.Timeline.TimelineClip: a clip's asset and timing (data holder).
using System;

namespace UnityEngine.Timeline
{
    [Serializable]
    public partial class TimelineClip
    {
        public Object asset;
        public double start;
        public double duration;
        public string displayName;

        public double end { get { return start + duration; } }
    }
}
