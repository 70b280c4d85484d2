// Stand-in for Unity's UnityEngine.Random: a static generator over System.Random. Range(int, int)
// excludes max, Range(float, float) and value include max.
namespace UnityEngine
{
    public sealed partial class Random
    {
        private static readonly System.Random s_random = new System.Random();

        // A float in [0, 1], both ends included: Next() gives 0 .. int.MaxValue - 1.
        public static float value
        {
            get { return (float)(s_random.Next() / (double)(int.MaxValue - 1)); }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // From min up to but not including max; with min > max, from max (excluded) to min.
        public static int Range(int min, int max)
        {
            if (min == max)
                return min;
            return (int)(min + (long)(s_random.NextDouble() * ((long)max - min)));
        }
    }
}
