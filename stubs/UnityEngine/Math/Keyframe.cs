// Stand-in for Unity's UnityEngine.Keyframe: one key of an AnimationCurve (time, value, tangents).
using System;

namespace UnityEngine
{
    [Serializable]
    public partial struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
    }
}
