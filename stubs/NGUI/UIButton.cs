// Stand-in for NGUI's UIButtonColor and UIButton: a button holds its state colours, its normal sprite
// and whether it is enabled. Enabling or disabling switches its collider and recolours the target
// widget (default or disabled colour); a new normal sprite goes to the target's UISprite. No hover or
// press without input.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	/// <summary>The object whose widget is recoloured; this object unless set (null after it is cleared).</summary>
	public GameObject tweenTarget;
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public Color disabledColor = Color.gray;

	[SerializeField] Color mDefaultColor = Color.white;
	[SerializeField] bool mIsEnabled = true;
	[SerializeField] bool mInitDone;

	public Color defaultColor
	{
		get { return mDefaultColor; }
		set { mDefaultColor = value; }
	}

	public bool isEnabled
	{
		get { return mIsEnabled; }
		set
		{
			mIsEnabled = value;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			UpdateColor(true);
		}
	}

	void Awake()
	{
		if (mInitDone) return;
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) mDefaultColor = w.color;
	}

	/// <summary>Sets the target widget's colour for the current state (instantly: nothing animates).</summary>
	public void UpdateColor(bool instant)
	{
		if (tweenTarget == null) return;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) w.color = mIsEnabled ? mDefaultColor : disabledColor;
	}
}

public class UIButton : UIButtonColor
{
	[SerializeField] string mNormalSprite = "";

	/// <summary>The sprite shown in the normal state; setting it shows it on the target's UISprite.</summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value ?? "";
			GameObject target = tweenTarget != null ? tweenTarget : gameObject;
			UISprite sprite = target.GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = mNormalSprite;
		}
	}
}
