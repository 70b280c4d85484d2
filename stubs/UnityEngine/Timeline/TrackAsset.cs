// Stand-in for Unity's UnityEngine.Timeline.TrackAsset: a track holding clips; creating its
// playable gives a plain node (timelines are not evaluated here).
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    [Serializable]
    public abstract partial class TrackAsset : PlayableAsset
    {
        [SerializeField] private List<TimelineClip> m_Clips = new List<TimelineClip>();
        [SerializeField] private bool m_Muted;

        public bool muted { get { return m_Muted; } set { m_Muted = value; } }

        public IEnumerable<TimelineClip> GetClips()
        {
            return m_Clips;
        }

        public TimelineClip CreateDefaultClip()
        {
            var clip = new TimelineClip();
            m_Clips.Add(clip);
            return clip;
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            return Playable.Create(graph);
        }
    }
}
