/*
 * Plays a moon-shaped skill effect. ShowSkill shows the panel, mirrors it for the enemy side and
 * starts TargetTween. TargetTween spins and fades tweenTarget by rotateAngle over duration, then
 * hides the attack texture and plays the be-attacked tween. Start must run before ShowSkill,
 * because ShowSkill uses the panel and fade that Start stores. AddHpList collects HP values per
 * side, and each ShowSkill clears them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillMoonTween : MonoBehaviour
{
    public float rotateAngle = 240;
    public GameObject tweenTarget;
    public UIPlayTween beAttackedTex;
    public UIPlayTween atkTween;
    public UIPlayTween selfCircleTween;
    TweenAlpha tweenAlpha;
    float startTime;
    public float duration;
    float angleSpeed;

    UIPanel thisPanel ;
    bool isSelf;
    public List<int> enemyHpList = new List<int>();
    public List<int> selfHpList = new List<int>();

    void Start()
    {
        // A zero duration becomes 1, so the division below never divides by zero.
        if (duration == 0)
        {
            duration = 1;
        }

        // For example, 240 degrees over 0.8 seconds gives 300 degrees per second.
        angleSpeed = rotateAngle / duration;
        tweenAlpha = tweenTarget.GetComponent<TweenAlpha>();
        tweenAlpha.duration = duration;
        thisPanel = GetComponent<UIPanel>();
        thisPanel.alpha = 0;
    }

    public void ShowSkill(bool isSelf)
    {
        this.isSelf = isSelf;
        enemyHpList.Clear();
        selfHpList.Clear();
        thisPanel.alpha = 1;
        // An x scale of -1 mirrors the effect for the enemy side; beAttackedTex gets the same
        // flip.
        Vector3 scale = new Vector3(isSelf?1:-1, 1, 1);
        transform.localScale = scale;
        beAttackedTex.transform.localScale = scale;
        startTime = Time.time;
        // Stopping the earlier run first means a new cast restarts the spin from the start.
        StopAllCoroutines();
        StartCoroutine("TargetTween");
    }

    IEnumerator TargetTween()
    {
        FightingManager.Instance.heroTexManager.ShowAtk();
        thisPanel.alpha = 1;
        // Starts at 40 degrees and turns clockwise each frame until duration has passed.
        tweenTarget.transform.localRotation = Quaternion.Euler(new Vector3(0,0,40));
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        atkTween.Play(true);
        while (Time.time<startTime+duration)
        {
            tweenTarget.transform.Rotate(new Vector3(0,0,-angleSpeed*Time.deltaTime));
            yield return null;
        }
        // Pads the total to at least 0.7 seconds: a duration of 0.5 waits 0.2 more, and a duration
        // of 0.7 or more waits nothing.
        yield return new WaitForSeconds(Mathf.Clamp(0.7f-duration,0,0.7f));
        PlayEnd();
        beAttackedTex.Play(true);
        yield return new WaitForSeconds(0.7f);
    }

    public void PlaySelfCircle(bool isSelf)
    {
        thisPanel.alpha = 1;
        Vector3 scale = new Vector3(isSelf ? 1 : -1, 1, 1);
        transform.localScale = scale;
        beAttackedTex.transform.localScale = scale;
        selfCircleTween.Play(true);
    }

    public void PlayEnd()
    {
        FightingManager.Instance.heroTexManager.HideAtk();
    }

    public void AddHpList(int hp,bool isSelf)
    {
        if (isSelf)
        {
            selfHpList.Add(hp);
        }
        else
        {
            enemyHpList.Add(hp);
        }
    }

    void Update()
    {
    }
}
