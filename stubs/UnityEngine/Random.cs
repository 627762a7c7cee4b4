// Stand-in for UnityEngine: Random, numbers from one seeded generator so that runs repeat
namespace UnityEngine
{
    public static class Random
    {
        static System.Random _rng = new System.Random(0);

        public static void InitState(int seed) => _rng = new System.Random(seed);

        public static int Range(int min, int max) => min == max ? min : min < max ? _rng.Next(min, max) : _rng.Next(max + 1, min + 1);

        /// <summary>
        /// Never returns max, which Unity's float Range can return.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)_rng.NextDouble();

        /// <summary>
        /// Never 1, unlike Unity.
        /// </summary>
        public static float value => (float)_rng.NextDouble();

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (Vector3.SqrMagnitude(v) > 1f);
                return v;
            }
        }
    }
}
