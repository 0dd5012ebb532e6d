using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Skill chain banner of the battle: the hero, the chained skill about to hit and the chain count,
/// on the hero's side. After the chain's show time it hides itself and lets the hero strike.
/// </summary>
public class SkillLinkShowManager : MonoBehaviour
{
    public UISprite heroSprite;
    public UILabel heroNameLabel;
    public UILabel skillNameLabel;
    public UILabel linkNumLabel;
    public GameObject selfSide;
    public GameObject enemySide;

    /// <summary>
    /// skillIndex is the chained skill about to be used; onShowEnd runs when the banner hides.
    /// </summary>
    public void Init(string heroName, string heroImg, int skillIndex, List<SkillPro> skillList, bool isSelf, System.Action onShowEnd)
    {
        heroNameLabel.text = heroName;
        KitBagAtlasManager.Instance.SetSprite(heroSprite, heroImg);
        skillNameLabel.text = skillList[skillIndex].tSkillName;
        linkNumLabel.text = (skillIndex + 1).ToString();
        selfSide.SetActive(isSelf);
        enemySide.SetActive(!isSelf);
        StopAllCoroutines();
        StartCoroutine(ShowEnd(onShowEnd));
    }

    IEnumerator ShowEnd(System.Action onShowEnd)
    {
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.SKILL_LINK_HERO_COMEOUT_TIME) + FightingManager.GetWaitTime(FightingTimeTypeEnum.SKILL_LINK_FIRST_COMEOUT_TIME));
        gameObject.SetActive(false);
        onShowEnd();
    }
}
