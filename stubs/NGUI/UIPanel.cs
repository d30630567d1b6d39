// Stand-in for NGUI's UIPanel and UIDrawCall.Clipping: a panel holds its alpha and its clipping
// settings (region, offset, softness); nothing is drawn or clipped.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange;
	[SerializeField] Vector2 mClipOffset;
	[SerializeField] Vector2 mClipSoftness;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public UIDrawCall.Clipping clipping
	{
		get { return mClipping; }
		set { mClipping = value; }
	}

	/// <summary>Clip rectangle: centre x, centre y, width, height.</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>How far the clip region is moved; a scroll view moves it against the panel's position.</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, SoftClip }
}
