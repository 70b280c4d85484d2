/*
 * Timeline clip asset that creates a ConditionActivationBehaviour playable from its serialized
 * template, so the values set on the template configure the clip. ClipCaps.None allows no
 * blending, looping, speed change or extrapolation.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace DraneTro.Timeline.ConditionActivation
{
    [System.Serializable]
    public class IntConditionActivation : PlayableAsset, ITimelineClipAsset
    {
        public ClipCaps clipCaps => ClipCaps.None;

        public ConditionActivationBehaviour template = new ConditionActivationBehaviour();

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            return ScriptPlayable<ConditionActivationBehaviour>.Create(graph, template);
        }
    }
}
