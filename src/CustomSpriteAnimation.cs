using System;
using UnityEngine;

/// <summary>
/// Plays a numbered sprite set on its UISprite: namePrefix followed by the frame number in four
/// digits ("DogWalk0000", "DogWalk0001" ...), frameCount frames at framesPerSecond. A looping
/// animation starts over at once, or after loopDelay seconds showing idleFrame. One that doesn't
/// loop stops on idleFrame (its last frame when idleFrame is -1) and raises OnDonePlaying.
/// CustomFrameAnimation is the variant with a hand-made frame list.
/// </summary>
public class CustomSpriteAnimation : MonoBehaviour
{
	public string namePrefix = string.Empty;

	/// <summary>
	/// Frames in the set, numbered from 0.
	/// </summary>
	public int frameCount = 1;

	public int framesPerSecond = 30;

	public bool loop = true;

	public float loopDelay = 0f;

	/// <summary>
	/// Frame shown between loops and after the last play; -1 for none.
	/// </summary>
	public int idleFrame = -1;

	public bool makePixelPerfect = true;

	public event Action<CustomSpriteAnimation> OnDonePlaying;

	protected UISprite mSprite;
	protected float mDelta = 0f;
	protected bool mActive = true;
	protected int mIndex = 0;
	bool mWaitingLoop = false;
	float mLoopRestartTime = 0f;

	void Start()
	{
		if (mSprite == null)
			mSprite = GetComponent<UISprite>();
		if (mActive)
			SetSpriteFrame(mIndex);
	}

	void Update()
	{
		if (!mActive || mSprite == null || frameCount <= 0 || framesPerSecond <= 0)
			return;

		if (mWaitingLoop)
		{
			if (Time.time < mLoopRestartTime)
				return;
			mWaitingLoop = false;
			mIndex = 0;
			mDelta = 0f;
			SetSpriteFrame(mIndex);
			return;
		}

		mDelta += Time.deltaTime;
		float frameTime = 1f / framesPerSecond;

		// A slow frame rate of the game may pass several animation frames at once.
		while (mDelta >= frameTime)
		{
			mDelta -= frameTime;

			if (++mIndex < frameCount)
				continue;

			if (!loop)
			{
				mIndex = frameCount - 1;
				mActive = false;
				SetSpriteFrame(IsFrame(idleFrame) ? idleFrame : mIndex);
				Action<CustomSpriteAnimation> done = OnDonePlaying;
				if (done != null)
					done(this);
				return;
			}

			mIndex = 0;
			if (loopDelay > 0f)
			{
				mWaitingLoop = true;
				mLoopRestartTime = Time.time + loopDelay;
				mDelta = 0f;
				SetSpriteFrame(IsFrame(idleFrame) ? idleFrame : 0);
				return;
			}
		}

		SetSpriteFrame(mIndex);
	}

	bool IsFrame(int frame)
	{
		return frame >= 0 && frame < frameCount;
	}

	string FrameName(int frame)
	{
		return namePrefix + frame.ToString("0000");
	}

	void SetSpriteFrame(int frame)
	{
		if (mSprite == null || frameCount <= 0)
			return;
		string frameName = FrameName(frame);
		if (mSprite.spriteName == frameName)
			return;
		mSprite.spriteName = frameName;
		if (makePixelPerfect)
			mSprite.MakePixelPerfect();
	}

	/// <summary>
	/// Plays again from the first frame.
	/// </summary>
	public void Reset()
	{
		if (mSprite == null)
			mSprite = GetComponent<UISprite>();
		mActive = true;
		mWaitingLoop = false;
		mIndex = 0;
		mDelta = 0f;
		SetSpriteFrame(mIndex);
	}

	/// <summary>
	/// Switches to another sprite set with matching names, e.g. "Dog" to "Cat": the prefix and the
	/// sprite shown now are both renamed.
	/// </summary>
	public void FrameStringReplace(string from, string to)
	{
		if (string.IsNullOrEmpty(from))
			return;
		if (to == null)
			to = string.Empty;

		if (namePrefix != null)
			namePrefix = namePrefix.Replace(from, to);

		if (mSprite == null)
			mSprite = GetComponent<UISprite>();
		if (mSprite != null && mSprite.spriteName != null)
		{
			mSprite.spriteName = mSprite.spriteName.Replace(from, to);
			if (makePixelPerfect)
				mSprite.MakePixelPerfect();
		}
	}
}
