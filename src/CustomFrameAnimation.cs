using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Very simple sprite animation. Attach to a sprite and fill in the list of frames.
/// </summary>

[Serializable]
public class CustomFrameAttributes
{
    public string spriteName;
    public float frameTime;
}

public class CustomFrameAnimation : MonoBehaviour
{
    public string AnimName = "Not Set";
    /// <summary>
    /// List of sprites that will be cycled through.
    /// </summary>

    public List<CustomFrameAttributes> Frames = new List<CustomFrameAttributes>();

    /// <summary>
    /// Whether the animation will loop or not.
    /// </summary>

    public bool loop = true;

    public int idleFrame = -1;

    /// <summary>
    /// Returns 'true' if the animation is still playing.
    /// </summary>

    public bool isPlaying { get { return mActive; } }

    /// <summary>
    /// Number of frames in the animation.
    /// </summary>

    public int frames { get { return Frames.Count; } }

    public bool makePixelPerfect = true;


    public float loopDelay = 0f;

    public int startFrame;

    public bool disableOnDonePlaying = false;

    public float speedModifier = 1;

    // Cached and saved values
    protected UISprite mSprite;
    protected float mDelta = 0f;
    protected bool mActive = true;
    protected int mIndex = 0;
    private int currentFrame;

    /// <summary>
    /// Cache the sprite.
    /// </summary>
    protected virtual void Start()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        // startFrame must index an existing frame, since it is drawn here while mActive is true.
        mIndex = startFrame;

        if (mActive)
        {
            SetSpriteFrame(mIndex);
        }
    }

    /// <summary>
    /// Advance the animation.
    /// </summary>

    protected virtual void Update()
    {
        if (mActive && Frames.Count > 1 && Application.isPlaying)
        {
            mDelta += Time.deltaTime;

            // Guards against Frames shrinking between updates.
            if (mIndex >= Frames.Count)
                mIndex = 0;

            // the framerate is accounting with speedModifier
            float framerate = Frames[mIndex].frameTime * speedModifier;

            // A larger speedModifier slows the animation: frameTime 0.1 with modifier 2 holds each
            // frame 0.2 s. Leftover time carries over, but at most one frame advances per Update.
            // A zero frame time advances every Update.
            if (framerate < mDelta)
            {
                mDelta = (framerate > 0f) ? mDelta - framerate : 0f;

                if (++mIndex >= Frames.Count)
                {
                    mIndex = 0;
                    // A non-looping animation stops with the sprite still on its last frame, since
                    // mIndex is reset to 0 without being drawn.
                    mActive = loop;
                    if (!mActive && disableOnDonePlaying)
                        this.gameObject.SetActive(false);
                    // With a loop delay, the pause shows idleFrame if it is in range, otherwise
                    // frame 0. LoopRestart resumes the animation after loopDelay seconds.
                    if (loopDelay > 0 && loop)
                    {
                        mActive = false;
                        if (idleFrame >= 0 && idleFrame < Frames.Count)
                        {
                            SetSpriteFrame(idleFrame);
                        }
                        else
                        {
                            SetSpriteFrame(mIndex);
                        }
                        Invoke("LoopRestart", loopDelay);
                    }
                }

                if (mActive)
                {
                    SetSpriteFrame(mIndex);
                }
            }
        }
    }

    private void SetSpriteFrame(int frame)
    {
        mSprite.spriteName = Frames[frame].spriteName;
        if (makePixelPerfect == true)
        {
            mSprite.MakePixelPerfect();
        }
        currentFrame = frame;
    }

    public string GetCurrentSpriteName()
    {
        // currentFrame is 0 until a frame is set, so this needs at least one frame.
        return Frames[currentFrame].spriteName;
    }

    /// <summary>
    /// Resume the animation after the loop delay.
    /// </summary>

    private void LoopRestart()
    {
        mActive = true;
    }

    public void Reset()
    {
        mActive = true;
        mIndex = startFrame;
        mDelta = 0f;

        if (mSprite != null && Frames.Count > 0)
            SetSpriteFrame(mIndex);
    }

    /// <summary>
    /// Renames the shown sprite and every frame, so the whole animation switches to another sprite
    /// set with matching names.
    /// </summary>
    public void FrameStringReplace(string from, string to)
    {
        if (mSprite == null)
            mSprite = GetComponent<UISprite>();

        mSprite.spriteName = mSprite.spriteName.Replace(from, to);
        mSprite.MakePixelPerfect();

        foreach (CustomFrameAttributes frameAtt in Frames)
            frameAtt.spriteName = frameAtt.spriteName.Replace(from, to);
    }

    public void AddNewFrame(string name, float time)
    {
        CustomFrameAttributes cfa = new CustomFrameAttributes();
        cfa.spriteName = name;
        cfa.frameTime = time;
        Frames.Add(cfa);
    }
}
