using UnityEngine;

/// <summary>
/// Short logging calls that hand on to UnityEngine.Debug. The text is formatted with
/// string.Format only when arguments are given, so a message that already contains braces (for
/// example one built with string.Format) is logged as it is.
/// </summary>
public static class D
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void Log(string fmt, params object[] args)
	{
		Debug.Log(Format(fmt, args));
	}

	/// <summary>
	/// Debug detail.
	/// </summary>
	public static void LogD(string fmt, params object[] args)
	{
		Debug.Log(Format(fmt, args));
	}

	public static void LogW(string fmt, params object[] args)
	{
		Debug.LogWarning(Format(fmt, args));
	}

	public static void LogE(string fmt, params object[] args)
	{
		Debug.LogError(Format(fmt, args));
	}

	static string Format(string fmt, object[] args)
	{
		if (fmt == null)
			return string.Empty;
		if (args == null || args.Length == 0)
			return fmt;
		return string.Format(fmt, args);
	}
}
