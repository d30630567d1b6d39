// Stand-in for NGUI's UIProgressBar, UIToggle and UIInput: each holds its value (a 0-1 fill, an on/off
// state, the input's validator); no drawing; typing comes through Type.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	/// <summary>The fill, 0 to 1.</summary>
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIToggle : MonoBehaviour
{
	[SerializeField] bool mIsActive = true;

	public bool value
	{
		get { return mIsActive; }
		set { mIsActive = value; }
	}
}

public class UIInput : MonoBehaviour
{
	/// <summary>Checks a typed character: text so far, caret position, the character; answers the
	/// character to insert, or (char)0 to reject it.</summary>
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public OnValidate onValidate;

	/// <summary>Stand-in for the on-screen keyboard: the text typed replaces the label's text on this
	/// object, each character passed through onValidate as it is typed.</summary>
	public void Type(string text)
	{
		UILabel label = GetComponent<UILabel>();
		label.text = "";
		foreach (char c in text)
		{
			char added = onValidate == null ? c : onValidate(label.text, label.text.Length, c);
			if (added != (char)0) label.text += added;
		}
	}
}
