// Stand-in for NGUI's UILabel: holds its text and style; no font, no rendering. The processed text is
// the text word-wrapped to the label's width, and the printed size is measured on it with plain
// metrics: each visible character is half the font size wide, each line the font size high.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] Color mEffectColor = Color.black;

	/// <summary>NGUI's inline colour and style tags ([ff0000], [-], [b], [sup], [url=..] ...): they take
	/// no room when printed.</summary>
	static readonly Regex Markup = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?(?:b|i|u|s|c|sub|sup|url(?:=[^\]]*)?))\]");

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = Mathf.Max(0, value); }
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { mAlignment = value; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}

	float CharWidth => mFontSize * 0.5f;

	/// <summary>The text as printed: word-wrapped to the label's width (a word longer than a line is
	/// broken), markup kept.</summary>
	public string processedText
	{
		get
		{
			int perLine = CharWidth > 0f ? Mathf.FloorToInt(width / CharWidth) : 0;
			if (perLine <= 0) return mText;
			var lines = new List<string>();
			foreach (string paragraph in mText.Split('\n'))
				Wrap(paragraph, perLine, lines);
			return string.Join("\n", lines);
		}
	}

	/// <summary>Size of the processed text: widest line by number of lines.</summary>
	public Vector2 printedSize
	{
		get
		{
			string printed = processedText;
			if (printed.Length == 0) return Vector2.zero;
			string[] lines = printed.Split('\n');
			int widest = 0;
			foreach (string line in lines) widest = Mathf.Max(widest, VisibleLength(line));
			return new Vector2(widest * CharWidth, lines.Length * mFontSize);
		}
	}

	static int VisibleLength(string s) => Markup.Replace(s, "").Length;

	static void Wrap(string paragraph, int perLine, List<string> lines)
	{
		var line = new StringBuilder();
		int lineLength = 0;
		foreach (string word in paragraph.Split(' '))
		{
			string rest = word;
			int restLength = VisibleLength(rest);
			if (lineLength > 0 && lineLength + 1 + restLength > perLine)
			{
				lines.Add(line.ToString());
				line.Clear();
				lineLength = 0;
			}
			else if (lineLength > 0 || line.Length > 0)
			{
				line.Append(' ');
				lineLength++;
			}
			// A word wider than a whole line is cut at the line's width.
			while (restLength > perLine)
			{
				int cut = CutIndex(rest, perLine);
				lines.Add(line.Append(rest.Substring(0, cut)).ToString());
				line.Clear();
				lineLength = 0;
				rest = rest.Substring(cut);
				restLength = VisibleLength(rest);
			}
			line.Append(rest);
			lineLength += restLength;
		}
		lines.Add(line.ToString());
	}

	/// <summary>Index in s after the first `visible` printed characters (markup skipped).</summary>
	static int CutIndex(string s, int visible)
	{
		int i = 0, seen = 0;
		while (i < s.Length && seen < visible)
		{
			Match m = Markup.Match(s, i);
			if (m.Success && m.Index == i) { i += m.Length; continue; }
			i++;
			seen++;
		}
		return i;
	}
}
