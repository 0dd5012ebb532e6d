using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Soldier sprite animation: plays, at framesPerSecond, the sprites of its UISprite's atlas whose
/// names start with namePrefix, in name order (backwards with reverse). A looping clip starts
/// over; any other stops on its last frame and calls playEndDelegate. RebuildSpriteList must
/// follow a change of namePrefix or reverse, and Reset restarts the clip.
/// </summary>
public class RankerAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = string.Empty;
    public bool loop = true;
    public bool reverse;
    public Action playEndDelegate;

    private UISprite mSprite;
    private List<string> mSpriteNames = new List<string>();
    private int mIndex;
    private float mDelta;
    private bool mActive = true;

    public bool isPlaying
    {
        get { return enabled && mActive; }
    }

    public void RebuildSpriteList()
    {
        if (mSprite == null)
        {
            mSprite = GetComponent<UISprite>();
        }
        mSpriteNames.Clear();
        if (mSprite.atlas != null)
        {
            foreach (UISpriteData data in mSprite.atlas.spriteList)
            {
                if (data.name.StartsWith(namePrefix))
                {
                    mSpriteNames.Add(data.name);
                }
            }
        }
        mSpriteNames.Sort();
        if (reverse)
        {
            mSpriteNames.Reverse();
        }
    }

    public void Reset()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0;
        if (mSpriteNames.Count > 0)
        {
            mSprite.spriteName = mSpriteNames[0];
        }
    }

    /// <summary>
    /// A clip with no sprites still ends after one frame time when it does not loop.
    /// </summary>
    void Update()
    {
        if (!mActive || framesPerSecond <= 0 || (loop && mSpriteNames.Count == 0))
        {
            return;
        }
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mActive && mDelta >= rate)
        {
            mDelta -= rate;
            if (mIndex + 1 < mSpriteNames.Count)
            {
                mIndex++;
            }
            else if (loop)
            {
                mIndex = 0;
            }
            else
            {
                mActive = false;
                if (playEndDelegate != null)
                {
                    playEndDelegate();
                }
                return;
            }
            mSprite.spriteName = mSpriteNames[mIndex];
        }
    }
}
