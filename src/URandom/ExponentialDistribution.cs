using System;

namespace URandom
{
	// <summary>
	// Normalizes a random number to an Exponential Distribution
	// <para/>Exponential Distribution Constraint: Lambda > 0
	// <para/>Optimized for processing speed - no constraint checks performed
	// <para/>http://en.wikipedia.org/wiki/Exponential_distribution
	// </summary>
	public static class ExponentialDistribution
	{
		// <summary>
		// Normalize a single float random number to an Exponential Distribution
		// <para/>Exponential Distribution Constraint: Lambda > 0
		// <para/>Optimized for processing speed - no constraint checks performed
		// </summary>
		public static float Normalize(float randx, float lambda)
		{
			// Inverse-CDF transform -ln(1-randx)/lambda. For example, 0.5 with lambda 2 gives
			// about 0.347. randx of 1 gives infinity.
			var norm = System.Convert.ToSingle((Math.Log(1 - randx) / -lambda));
			return norm;
		}
	}
}
