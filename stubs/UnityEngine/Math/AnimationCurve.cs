// Stand-in for Unity's UnityEngine.AnimationCurve: keys sorted by time, evaluated by cubic Hermite
// interpolation with each key's tangents; outside the keys the curve holds the end values.
// Serialized as {"m_Curve": [{"m_Time":..,"m_Value":..,"m_InTangent":..,"m_OutTangent":..}, ...]}.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public partial class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Curve;

        public AnimationCurve()
        {
            m_Curve = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])Curve.Clone(); }
            set { m_Curve = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
        }

        private Keyframe[] Curve
        {
            get
            {
                if (m_Curve == null)
                    m_Curve = new Keyframe[0];
                return m_Curve;
            }
        }

        public int length { get { return Curve.Length; } }

        public Keyframe this[int index] { get { return Curve[index]; } }

        public float Evaluate(float time)
        {
            var curve = Curve;
            if (curve.Length == 0)
                return 0f;
            if (curve.Length == 1 || time <= curve[0].time)
                return curve[0].value;
            var last = curve[curve.Length - 1];
            if (time >= last.time)
                return last.value;

            int i = 0;
            while (i < curve.Length - 2 && time >= curve[i + 1].time)
                i++;
            var k0 = curve[i];
            var k1 = curve[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f)
                return k1.value;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
                return k0.value; // stepped key
            float s = (time - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }

        // Adds a key with smooth tangents (slope between its neighbours). Returns its index, or -1
        // when a key already sits at that time.
        public int AddKey(float time, float value)
        {
            int index = AddKey(new Keyframe(time, value));
            if (index < 0)
                return index;
            float tangent = 0f;
            var curve = Curve;
            bool hasPrev = index > 0, hasNext = index < curve.Length - 1;
            if (hasPrev && hasNext)
                tangent = (curve[index + 1].value - curve[index - 1].value) / (curve[index + 1].time - curve[index - 1].time);
            else if (hasPrev)
                tangent = (value - curve[index - 1].value) / (time - curve[index - 1].time);
            else if (hasNext)
                tangent = (curve[index + 1].value - value) / (curve[index + 1].time - time);
            curve[index].inTangent = tangent;
            curve[index].outTangent = tangent;
            return index;
        }

        public int AddKey(Keyframe key)
        {
            var list = new List<Keyframe>(Curve);
            int index = 0;
            while (index < list.Count && list[index].time < key.time)
                index++;
            if (index < list.Count && list[index].time == key.time)
                return -1;
            list.Insert(index, key);
            m_Curve = list.ToArray();
            return index;
        }

        public int MoveKey(int index, Keyframe key)
        {
            RemoveKey(index);
            return AddKey(key);
        }

        public void RemoveKey(int index)
        {
            var list = new List<Keyframe>(Curve);
            list.RemoveAt(index);
            m_Curve = list.ToArray();
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
        {
            return new AnimationCurve(new Keyframe(timeStart, value, 0f, 0f), new Keyframe(timeEnd, value, 0f, 0f));
        }
    }
}
