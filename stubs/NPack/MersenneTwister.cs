// Stand-in for NPack.MersenneTwister: the MT19937 generator (624-word state, tempered 32-bit output),
// with NextSingle as the callers use it.
using System;

namespace NPack
{
	public class MersenneTwister
	{
		const int N = 624, M = 397;
		const uint MatrixA = 0x9908B0DFu, UpperMask = 0x80000000u, LowerMask = 0x7FFFFFFFu;

		readonly uint[] mt = new uint[N];
		int index;

		public MersenneTwister()
		{
			mt[0] = (uint)Environment.TickCount;
			for (int i = 1; i < N; i++)
				mt[i] = 1812433253u * (mt[i - 1] ^ (mt[i - 1] >> 30)) + (uint)i;
			index = N;
		}

		/// <summary>A float in [0, 1], or in [0, 1) when includeOne is false.</summary>
		public float NextSingle(bool includeOne)
		{
			uint top24 = NextUInt32() >> 8;
			return includeOne ? top24 / 16777215f : top24 / 16777216f;
		}

		uint NextUInt32()
		{
			if (index >= N) Twist();
			uint y = mt[index++];
			y ^= y >> 11;
			y ^= (y << 7) & 0x9D2C5680u;
			y ^= (y << 15) & 0xEFC60000u;
			y ^= y >> 18;
			return y;
		}

		void Twist()
		{
			for (int i = 0; i < N; i++)
			{
				uint y = (mt[i] & UpperMask) | (mt[(i + 1) % N] & LowerMask);
				uint next = mt[(i + M) % N] ^ (y >> 1);
				if ((y & 1u) != 0) next ^= MatrixA;
				mt[i] = next;
			}
			index = 0;
		}
	}
}
