// Replaces the NGUI plug-in (not shipped with the project): tweens and UIPlayTween, the members
// src calls. A tween runs in Update on Time.deltaTime while it is enabled, applies its value to
// its object, and on reaching the end (style Once) disables itself and runs onFinished.
using System;
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// Base of the tweens: moves a factor from 0 to 1 (forward) or 1 to 0 (reverse) over duration
/// seconds, after delay seconds, linearly.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    /// <summary>
    /// At the end, callWhenFinished is sent to this object as a message with the tween as argument.
    /// </summary>
    public GameObject eventReceiver { get; set; }
    public string callWhenFinished;

    bool mStarted;
    float mStartTime;
    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;

    /// <summary>
    /// Factor change per second; its sign is the play direction.
    /// </summary>
    float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Math.Abs(duration > 0f ? 1f / duration : 1000f) * Math.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    public Direction direction { get { return amountPerDelta < 0f ? Direction.Reverse : Direction.Forward; } }

    protected virtual void Start() { Update(); }

    void Update()
    {
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = Time.time + delay;
        }
        if (Time.time < mStartTime) return;
        mFactor += amountPerDelta * Time.deltaTime;
        if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - (float)Math.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= (float)Math.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
        else Sample(mFactor, false);
    }

    void OnDisable() { mStarted = false; }

    public void Play(bool forward)
    {
        mAmountPerDelta = Math.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
        Update();
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>
    /// Back to the start of the current direction (factor 0 forward, 1 reverse), applied at once.
    /// </summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    /// <summary>
    /// Plays back towards the start if it has moved from it, otherwise forward.
    /// </summary>
    public void Toggle()
    {
        if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
        else mAmountPerDelta = Math.Abs(amountPerDelta);
        enabled = true;
    }

    protected void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    /// <summary>
    /// Applies the value at factor (0..1) to the object.
    /// </summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// The T on go (added if missing), set to play once forward from the start over duration.
    /// </summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = NGUITools.AddMissingComponent<T>(go);
        UITweener tw = comp;
        tw.mStarted = false;
        tw.duration = duration;
        tw.mFactor = 0f;
        tw.mAmountPerDelta = Math.Abs(tw.amountPerDelta);
        tw.style = Style.Once;
        tw.eventReceiver = null;
        tw.callWhenFinished = null;
        tw.enabled = true;
        return comp;
    }

    /// <summary>
    /// A Begin with no duration lands on the end value at once.
    /// </summary>
    protected void EndIfInstant()
    {
        if (duration > 0f) return;
        Sample(1f, true);
        enabled = false;
    }
}

/// <summary>
/// Tweens transform.localPosition.
/// </summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        comp.EndIfInstant();
        return comp;
    }
}

/// <summary>
/// Tweens transform.localScale.
/// </summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        comp.EndIfInstant();
        return comp;
    }
}

/// <summary>
/// Tweens transform.localRotation through the Euler angles from..to.
/// </summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}

/// <summary>
/// Tweens the alpha of the widget or panel on this object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect rect = NGUITools.Find<UIRect>(gameObject);
        if (rect != null) rect.alpha = from * (1f - factor) + to * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        UIRect rect = NGUITools.Find<UIRect>(go);
        comp.from = rect != null ? rect.alpha : 1f;
        comp.to = alpha;
        comp.EndIfInstant();
        return comp;
    }
}

/// <summary>
/// Plays the tweens on its own object, on a click or through Play.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    public Direction playDirection = Direction.Forward;
    /// <summary>
    /// Each play restarts the tweens from the beginning of the direction played.
    /// </summary>
    public bool resetOnPlay;

    void OnClick()
    {
        if (enabled && NGUITools.IsClickable(gameObject)) Play(true);
    }

    /// <summary>
    /// Plays forward (or backward for false; playDirection Reverse swaps the two, Toggle toggles).
    /// Does nothing while the object is inactive.
    /// </summary>
    public void Play(bool forward)
    {
        if (!NGUITools.GetActive(gameObject)) return;
        if (playDirection == Direction.Reverse) forward = !forward;
        foreach (UITweener tw in GetComponents<UITweener>())
        {
            if (playDirection == Direction.Toggle)
            {
                tw.Toggle();
                continue;
            }
            if (resetOnPlay)
            {
                tw.Play(forward);
                tw.ResetToBeginning();
            }
            tw.Play(forward);
        }
    }
}
