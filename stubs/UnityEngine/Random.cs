// Stand-in for Unity's Random: a System.Random that Host.Reset reseeds with a fixed seed, so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        const int DefaultSeed = 12345;
        static System.Random s_rng = new System.Random(DefaultSeed);

        internal static void ResetState() { s_rng = new System.Random(DefaultSeed); }

        /// <summary>
        /// The same seed gives a different sequence from Unity's, since the numbers come from
        /// System.Random rather than Unity's own generator.
        /// </summary>
        public static void InitState(int seed) { s_rng = new System.Random(seed); }

        // Max exclusive (min when max <= min, as Unity).
        public static int Range(int min, int max) => max <= min ? min : s_rng.Next(min, max);

        // Max inclusive.
        public static float Range(float min, float max) => min + (max - min) * value;

        public static float value => (float)(s_rng.Next(0, 16777217) / 16777216.0);

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = insideUnitSphere;
                    if (v.sqrMagnitude > 1e-6f) return v.normalized;
                }
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    var v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }

        public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
    }
}
