/*
 * Plays the third-skill combo cutscene. ShowSKill stores the finish callback, loads and caches the
 * hero texture, and sets the hero's start point, mirror and tilt for the chosen side. It then
 * initialises one of two name players and starts every animation at once. PlayEnd invokes the
 * stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 连击技能管理
/// </summary>
public class Combo3Manager : MonoBehaviour {

    public UITexture heroTex;
    public GameObject comboAndHero;
    public TweenPosition combo3Tween;
    TweenPosition heroTween;
    public Combo3NameInit[] nameInitList;
    public UVMove[] combo3Moves;
    /// <summary>
    /// Set from ShowSKill's showOver. PlayEnd calls it without clearing it, so each PlayEnd call
    /// runs it again.
    /// </summary>
    public Action playEnd;
    public GameObject starPrefab;

    private UIPanel m_Panel;



    // Use this for initialization
    void Start() {
        heroTween = heroTex.GetComponent<TweenPosition>();
        m_Panel = GetComponent<UIPanel>();
    }

    public void ShowSKill(string heroName, string heroImgName, int index, List<SkillPro> skillProList, bool isSelf, Action showOver) {
        Texture heroTexTemp = null;

        playEnd = showOver;

        //加载
        if (FightingManager.Instance.textureList.ContainsKey(heroImgName)) {
            heroTexTemp = FightingManager.Instance.textureList[heroImgName];
        } else {
            heroTexTemp = Resources.Load("HeroTex/" + heroImgName) as Texture;
            if (heroTexTemp != null) {
                FightingManager.Instance.textureList.Add(heroImgName, heroTexTemp);
            } else {
                Debuger.LogError("HeroTex not found ! heroTex name :" + heroImgName);
            }
        }

        heroTex.mainTexture = heroTexTemp;
        // Fetched lazily in case ShowSKill runs before Start.
        if (null == heroTween) {
            heroTween = heroTex.GetComponent<TweenPosition>();
        }
        if (null == m_Panel) {
            m_Panel = GetComponent<UIPanel>();
        }
        // The hero slides in from x -1000 on the player's side or from 1000 on the other, at y
        // -156.
        heroTween.from = new Vector3(isSelf ? -1000 : 1000, -156, 3);
        // Mirror and tilt are opposite per side: scale x -1 with 18.4 degrees for the player, and
        // 1 with -18.4 otherwise.
        heroTex.transform.localScale = new Vector3(isSelf ? -1 : 1, 1, 1);
        Vector3 temRotation = new Vector3(0, 0, isSelf ? 18.4f : -18.4f);
        heroTex.transform.localRotation = Quaternion.Euler(temRotation);
        heroTween.ResetToBeginning();

        if (isSelf) {

            // The combo group tilts the other way: -4.6 degrees for the player and 4.6 otherwise.
            comboAndHero.transform.localEulerAngles = new Vector3(0, 0, -4.6f);
            nameInitList[0].Init(skillProList);
            nameInitList[0].gameObject.SetActive(true);
            nameInitList[1].gameObject.SetActive(false);
        } else {
            comboAndHero.transform.localEulerAngles = new Vector3(0, 0, 4.6f);
            nameInitList[1].gameObject.SetActive(true);
            nameInitList[1].Init(skillProList);
            nameInitList[0].gameObject.SetActive(false);
        }
        StartAnim();
    }

    /// <summary>
    /// Unlike the second-skill cutscene, the name player starts together with the tweens, with no
    /// wait.
    /// </summary>
    private void StartAnim() {
        m_Panel.alpha = 1f;
        heroTween.ResetToBeginning();
        heroTween.PlayForward();
        combo3Tween.ResetToBeginning();
        combo3Tween.PlayForward();
        // Picks whichever name player ShowSKill activated.
        if (nameInitList[0].gameObject.activeSelf) {
            nameInitList[0].Play();
        }else {
            nameInitList[1].Play();
        }
        AudioManager.Instance.PlayAudio(4012);
    }

    public void PlayEnd() {
        if (null != playEnd) {
            playEnd();
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
