/*
 * Plays the second-skill combo cutscene. ShowSKill loads and caches the hero texture, mirrors the
 * layout for the player's side, prepares one of two name players and starts the StartAnim
 * coroutine. After waiting for the combo tween's duration, the coroutine starts the chain tween,
 * runs the combo text and plays the active name player with a sound. PlayEnd hands control back
 * through the callback given to ShowSKill, once per ShowSKill call. Start scatters 40 tweened
 * points under the line texture, once per instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 2技能连击效果
/// </summary>
public class Combo2Manager : MonoBehaviour {
    public UITexture heroTex;
    public Combo2NameInit[] nameInit;
    public GameObject pointObj;
    public UIPlayTween chainPlay;
    public TweenPosition lineTween;
    public UITweener comboTween;
    public UVMove textComboMove;
    public UITexture lineTex;

    /// <summary>
    /// Completion callback from ShowSKill; PlayEnd invokes it once and then clears it.
    /// </summary>
    private Action showOver;
    private TweenPosition heroTween;
    private UIPanel mPanel;

    //设置英雄信息并播放
    public void ShowSKill(string heroName, string heroImgName, int index, List<SkillPro> skillProList, bool isSelf, Action showOver) {
        Texture heroTexTemp = null;
        // Textures are cached in FightingManager's textureList by image name, so each one is
        // loaded from Resources only until a load succeeds.
        if (FightingManager.Instance.textureList.ContainsKey(heroImgName)) {
            heroTexTemp = FightingManager.Instance.textureList[heroImgName];
        } else {
            heroTexTemp = Resources.Load("HeroTex/" + heroImgName) as Texture;
            if (heroTexTemp != null) {
                FightingManager.Instance.textureList.Add(heroImgName, heroTexTemp);
            } else {
                // A missing texture is only logged; heroTex then gets a null texture and the
                // animation still runs.
                Debuger.LogError("HeroTex not found ! heroTex name :" + heroImgName);
            }
        }
        heroTex.mainTexture = heroTexTemp;
        // ShowSKill can run before Start, so the tween and panel are fetched here too.
        if (null == heroTween) {
            heroTween = heroTex.GetComponent<TweenPosition>();
        }
        if (null == mPanel) {
            mPanel = GetComponent<UIPanel>();
        }
        // StartAnim runs synchronously up to its first yield, so the tweens reset before the
        // mirroring below. The name player is picked only after the wait.
        StartCoroutine("StartAnim");

        Vector3 localScale = Vector3.one;
        if (isSelf) {
            // The player's side is mirrored horizontally, on both the combo tween and this whole
            // object.
            localScale = new Vector3(-1, 1, 1);
        }
        if (isSelf) {
            nameInit[0].Init(skillProList, isSelf);
            nameInit[0].gameObject.SetActive(true);
            nameInit[1].gameObject.SetActive(false);
            comboTween.GetComponent<TweenPosition>().to = new Vector3( -320, 176, 0);
        } else {
            nameInit[1].Init(skillProList, isSelf);
            nameInit[1].gameObject.SetActive(true);
            nameInit[0].gameObject.SetActive(false);
            comboTween.GetComponent<TweenPosition>().to = new Vector3( -105, 176, 0);
        }
        comboTween.transform.localScale = localScale;
        transform.localScale = localScale;
        this.showOver = showOver;

    }

    void Start() {
        heroTween = heroTex.GetComponent<TweenPosition>();
        mPanel = GetComponent<UIPanel>();
        RandomPoint();
    }

    private IEnumerator StartAnim() {
        mPanel.alpha = 1f;
        heroTween.ResetToBeginning();
        heroTween.PlayForward();
        comboTween.ResetToBeginning();
        comboTween.PlayForward();
        lineTex.transform.localPosition = new Vector3(1500, 0, 0);
        // The chain and the skill text wait until the combo tween has run for its full duration.
        yield return new WaitForSeconds(comboTween.duration);
        chainPlay.Play(true);
        ShowSkillTex();
    }

    public void PlayEnd() {
        if (null != showOver) {
            showOver();
            // Clearing it makes further PlayEnd calls do nothing until the next ShowSKill.
            showOver = null;
        }
    }

    public void SkillNamePlay() {
        // Relies on ShowSKill having activated one name player and deactivated the other.
        if (nameInit[0].gameObject.activeSelf) {
            nameInit[0].Play();
        } else {
            nameInit[1].Play();
        }
        AudioManager.Instance.PlayAudio(4012);
    }

    /// <summary>
    /// 随机生成点
    /// </summary>
    public void RandomPoint() {
        for (int i = 0; i < 40; i++) {
            int x = UnityEngine.Random.Range(-500, 500);
            int y = UnityEngine.Random.Range(-150, 150);
            // y feeds 1 / y below, so zero becomes 1.
            if (y == 0) {
                y = 1;
            }
            // The lower bound is 1 / y as a float. For example, y 4 gives a range of 0.25 to 1,
            // and y -2 gives -0.5 to 1, so some points get a negative factor.
            float scaleFactor = UnityEngine.Random.Range((float)1 / y, 1);
            GameObject obj = Instantiate(pointObj) as GameObject;
            obj.transform.parent = lineTex.transform;
            obj.transform.localPosition = new Vector3(x, y, 0);
            // Zero scale hides the point until its TweenScale starts from one times the factor.
            obj.transform.localScale = Vector3.zero * scaleFactor;
            TweenScale ts = obj.GetComponent<TweenScale>();
            ts.from = Vector3.one * scaleFactor;
            ts.duration = UnityEngine.Random.Range(0.5f, 3f);
            ts.ResetToBeginning();
            ts.PlayForward();
        }
    }

    //播放技能的伤害特效
    public void ShowSkillTex() {
        textComboMove.Play();
        SkillNamePlay();
    }

    public void HideSkillTex() {
        textComboMove.isPlay = false;
    }

    void Update() {

    }
}
