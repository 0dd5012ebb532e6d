/*
 * Slides, scales or fades a popup view into and out of its local origin with iTween and a
 * TweenAlpha component. The instance methods pass this component's inAnim, outAnim and duration to
 * the static PlayIn and PlayOut, with InAnimEnd and AnimOver as the completion messages. The
 * static methods can also be called directly for any GameObject. An entry runs from Start when
 * playStart is set, or from Init. PlayOut(bool) stores the destroy flag before the exit starts, so
 * AnimOver can remove the object when it finishes.
 */
using UnityEngine;
using System.Collections;

public class PopViewAnimManager : MonoBehaviour
{
    public PopViewInOutAnim inAnim;
    public PopViewInOutAnim outAnim;

    /// <summary>
    /// Off-screen points in the parent's local space: entries move from them to the origin, and
    /// exits move from the origin to them.
    /// </summary>
    private static Vector3 upPos = new Vector3(0, 720, 0);
    private static Vector3 downPos = new Vector3(0, -720, 0);
    private static Vector3 leftPos = new Vector3(-1140, 0, 0);
    private static Vector3 rightPos = new Vector3(1140, 0, 0);

    public bool playStart;
    public float duration = 0.5f;

    void Start()
    {
        if (playStart)
        {
            PlayIn();
        }
    }

    /// <summary>
    /// Replaces the serialized settings and plays the entry at once, whatever playStart is set to.
    /// </summary>
    public void Init(PopViewInOutAnim inAnim, PopViewInOutAnim outAnim, float durition)
    {
        this.inAnim = inAnim;
        this.outAnim = outAnim;
        this.duration = durition;
        PlayIn();
    }

    public void PlayIn()
    {
        PlayIn(gameObject, inAnim, duration, gameObject, "InAnimEnd");
    }

    public static void PlayIn(GameObject target, PopViewInOutAnim inAnim, float duration = 0.5f, GameObject messageRecever = null, string methodName = null)
    {
        // The target is reset to the origin at unit scale first because MoveFrom and ScaleFrom
        // animate from the given value back to the current one; for example, UpToDown moves from
        // (0,720,0) down to (0,0,0).
        target.transform.localPosition = Vector3.zero;
        target.transform.localScale = Vector3.one;
        var hashParam = iTween.Hash("time", duration, "islocal", true);
        // The callback keys are added only when there is a receiver; a methodName given without
        // one is ignored.
        if (messageRecever != null)
        {
            hashParam.Add("oncomplete", methodName);
            hashParam.Add("oncompletetarget", messageRecever);
        }
        // Any value without a case here does nothing and sends no completion message.
        switch (inAnim)
        {
            case PopViewInOutAnim.UpToDown:
                hashParam.Add("position", upPos);
                iTween.MoveFrom(target, hashParam);
                break;
            case PopViewInOutAnim.DownToUp:
                hashParam.Add("position", downPos);
                iTween.MoveFrom(target, hashParam);
                break;
            case PopViewInOutAnim.LeftToRight:
                hashParam.Add("position", leftPos);
                iTween.MoveFrom(target, hashParam);
                break;
            case PopViewInOutAnim.RightToLeft:
                hashParam.Add("position", rightPos);
                iTween.MoveFrom(target, hashParam);
                break;
            // This ScaleFrom call takes only the duration, so hashParam and its callback are not
            // used and no completion message is sent for ZoomIn.
            case PopViewInOutAnim.ZoomIn:
                iTween.ScaleFrom(target, new Vector3(0, 0, 0), duration);
                break;
            case PopViewInOutAnim.FadeIn:
                var tweenAlpha = target.GetComponent<TweenAlpha>();
                if (tweenAlpha == null)
                {
                    tweenAlpha = target.AddComponent<TweenAlpha>();
                }
                tweenAlpha.from = 0f;
                tweenAlpha.to = 1.0f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
                tweenAlpha.duration = duration;
                tweenAlpha.callWhenFinished = methodName;
                tweenAlpha.eventReceiver = messageRecever;
                break;
        }
    }

    /// <summary>
    /// Set by the instance PlayOut and read by AnimOver; while it is false the object stays after
    /// the exit animation.
    /// </summary>
    bool destroy = false;

    public void PlayOut(bool destroy)
    {
        this.destroy = destroy;
        PlayOut(gameObject, outAnim, duration, gameObject, "AnimOver");

    }
    /// <summary>
    /// Unlike PlayIn, it starts from the current position and scale and eases with easeOutExpo. The
    /// directions mirror the entry: DownToUp ends at upPos and LeftToRight ends at rightPos.
    /// </summary>
    public static void PlayOut(GameObject target, PopViewInOutAnim outAnim, float duration = 0.5f, GameObject messageRecever = null, string methodName = null)
    {
        var hashParam = new System.Collections.Hashtable();
        hashParam.Add("time", duration);
        hashParam.Add("easetype", iTween.EaseType.easeOutExpo);
        hashParam.Add("islocal", true);
        if (messageRecever != null)
        {
            hashParam.Add("oncomplete", methodName);
            hashParam.Add("oncompletetarget", messageRecever);
        }
        switch (outAnim)
        {
            case PopViewInOutAnim.DownToUp:
                hashParam.Add("position", upPos);
                iTween.MoveTo(target, hashParam);
                break;
            case PopViewInOutAnim.UpToDown:
                hashParam.Add("position", downPos);
                iTween.MoveTo(target, hashParam);
                break;
            case PopViewInOutAnim.LeftToRight:
                hashParam.Add("position", rightPos);
                iTween.MoveTo(target, hashParam);
                break;
            case PopViewInOutAnim.RightToLeft:
                hashParam.Add("position", leftPos);
                iTween.MoveTo(target, hashParam);
                break;
            case PopViewInOutAnim.FadeOut:
                var tweenAlpha = target.GetComponent<TweenAlpha>();
                if (tweenAlpha == null)
                {
                    tweenAlpha = target.AddComponent<TweenAlpha>();
                }
                tweenAlpha.from = 1.0f;
                tweenAlpha.to = 0f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.duration = duration;
                tweenAlpha.PlayForward();
                tweenAlpha.callWhenFinished = methodName;
                tweenAlpha.eventReceiver = messageRecever;
                break;
            case PopViewInOutAnim.ZoomOut:
                hashParam.Add("scale", Vector3.zero);
                iTween.ScaleTo(target, hashParam);
                break;
            // Any other value has no exit animation but still sends the completion message at
            // once, so AnimOver and its destroy step still run.
            default:
                if (messageRecever != null)
                {
                    messageRecever.SendMessage(methodName);
                }
                break;
        }
    }

    /// <summary>
    /// Completion message for the instance entry; it calls UICamera's screen-resize callback.
    /// </summary>
    private void InAnimEnd()
    {
        UICamera.onScreenResize(); 
    }

    /// <summary>
    /// Completion message for the instance PlayOut; it destroys the GameObject only when that call
    /// passed true.
    /// </summary>
    private void AnimOver()
    {
        if (destroy)
        {
            Destroy(gameObject);
        }
    }
}
