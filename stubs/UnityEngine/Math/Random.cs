// Stand-in for Unity's UnityEngine.Random: random numbers, backed by one System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value => (float)(Generator.Next() / (double)(int.MaxValue - 1));

        /// <summary>An int in [min, max) (max excluded); min when max &lt;= min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return Generator.Next(min, max);
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
