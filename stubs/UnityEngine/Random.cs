// Stand-in for Unity's UnityEngine.Random: Unity's xorshift128 generator, so a given seed gives one sequence.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static uint s0, s1, s2, s3;
		static int m_Seed;

		static Random()
		{
			seed = Environment.TickCount;
		}

		public static int seed
		{
			get { return m_Seed; }
			set
			{
				m_Seed = value;
				s0 = (uint)value;
				s1 = s0 * 1812433253u + 1u;
				s2 = s1 * 1812433253u + 1u;
				s3 = s2 * 1812433253u + 1u;
			}
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// min inclusive, max exclusive (min when they are equal).
		public static int Range(int min, int max)
		{
			if (min < max)
				return (int)(min + (long)(Next() % (uint)((long)max - min)));
			if (min > max)
				return (int)(min - (long)(Next() % (uint)((long)min - max)));
			return min;
		}

		// Both ends inclusive.
		public static float Range(float min, float max)
		{
			float t = (Next() & 0x007FFFFFu) * (1f / 8388607f);
			return (1f - t) * min + t * max;
		}
	}
}
