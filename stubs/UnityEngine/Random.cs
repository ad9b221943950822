// Stand-in for the Unity engine's Random: a pseudo-random source for the game. Written
// from the game's calls; it is not the engine.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value { get { return (float)(s_Random.Next(int.MaxValue) / (double)(int.MaxValue - 1)); } }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>An int in [min, max): max is never given unless it equals min.</summary>
        public static int Range(int min, int max)
        {
            if (min < max) return min + s_Random.Next(max - min);
            if (min > max) return min - s_Random.Next(min - max);
            return min;
        }
    }
}
