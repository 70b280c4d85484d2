/*
 * Timeline track, shown in yellow, whose clips are IntConditionActivation assets and which binds
 * to a GameObject. That object is the playerData the clip behaviour receives. It also maps each
 * Condition to a short operator symbol.
 */
using UnityEngine;
using UnityEngine.Timeline;

namespace DraneTro.Timeline.ConditionActivation
{
    [TrackColor(0.9f, 0.9f, 0)]
    [TrackClipType(typeof(IntConditionActivation))]
    [TrackBindingType(typeof(GameObject))]
    [System.Serializable]
    public class ConditionActivationTrack : TrackAsset
    {
        private static string GetShortName(Condition condition)
        {
            switch (condition)
            {
                case Condition.Equal:
                    return "=";
                case Condition.Greater:
                    return ">";
                case Condition.GreaterOrEqual:
                    return ">=";
                case Condition.Less:
                    return "<";
                case Condition.LessOrEqual:
                    return "<=";
                default:
                    // Any other Condition value is shown as "?".
                    return "?";
            }
        }
    }
}
