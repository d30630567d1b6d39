using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Random picks from lists, with the game's random generator.
/// </summary>
public static class MyListExtensions
{
	/// <summary>
	/// One entry at random; an empty or missing list gives the type's default.
	/// </summary>
	public static T PickRandom<T>(this IList<T> list)
	{
		if (list == null || list.Count == 0)
			return default(T);
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	/// <summary>
	/// Puts the entries in a random order, in place (Fisher-Yates).
	/// </summary>
	public static void Shuffle<T>(this IList<T> list)
	{
		if (list == null)
			return;
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
	}
}

/// <summary>
/// Small helpers on engine and system types.
/// </summary>
public static class MyExtensions
{
	#region Transform
	/// <summary>
	/// Sets the local Y and keeps X and Z. With bPixelSnap the value is rounded to a whole unit, so
	/// a sprite lands on a pixel; false keeps it exact.
	/// </summary>
	public static void SetLocalY(this Transform t, float y, bool bPixelSnap = true)
	{
		if (bPixelSnap)
			y = Mathf.Round(y);
		Vector3 v = t.localPosition;
		t.localPosition = new Vector3(v.x, y, v.z);
	}

	/// <summary>
	/// Sets the local X and Y and keeps Z.
	/// </summary>
	public static void SetLocalXY(this Transform t, float x, float y)
	{
		t.localPosition = new Vector3(x, y, t.localPosition.z);
	}
	#endregion

	#region Text
	/// <summary>
	/// Hours and minutes left, for short countdowns: "5h 09m".
	/// </summary>
	public static string TimeSpanStringHoursMinutes(this TimeSpan ts)
	{
		if (ts < TimeSpan.Zero)
			ts = TimeSpan.Zero;
		return string.Format("{0}h {1:00}m", (int)ts.TotalHours, ts.Minutes);
	}

	public static string ToYesNoString(this bool value)
	{
		return value ? "Yes" : "No";
	}

	/// <summary>
	/// The first maxLength characters; a shorter string (or null) is returned as it is.
	/// </summary>
	public static string Truncate(this string value, int maxLength)
	{
		if (string.IsNullOrEmpty(value) || value.Length <= maxLength)
			return value;
		return value.Substring(0, maxLength);
	}

	/// <summary>
	/// Reads Base64 text as UTF-8.
	/// </summary>
	public static string Base64Decode(this string encoded)
	{
		if (string.IsNullOrEmpty(encoded))
			return string.Empty;
		return Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
	}

	/// <summary>
	/// "[a, b, c]"; null reads "null".
	/// </summary>
	public static string ToPrettyString<T>(this List<T> list)
	{
		if (list == null)
			return "null";
		StringBuilder sb = new StringBuilder("[");
		for (int i = 0; i < list.Count; i++)
		{
			if (i > 0)
				sb.Append(", ");
			sb.Append(list[i] == null ? "null" : list[i].ToString());
		}
		return sb.Append("]").ToString();
	}

	/// <summary>
	/// "{key: value, key: value}"; null reads "null".
	/// </summary>
	public static string ToPrettyString<TKey, TValue>(this Dictionary<TKey, TValue> dict)
	{
		if (dict == null)
			return "null";
		StringBuilder sb = new StringBuilder("{");
		bool first = true;
		foreach (KeyValuePair<TKey, TValue> kvp in dict)
		{
			if (!first)
				sb.Append(", ");
			first = false;
			sb.Append(kvp.Key).Append(": ").Append(kvp.Value == null ? "null" : kvp.Value.ToString());
		}
		return sb.Append("}").ToString();
	}
	#endregion

	#region JSON
	/// <summary>
	/// A decoded JSON field as T. Numbers are converted to the asked type (JSON numbers arrive as
	/// double or long); a missing field, or one that doesn't convert, gives T's default.
	/// </summary>
	public static T GetField<T>(this Hashtable table, string key)
	{
		if (table == null || key == null || !table.ContainsKey(key))
			return default(T);
		object value = table[key];
		if (value == null)
			return default(T);
		if (value is T)
			return (T)value;
		try
		{
			return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return default(T);
		}
	}
	#endregion
}
