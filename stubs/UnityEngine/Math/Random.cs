// Stand-in for Unity's Random, written from the game's callers.
using System;

namespace UnityEngine
{
    // Seedable xorshift128 generator; starts from a fixed seed so runs repeat.
    public static class Random
    {
        static uint s0, s1, s2, s3;
        static int s_Seed;

        static Random() { InitState(0); }

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1; s1 = s2; s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        // In [0, 1], both ends inclusive.
        public static float value => (Next() & 0x7FFFFFu) / 8388607f;

        public static float Range(float min, float max) => min + (max - min) * value;

        // Max exclusive; if max < min the result lies in (max, min].
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (max > min) return (int)(min + Next() % (uint)((long)max - min));
            return (int)(min - Next() % (uint)((long)min - max));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = value * 2f * Mathf.PI;
                float radius = Mathf.Sqrt(value);
                return new Vector2(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle));
            }
        }
    }
}
