// Stand-in for NGUI's UITweener, TweenAlpha and TweenScale: a tween runs from `from` to `to` over
// `duration` seconds of game time, frame by frame in Update while enabled, forward or back; played
// once it stops (disables itself) at the end, else it loops or ping-pongs. TweenAlpha sets the alpha
// of the UIRect on its object, TweenScale its object's localScale.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;

	[SerializeField] float mFactor;
	[SerializeField] float mDirection = 1f;

	/// <summary>Moves the tween in a direction and runs it from where it is.</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	/// <summary>Back to the start of the current direction (from when forward, to when back).</summary>
	public void ResetToBeginning()
	{
		mFactor = mDirection > 0f ? 0f : 1f;
		Sample(mFactor);
	}

	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor += step * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor += Mathf.Ceil(-mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
			mFactor = Mathf.Clamp01(mFactor);
		}

		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			return;
		}
		Sample(mFactor);
	}

	/// <summary>Applies the value at factor (0 = from, 1 = to).</summary>
	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 0f;

	protected override void Sample(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
