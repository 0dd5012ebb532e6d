/*
 * Shakes a troop unit when it is hit: the root tween and the soldier tweens jump out quickly, then
 * after 0.25 seconds play back to rest. Init must run first; RankerLeader calls it once, lazily.
 * Init stores the leader, sets the tween durations, moves the root offset for enemies and hooks
 * OnPlayEnd. The leader's current attackInfo decides how far the soldiers jump.
 */
using System;
using UnityEngine;
using System.Collections;

public class RankerShake : MonoBehaviour
{
    public TweenPosition thisTween;
    public TweenPosition[] tweenPositions;
    UISprite[] spriteList;
    private Camps mCamps;
    private RankerLeader leader;

    // Use this for initialization
    void Start ()
    {
        
    }

    public void Init(Camps camp,RankerLeader leader)
    {
        mCamps = camp;
        this.leader = leader;
        thisTween = GetComponent<TweenPosition>();
        thisTween.duration = 0.1f;
        if (camp == Camps.Enemy)
        {
            // Enemy units shake toward from.x + 10 instead of the inspector value.
            thisTween.to.x = thisTween.from.x + 10;
        }
        foreach (var tween in tweenPositions)
        {
            tween.duration = 0.1f;
        }

        EventDelegate.Add(thisTween.onFinished, OnPlayEnd);
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void PlayShake()
    {
        // A new hit cancels any pending return from an earlier shake before starting again.
        StopAllCoroutines();
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        Play(true);
        yield return new WaitForSeconds(0.25f);
        Play(false);
    }

    /// <summary>
    /// Only tweens whose parent is this object move. i counts every entry, so the first two tweens
    /// get opposite vertical signs (1 and -1) and the rest move only horizontally. For a skill
    /// attack, x is 60–99 and y is 40–99, since int Random.Range excludes its upper bound;
    /// otherwise x is 10–24 and y is 20–39. The target is from minus (x, y).
    /// </summary>
    void Play(bool isForward)
    {
        thisTween.Play(isForward);
        int i = 0;
        foreach (var tween in tweenPositions)
        {
            if (tween.transform.parent==transform)
            {
                if (isForward)
                {
                    int f=0;
                    if (i==0)
                    {
                        f = 1;
                    }
                    else if (i==1)
                    {
                        f = -1;
                    }

                    int x, y;
                    Vector3 from = tween.from;
                    if (leader.attackInfo.attackType == AttackType.SKILLATK)
                    {
                        x = UnityEngine.Random.Range(60, 100);
                        y = f*UnityEngine.Random.Range(40, 100);
                    }
                    else
                    {
                        x = UnityEngine.Random.Range(10, 25);
                        y = f * UnityEngine.Random.Range(20, 40);
                    }
                    float toX = from.x-x;
                    float toY = from.y-y;
                    tween.to = new Vector3(toX,toY,0);
                    tween.duration = 0.05f; }
                else
                {
                    // The return leg is slower than the 0.05-second jump out.
                    tween.duration = leader.attackInfo.attackType == AttackType.SKILLATK ? 0.3f : 0.2f;
                    leader.PlayWalk();
                }
                tween.Play(isForward);
            }
            i++;
        }
    }

    /// <summary>
    /// Fires when the root tween finishes; only the reverse leg, back at rest, switches to idle.
    /// </summary>
    void OnPlayEnd()
    {
        if (thisTween.direction == AnimationOrTween.Direction.Reverse)
        {
            leader.PlayIdle();
        }
    }
}
