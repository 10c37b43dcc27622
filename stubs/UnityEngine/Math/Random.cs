// Stand-in for Unity's UnityEngine.Random (not the engine): pseudo-random numbers.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        // Integer form: max is excluded (returns min when max <= min).
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            lock (s_Random) return s_Random.Next(min, max);
        }

        // Float form: both ends included.
        public static float Range(float min, float max)
        {
            double t;
            lock (s_Random) t = s_Random.NextDouble();
            return (float)(min + (max - min) * t);
        }
    }
}
