/*
 * Fills and animates one side's skill-name labels for the second-skill combo. Init writes the
 * names and resets positions, Play runs the UIPlayTween and shows the chain, and PlayShadow
 * restarts every tweener on labels 2 and 3. The tweener arrays are fetched lazily because Init or
 * PlayShadow can run before Start.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 2技能台词播放器
/// </summary>
public class Combo2NameInit : MonoBehaviour {

    /// <summary>
    /// Needs at least four labels; labels 2 and 3 carry the shadow tweeners.
    /// </summary>
    public UILabel[] skillNameLabel;
    private UIPlayTween playTween;
    public UITexture chain;
    private TweenAlpha maskAlpha;

    private UITweener[] shadowTweener;
    private UITweener[] shadowTweener2;

    void Start() {
        shadowTweener = skillNameLabel[2].GetComponents<UITweener>();
    }

    public void Init(List<SkillPro> skillProList, bool isSelf) {
        for (int i = 0; i < skillNameLabel.Length; i++) {
            if (i < 2) {
                // Requires at least two skills; labels 2 and beyond repeat the second skill's
                // name.
                skillNameLabel[i].text = skillProList[i].tSkillName;
            } else {
                skillNameLabel[i].text = skillProList[1].tSkillName;
            }
        }
        skillNameLabel[0].transform.localPosition = new Vector3(800, 0, 0);
        skillNameLabel[1].transform.localPosition = new Vector3(800, 0, 0);
        // The chain starts with zero width and zero alpha; Play restores only the alpha.
        chain.width = 0;
        chain.alpha = 0;
        skillNameLabel[2].transform.localScale = Vector3.one;
        skillNameLabel[3].transform.localScale = Vector3.one;

        //技能名居中对齐
        Vector3 temPos = skillNameLabel[2].transform.localPosition;
        // Integer width is halved and negated for the player's side: a width of 201 gives x -100
        // when isSelf, and 100 otherwise.
        temPos.x = skillNameLabel[1].width / 2 * (isSelf ? -1 : 1);
        skillNameLabel[2].transform.localPosition = temPos;
        skillNameLabel[3].transform.localPosition = temPos;

        if (shadowTweener == null) {
            shadowTweener = skillNameLabel[2].GetComponents<UITweener>();
        }
        if (shadowTweener2 == null) {
            shadowTweener2 = skillNameLabel[3].GetComponents<UITweener>();
        }
    }

    /// <summary>
    /// 技能名出来
    /// </summary>
    public void Play() {
        if (null == playTween) {
            playTween = GetComponent<UIPlayTween>();
        }
        playTween.Play(true);
        chain.alpha = 1;   
    }

    public void PlayShadow() {
        if (shadowTweener == null) {
            shadowTweener = skillNameLabel[2].GetComponents<UITweener>();
        }
        if (shadowTweener2 == null) {
            shadowTweener2 = skillNameLabel[3].GetComponents<UITweener>();
        }
        //播放Shadow动画
        for (int i = 0; i < shadowTweener.Length; i++) {
            // Each tweener is rewound before playing, so repeated calls restart from the
            // beginning.
            shadowTweener[i].ResetToBeginning();
            shadowTweener[i].PlayForward();
        }
        for (int i = 0; i < shadowTweener2.Length; i++) {
            shadowTweener2[i].ResetToBeginning();
            shadowTweener2[i].PlayForward();
        }
    }
    

    void Update() {
    }
}
