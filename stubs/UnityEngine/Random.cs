// Stands in for the Unity engine: UnityEngine.Random, a pseudo-random source.
namespace UnityEngine
{
    public static partial class Random
    {
        static readonly System.Random s_Rand = new System.Random();

        // [0, 1] inclusive
        public static float value => (float)(s_Rand.Next(0, 16777217) / 16777216.0);

        // min inclusive, max exclusive; min when max <= min
        public static int Range(int min, int max) => max <= min ? min : s_Rand.Next(min, max);

        // min and max both inclusive
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
