// Stand-in for BigNum2's BigFloat and BF: a decimal number of any size, kept as a BigInteger mantissa
// times a power of ten. + and * are exact, / keeps DivisionDigits significant digits; ToString
// writes plain decimal text (no exponent) with at most RoundingDigits decimals, cut (TRIM) or
// rounded (ROUND) as RoundingMode says.
using System;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace BigNum2
{
	public struct BigFloat
	{
		public enum RoundingModeType { TRIM, ROUND }

		/// <summary>Decimals that ToString shows at most.</summary>
		public static int RoundingDigits = 20;
		public static RoundingModeType RoundingMode = RoundingModeType.TRIM;
		/// <summary>Significant digits a quotient keeps.</summary>
		const int DivisionDigits = 40;

		// value = mantissa * 10^exponent; the mantissa carries no trailing zero digits.
		readonly BigInteger mantissa;
		readonly int exponent;

		internal BigFloat(BigInteger mantissa, int exponent)
		{
			if (mantissa.IsZero) exponent = 0;
			else
				while (!mantissa.IsZero && (mantissa % 10).IsZero)
				{
					mantissa /= 10;
					exponent++;
				}
			this.mantissa = mantissa;
			this.exponent = exponent;
		}

		internal static BigFloat FromDouble(double d)
		{
			if (double.IsNaN(d) || double.IsInfinity(d)) throw new OverflowException("BigFloat: " + d + " is not a number");
			// The shortest text that reads back as the same double, e.g. 0.1 -> "0.1", 1E+20 -> "1E+20".
			string s = d.ToString("R", CultureInfo.InvariantCulture);
			int exp = 0;
			int e = s.IndexOfAny(new[] { 'E', 'e' });
			if (e >= 0)
			{
				exp = int.Parse(s.Substring(e + 1), CultureInfo.InvariantCulture);
				s = s.Substring(0, e);
			}
			int dot = s.IndexOf('.');
			if (dot >= 0)
			{
				exp -= s.Length - dot - 1;
				s = s.Remove(dot, 1);
			}
			return new BigFloat(BigInteger.Parse(s, CultureInfo.InvariantCulture), exp);
		}

		/// <summary>The whole part, cut toward zero.</summary>
		internal BigInteger Truncate()
		{
			if (exponent >= 0) return mantissa * BigInteger.Pow(10, exponent);
			return BigInteger.Divide(mantissa, BigInteger.Pow(10, -exponent));
		}

		static void Align(BigFloat a, BigFloat b, out BigInteger ma, out BigInteger mb, out int exp)
		{
			exp = Math.Min(a.exponent, b.exponent);
			ma = a.mantissa * BigInteger.Pow(10, a.exponent - exp);
			mb = b.mantissa * BigInteger.Pow(10, b.exponent - exp);
		}

		public static BigFloat operator +(BigFloat a, BigFloat b)
		{
			Align(a, b, out BigInteger ma, out BigInteger mb, out int exp);
			return new BigFloat(ma + mb, exp);
		}

		public static BigFloat operator *(BigFloat a, BigFloat b) =>
			new BigFloat(a.mantissa * b.mantissa, a.exponent + b.exponent);

		public static BigFloat operator /(BigFloat a, BigFloat b)
		{
			if (b.mantissa.IsZero) throw new DivideByZeroException("BigFloat: division by zero");
			int shift = DivisionDigits + Digits(b.mantissa) - Digits(a.mantissa);
			if (shift < 0) shift = 0;
			BigInteger q = BigInteger.Divide(a.mantissa * BigInteger.Pow(10, shift), b.mantissa);
			return new BigFloat(q, a.exponent - b.exponent - shift);
		}

		static int Digits(BigInteger m) => BigInteger.Abs(m).ToString(CultureInfo.InvariantCulture).Length;

		/// <summary>Plain decimal text, e.g. "1234.5" or "-0.03", that decimal.Parse reads.</summary>
		public override string ToString()
		{
			BigInteger m = mantissa;
			int exp = exponent;
			int keep = Math.Max(0, RoundingDigits);
			if (-exp > keep)
			{
				BigInteger unit = BigInteger.Pow(10, -exp - keep);
				BigInteger rest;
				BigInteger cut = BigInteger.DivRem(m, unit, out rest);
				if (RoundingMode == RoundingModeType.ROUND && BigInteger.Abs(rest) * 2 >= unit) cut += m.Sign;
				m = cut;
				exp = -keep;
			}
			bool negative = m.Sign < 0;
			string digits = BigInteger.Abs(m).ToString(CultureInfo.InvariantCulture);
			var sb = new StringBuilder();
			if (exp >= 0)
				sb.Append(digits).Append('0', m.IsZero ? 0 : exp);
			else
			{
				int decimals = -exp;
				if (digits.Length <= decimals) digits = new string('0', decimals - digits.Length + 1) + digits;
				string whole = digits.Substring(0, digits.Length - decimals);
				string frac = digits.Substring(digits.Length - decimals).TrimEnd('0');
				sb.Append(whole);
				if (frac.Length > 0) sb.Append('.').Append(frac);
			}
			string text = sb.ToString();
			return negative && text != "0" ? "-" + text : text;
		}
	}

	public static class BF
	{
		public static BigFloat num(double value) => BigFloat.FromDouble(value);
		public static BigFloat FromBigInt(BigInteger value) => new BigFloat(value, 0);
		/// <summary>The whole part, cut toward zero.</summary>
		public static BigInteger ToBigInt(BigFloat value) => value.Truncate();
	}
}
