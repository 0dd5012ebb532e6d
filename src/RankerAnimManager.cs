/*
 * Drives the frame animation of one soldier sprite through a RankerAnimation component, which
 * Awake adds if the object lacks one. Play picks a frame rate from the clip name and the battle
 * speed, then sets loop, prefix and direction, rebuilds the frame list and restarts playback. When
 * playback ends, OnPlayEnd forwards to onPlayEnd, and for a Die clip it fades the sprite out with
 * its TweenAlpha. Awake must run before FramesPerSecond, Play or IsPlay, because they use the
 * component it stores.
 */
using UnityEngine;
using System;

public class RankerAnimManager : MonoBehaviour
{
    RankerAnimation mUISpriteAnimation;
    public Action onPlayEnd;
    /// <summary>
    /// Set true in both Awake branches, so CurrentClip returns an empty string only before Awake
    /// has run.
    /// </summary>
    bool isEnable;
    public TweenAlpha tweenAlpha;
    public UISprite sprite;
    int defaultFramesPerSecond;


    /// <summary>
    /// Write-only; the next Play call overwrites it, since every branch of Play sets
    /// framesPerSecond.
    /// </summary>
    public  int FramesPerSecond
    {
        set
        {
            mUISpriteAnimation.framesPerSecond = value;
        }
    }
    void Awake()
    {
        mUISpriteAnimation = GetComponent<RankerAnimation>();
        if (mUISpriteAnimation != null)
        {
            isEnable = true;
            mUISpriteAnimation.playEndDelegate += OnPlayEnd;
        }
        else
        {
            mUISpriteAnimation = NGUITools.AddMissingComponent<RankerAnimation>(gameObject);
            mUISpriteAnimation.playEndDelegate += OnPlayEnd;
            isEnable = true;
        }
        defaultFramesPerSecond = mUISpriteAnimation.framesPerSecond;
        tweenAlpha = GetComponent<TweenAlpha>();
       	sprite = GetComponent<UISprite>();
    }

    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    public void Play(string clip)
    {
        Play(clip, true);
    }

    public void Play(string clip, bool loop)
    {
        Play(clip, loop, false);
    }

    public void Play(string clip, bool loop, bool reverse)
    {
        // Replaying the current clip while it is still playing, or a Die clip at all, is a no-op, so
        // a running loop is not restarted from frame one on every call and a fallen soldier stays down.
        if (mUISpriteAnimation.namePrefix == clip && (mUISpriteAnimation.isPlaying || clip.Contains("Die")))
        {
            return;
        }
        if (clip.Contains("Fighting"))
        {
            // The rate falls as fightingSpeed rises: a speed of 2 gives 10/2 = 5 fps, and a speed
            // of 0.5 gives 20 fps; the int cast truncates, so a speed of 3 gives 3 fps.
            mUISpriteAnimation.framesPerSecond =(int)( 10 / FightingManager.Instance.fightingSpeed);
        }
        else if (clip.Split('_')[1] == "Die")
        {
            mUISpriteAnimation.framesPerSecond = 3;
            // Dead soldiers are moved under the shared dieParent; RankerLeader.SetRankerCount
            // moves them back to rankerRoot when HP rises again.
            transform.parent = FightingManager.Instance.dieParent;
        }
        else if (clip.Contains("BeAttacked"))
        {
            mUISpriteAnimation.framesPerSecond = 10;
        }
        else
        {
            mUISpriteAnimation.framesPerSecond = (int)(10/FightingManager.Instance.fightingSpeed) ;
        }

        mUISpriteAnimation.enabled = true;
        mUISpriteAnimation.loop = loop;
        mUISpriteAnimation.namePrefix = clip;
        mUISpriteAnimation.reverse = reverse;
        // The frame list is rebuilt for the new prefix before Reset restarts playback.
        mUISpriteAnimation.RebuildSpriteList();
        mUISpriteAnimation.Reset();
    }

    public bool IsPlay(string clip)
    {
        if (clip != CurrentClip())
        {
            return false;
        }
        return mUISpriteAnimation.isPlaying;
    }

    public bool IsPlay()
    {
        return mUISpriteAnimation.isPlaying;
    }

    public string CurrentClip()
    {
        if (isEnable)
        {
            return mUISpriteAnimation.namePrefix;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Subscribed to playEndDelegate in Awake.
    /// </summary>
    public void OnPlayEnd()
    {
        if (onPlayEnd != null)
        {
            onPlayEnd();
        }
        if (CurrentClip().Contains("Die"))
        {
            // The fade grows with fightingSpeed, the opposite of the frame rate: a speed of 1
            // fades over 4 seconds and a speed of 2 over 8.
            tweenAlpha.duration = 4*FightingManager.Instance.fightingSpeed;
            tweenAlpha.PlayForward();
        }
    }
}
