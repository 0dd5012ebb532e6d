/*
 * Prepares and plays one side's third-skill name labels. Init writes the names, centres labels 3
 * and 4 and empties the combo2 progress bar. Play starts the UIPlayTween and sets a flag that
 * LateUpdate uses to fill the bar over successive frames. Start scatters 20 tweened stars near
 * label 3, once per instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 3技能台词播放器
/// </summary>
public class Combo3NameInit : MonoBehaviour {

    public UILabel[] nameList;
    public UIPlayTween playTween;
    public GameObject starPrefab;
    public UITexture combo2;
    private UIProgressBar combo2Bar;

    public GameObject[] pointObj;
    /// <summary>
    /// 显示二技能特效
    /// </summary>
    private bool showCombo2 = false;

    void Start() {
        RandomPoint();
    }

    public void Init(List<SkillPro> skillProList) {
        for (int i = 0; i < nameList.Length; i++) {
            // Labels beyond the skill count repeat the last name: 2 skills and 5 labels give
            // labels 2 to 4 the second name. An empty list throws on index -1.
            if (i < skillProList.Count) {
                nameList[i].text = skillProList[i].tSkillName;
            } else {
                nameList[i].text = skillProList[skillProList.Count - 1].tSkillName;
            }
        }

        //技能名居中对齐
        Vector3 temPos = nameList[3].transform.localPosition;
        // Integer half of label 2's width: a width of 201 gives x 100.
        temPos.x = nameList[2].width / 2 ;
        nameList[3].transform.localPosition = temPos;
        nameList[4].transform.localPosition = temPos;

        combo2.alpha = 0;
        if (combo2Bar == null) {
            combo2Bar = combo2.GetComponent<UIProgressBar>();
        }
        combo2Bar.value = 0;
        // Moves label 2's parent to x 800, y 70, z 3 on every Init.
        nameList[2].transform.parent.localPosition = new Vector3(800, 70, 3);
    }

    public void RandomPoint() {
        for (int i = 0; i < 20; i++) {
            int x = UnityEngine.Random.Range(-100, 100);
            int y = UnityEngine.Random.Range(-100, 100);
            if (y == 0) {
                y = 1;
            }
            float scaleFactor = UnityEngine.Random.Range(1f,2f);
            GameObject obj = Instantiate(starPrefab) as GameObject;
            obj.transform.parent = nameList[2].transform.parent;
            // Stars are offset from label 3's local position at the time RandomPoint runs.
            Vector3 tPos = new Vector3(x, y, 0) + nameList[3].transform.localPosition;
            obj.transform.localPosition = tPos;
            obj.transform.localScale = Vector3.zero * scaleFactor;
            TweenScale ts = obj.GetComponent<TweenScale>();
            ts.from = Vector3.one * scaleFactor;
            ts.duration = UnityEngine.Random.Range(0.5f, 1f);
            ts.ResetToBeginning();
            ts.PlayForward();
        }
    }
    

    public void Play() {
        if (null == playTween) {
            playTween = GetComponent<UIPlayTween>();
        }
        playTween.Play(true);
        combo2.alpha = 1;
        ShowChain2();
    }

    public void ShowChain2() {
        showCombo2 = true;
    }

    void LateUpdate() {
        // Fills at 1.5 per second, so from 0 the bar is full in about 0.67 s. The value is then
        // clamped to 1 and the flag cleared.
        if (showCombo2 && combo2Bar.value != 1) {
            combo2Bar.value += 1.5f * Time.deltaTime;
            combo2Bar.ForceUpdate();
            if (combo2Bar.value >= 1) {
                combo2Bar.value = 1;
                showCombo2 = false;
            }
        }
    }

}
