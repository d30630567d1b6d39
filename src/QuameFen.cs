using System;
using System.Globalization;
using System.Numerics;
using System.Text;
using UnityEngine;

/// <summary>
/// Shared helpers: number and time display, cloning menu items, reachability and screen size.
/// </summary>
public static class QuameFen
{
	#region Numbers
	/// <summary>
	/// One suffix per power of 1000, as the game names its coin amounts (the balance achievements
	/// speak of "1 Bb", 10^27). Bb is the largest; bigger amounts stay in Bb.
	/// </summary>
	static readonly string[] SizeSuffixes = { "", "Kb", "Mb", "Gb", "Tb", "Pb", "Eb", "Zb", "Yb", "Bb" };

	const string DefaultFormat = "{0:0.##}";

	/// <summary>
	/// A coin amount for display: below 1000 the whole number, else the amount in its largest
	/// power of 1000 formatted with fmt, then a space and the suffix. 1234567 with "{0:0.##}" gives
	/// "1.23 Mb". A figure that the format rounds up to 1000 moves on to the next suffix.
	/// </summary>
	public static string SizeSuffixBig(BigInteger value, string fmt = DefaultFormat)
	{
		if (value.Sign < 0)
			return "-" + SizeSuffixBig(-value, fmt);
		if (value < 1000)
			return value.ToString();

		int mag = 0;
		BigInteger unit = BigInteger.One;
		while (mag < SizeSuffixes.Length - 1 && value >= unit * 1000)
		{
			unit *= 1000;
			mag++;
		}

		BigInteger whole = value / unit;
		// Only the top of the scale can be this large (beyond 10^15 Bb); decimals mean nothing there.
		if (whole >= 1000000000000000)
			return whole.ToString() + " " + SizeSuffixes[mag];

		// Six decimals are kept before the format rounds.
		decimal scaled = (decimal)(value * 1000000 / unit) / 1000000m;
		return ScaledWithSuffix(scaled, mag, fmt);
	}

	/// <summary>
	/// The short form followed by every digit, for logs: "1.23 Mb (1234567)".
	/// </summary>
	public static string SizeSuffixBigRain(BigInteger value)
	{
		return string.Format("{0} ({1})", SizeSuffixBig(value), value);
	}

	/// <summary>
	/// As SizeSuffixBig for amounts with decimals, such as a tap value of 0.5: below 1000 the
	/// amount itself is formatted with fmt ("0.5"), above it gets its suffix.
	/// </summary>
	public static string SizeSuffix(decimal value, string fmt = DefaultFormat)
	{
		if (string.IsNullOrEmpty(fmt))
			fmt = DefaultFormat;
		if (value < 0)
			return "-" + SizeSuffix(-value, fmt);
		if (value < 1000)
			return string.Format(fmt, value);

		int mag = 0;
		decimal scaled = value;
		while (mag < SizeSuffixes.Length - 1 && scaled >= 1000)
		{
			scaled /= 1000;
			mag++;
		}
		return ScaledWithSuffix(scaled, mag, fmt);
	}

	static string ScaledWithSuffix(decimal scaled, int mag, string fmt)
	{
		if (string.IsNullOrEmpty(fmt))
			fmt = DefaultFormat;
		string text = string.Format(fmt, scaled);
		decimal shown;
		if (mag < SizeSuffixes.Length - 1
			&& decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out shown)
			&& shown >= 1000)
		{
			// 999999 would read "1000 Kb"; it is "1 Mb".
			scaled /= 1000;
			mag++;
			text = string.Format(fmt, scaled);
		}
		return text + " " + SizeSuffixes[mag];
	}

	/// <summary>
	/// Rounds to three significant digits, as prices and rewards are shown: 123456 gives 123000,
	/// 98765 gives 98800. Amounts below 1000 stay as they are.
	/// </summary>
	public static BigInteger RoundTo3DigitValue(BigInteger value)
	{
		if (value.Sign < 0)
			return -RoundTo3DigitValue(-value);
		if (value < 1000)
			return value;

		int digits = value.ToString().Length;
		BigInteger step = BigInteger.Pow(10, digits - 3);
		BigInteger rounded = (value + step / 2) / step;
		return rounded * step;
	}

	/// <summary>
	/// Roman numerals for achievement tiers: 4 gives "IV". 0 or less gives an empty string.
	/// </summary>
	public static string ToRomanNumeral(int number)
	{
		if (number <= 0)
			return string.Empty;

		int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
		string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < values.Length; i++)
		{
			while (number >= values[i])
			{
				sb.Append(numerals[i]);
				number -= values[i];
			}
		}
		return sb.ToString();
	}
	#endregion

	#region Time
	/// <summary>
	/// A duration in its two or three largest units: "2d 5h 10m", "5h 10m 30s", "10m 30s", "30s".
	/// A negative duration reads as "0s".
	/// </summary>
	public static string TimeSpanString(TimeSpan ts)
	{
		if (ts < TimeSpan.Zero)
			ts = TimeSpan.Zero;

		if (ts.Days > 0)
			return string.Format("{0}d {1}h {2}m", ts.Days, ts.Hours, ts.Minutes);
		if (ts.Hours > 0)
			return string.Format("{0}h {1}m {2}s", ts.Hours, ts.Minutes, ts.Seconds);
		if (ts.Minutes > 0)
			return string.Format("{0}m {1}s", ts.Minutes, ts.Seconds);
		return string.Format("{0}s", ts.Seconds);
	}

	/// <summary>
	/// A countdown clock: "05:09:03", with the days in front when there are any ("1d 05:09:03").
	/// </summary>
	public static string TimeSpanStringCountdown(TimeSpan ts)
	{
		if (ts < TimeSpan.Zero)
			ts = TimeSpan.Zero;

		if (ts.Days > 0)
			return string.Format("{0}d {1:00}:{2:00}:{3:00}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
		return string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
	}

	/// <summary>
	/// The device's short time pattern, e.g. "h:mm tt" or "HH:mm", for the phone's clock.
	/// </summary>
	public static string GetTimePattern()
	{
		return CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
	}
	#endregion

	#region Objects
	/// <summary>
	/// Clones a template (a menu item or a prefab) under parent. The clone keeps the template's
	/// name (without "(Clone)"), local position, scale and angles, wherever the template sat.
	/// </summary>
	public static GameObject ProperClone(this GameObject template, Transform parent)
	{
		GameObject clone = UnityEngine.Object.Instantiate(template);
		clone.transform.parent = parent;
		clone.transform.localPosition = template.transform.localPosition;
		clone.transform.localScale = template.transform.localScale;
		clone.transform.localEulerAngles = template.transform.localEulerAngles;
		clone.name = template.name;
		return clone;
	}
	#endregion

	#region Device
	public static bool InternetReachable()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// Screen diagonal in inches. A device that reports no dpi is taken as 160 dpi.
	/// </summary>
	public static float ScreenInches(out float dpi)
	{
		dpi = Screen.dpi;
		if (dpi <= 0f)
			dpi = 160f;
		float w = Screen.width / dpi;
		float h = Screen.height / dpi;
		return Mathf.Sqrt(w * w + h * h);
	}
	#endregion
}
