// Stand-in for Unity's UnityEngine.AnimationCurve: keys in time order, evaluated by cubic Hermite
// interpolation with each key's tangents; outside the keys the curve holds the end values.
// Serialized as {"keys": [{"time":..,"value":..,"inTangent":..,"outTangent":..}, ...]}.
using System;

namespace UnityEngine
{
    [Serializable]
    public partial class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
                return 0f;
            if (time <= keys[0].time)
                return keys[0].value;
            if (time >= keys[keys.Length - 1].time)
                return keys[keys.Length - 1].value;

            int i = 0;
            while (time >= keys[i + 1].time)
                i++;
            var k0 = keys[i];
            var k1 = keys[i + 1];
            float dt = k1.time - k0.time;
            float s = (time - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }
}
