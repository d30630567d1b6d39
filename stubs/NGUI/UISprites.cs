// Stand-in for NGUI's UIBasicSprite, UISprite and UITexture: a sprite holds its sprite name, draw type,
// flip and fill amount; no atlas, no rendering.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Tiled }
	public enum Flip { Nothing, Horizontally, Vertically }

	[SerializeField] Type mType = Type.Simple;
	[SerializeField] Flip mFlip = Flip.Nothing;
	[SerializeField] float mFillAmount = 1f;

	public Type type
	{
		get { return mType; }
		set { mType = value; }
	}

	public Flip flip
	{
		get { return mFlip; }
		set { mFlip = value; }
	}

	/// <summary>How much of the sprite is drawn, 0 to 1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName = "";

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}
}

public class UITexture : UIBasicSprite { }
