// Stand-in for Unity's UnityEngine.Random: a static generator over System.Random. Range(int, int)
// excludes max, Range(float, float) and value include max. Tests make it repeatable with InitState(seed).
using System;

namespace UnityEngine
{
    public sealed partial class Random
    {
        private static readonly object s_lock = new object();
        private static System.Random s_random = new System.Random();

        public static void InitState(int seed)
        {
            lock (s_lock)
                s_random = new System.Random(seed);
        }

        // A float in [0, 1], both ends included.
        public static float value
        {
            get
            {
                lock (s_lock)
                    return (float)(s_random.Next() / (double)(int.MaxValue - 1));
            }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            if (min == max)
                return min;
            lock (s_lock)
            {
                if (min < max)
                    return (int)(min + (long)(s_random.NextDouble() * ((long)max - min)));
                // Reversed bounds: a value in (max, min].
                return (int)(min - (long)(s_random.NextDouble() * ((long)min - max)));
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, Mathf.PI * 2f);
                float radius = (float)Math.Sqrt(value);
                return new Vector2((float)Math.Cos(angle) * radius, (float)Math.Sin(angle) * radius);
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float angle = Range(0f, Mathf.PI * 2f);
                float r = (float)Math.Sqrt(1f - z * z);
                return new Vector3(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle), z);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); }
        }

        public static Quaternion rotation
        {
            get
            {
                // Uniform random rotation (Shoemake).
                double u1 = value, u2 = value * Math.PI * 2.0, u3 = value * Math.PI * 2.0;
                double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }
    }
}
