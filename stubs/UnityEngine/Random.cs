// Stands in for the Unity engine: UnityEngine.Random, a seeded pseudo-random source.
namespace UnityEngine
{
    public static partial class Random
    {
        static int s_Seed = System.Environment.TickCount;
        static System.Random s_Rand = new System.Random(s_Seed);

        public static int seed { get => s_Seed; set { s_Seed = value; s_Rand = new System.Random(value); } }

        // [0, 1] inclusive
        public static float value => (float)(s_Rand.Next(0, 16777217) / 16777216.0);

        // min inclusive, max exclusive; min when max <= min
        public static int Range(int min, int max) => max <= min ? min : s_Rand.Next(min, max);

        // min and max both inclusive
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
