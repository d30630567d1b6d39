using NPack;
using System;

namespace URandom
{
	// <summary>
	// Normalizes a random number to a Gamma Distribution
	// <para/>Gamma Distribution Constraint: ia >= 1
	// <para/>Optimized for processing speed - no constraint checks performed
	// </summary>
	public static class GammaDistribution
	{
		// <summary>
		// Normalize a single float random number to a Gamma Distribution
		// <para/>Gamma Distribution Constraint: ia >= 1
		// <para/>Optimized for processing speed - no constraint checks performed
		// <para/>https://en.wikipedia.org/wiki/Gamma_distribution
		// </summary>
		public static float Normalize(ref MersenneTwister _rand, int ia)
		{
			// Only ia below 1 is rejected. ia is the integer shape, with unit scale.
			if (ia < 1)
				throw new ArgumentException(
					"Error in Gamma Distribution. Argument ia should be an integer > 1");

			int j;
			float em;
			float y1, y2, v1, v2;

			float gdo;
			// Below 6, the result is -ln of a product of ia uniforms, which is a sum of ia
			// exponentials. For example, 0.5 and 0.5 give -ln 0.25 ≈ 1.386.
			if (ia < 6) // if small integer, use direct representation (otherwise use faster method below)
			{
				// Compute product of ia uniform random variates
				var x = 1f;
				for (j = 1; j <= ia; j++)
				{
					x *= _rand.NextSingle(true);
				}
				// Return x - transformed variate from uniform to the gamma distribution (Deviates, W.H.Pres et al.1986, x7.3.7)
				gdo = Convert.ToSingle(-Math.Log(x));
			}
			else // Not a small integer. Use rejection method (Deviates, W.H.Pres et al.1986, x7.3.9)
			{
				float sq;
				float prob;
				do // reject, Try again
				{
					do
					{
						// Accepting only points inside the unit circle makes y2 = v2/v1 the
						// tangent of a uniformly random angle.
						do // Find a pair V1,V2 such that r=V12+V22<=1
						{
							v1 = _rand.NextSingle(true);
							v2 = 2f * _rand.NextSingle(true) - 1f;
						} while (v1 * v1 + v2 * v2 > 1f);
						y2 = v2 / v1;
						em = ia - 1;
						sq = Convert.ToSingle(Math.Sqrt(2 * em + 1));
						// Candidate around em = ia-1. For ia 6, em is 5 and sq is √11 ≈ 3.317.
						// Non-positive candidates are redrawn.
						y1 = sq * y2 + em;
					} while (y1 <= 0);
					// prob is correct ratio of true transform Gamma(ia,x), uniform (strongly rejects if y1<=0)
					prob = Convert.ToSingle((1 + y2 * y2) * Math.Exp(em * Math.Log(y1 / em) - sq * y2));
				} while (_rand.NextSingle(true) > prob);
				gdo = y1;
			}
			return gdo; // return Gamma distribution
		}
	}
}
