/*
 * Coordinates the hero portraits in the fight view. Each side owns two HeroTexShow slots used in
 * turn, so a new hero slides into the free slot while the old one slides out. ShowHero chooses the
 * slots for attacker and defender and records them in atkHeroTex and beHitedHeroTex. ShowAtk,
 * HideAtk, ShowTexReady and both BeHited overloads act on those records, so ShowHero has to run
 * first. ShowSkill separately shows a camp's skill texture and slides in its skill name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroTexManager : MonoBehaviour
{
    public HeroTexShow[] selfHeroTexShow;
    public HeroTexShow[] enemyHeroTexShow;
    public GameObject selfSkillTexture;
    public TweenPosition selfSkillNameTween;
    public TweenPosition enemySkillNameTween;
    public GameObject enemySkillTexture;
    public UILabel selfSkillName;
    public UILabel enemySkillName;
    public TweenPosition[] labelTweens;

    private HeroTexShow beHitedHeroTex;
    private HeroTexShow atkHeroTex;
    private float skillNameTweenDuration;
    void Awake()
    {
        // Keeps the inspector's base duration so ShowSkill can scale it by fight speed on every
        // call without compounding; the enemy tween uses this same base.
        skillNameTweenDuration = selfSkillNameTween.duration;
    }
    void Start()
    {
        selfSkillTexture.gameObject.SetActive(false);
        enemySkillTexture.gameObject.SetActive(false);
    }

    public void ShowFighting()
    {
        for (int i = 0; i < labelTweens.Length; i++)
        {
            labelTweens[i].PlayForward();
        }
    }

    public void ShowHero(HeroFighting attacker, HeroFighting defender)
    {
        // Only the attacker's camp decides which array each hero goes to; the attacker's slot
        // becomes atkHeroTex and the defender's becomes beHitedHeroTex.
        if (attacker.heroCamps == Camps.Self)
        {
            ShowAndHideFunc(selfHeroTexShow, attacker, false);
            ShowAndHideFunc(enemyHeroTexShow, defender, true);
        }
        else
        {
            ShowAndHideFunc(selfHeroTexShow, defender, true);
            ShowAndHideFunc(enemyHeroTexShow, attacker, false);
        }
    }
    /// <summary>
    /// Several defenders share one slot that shows them side by side; for that side only
    /// beHitedHeroTex is set.
    /// </summary>
    public void ShowHero(HeroFighting attacker, List<HeroFighting> defender)
    {
        if (attacker.heroCamps == Camps.Self)
        {
            ShowAndHideFunc(selfHeroTexShow, attacker, false);
            ShowAndHideFunc(enemyHeroTexShow, defender);
        }
        else
        {
            ShowAndHideFunc(selfHeroTexShow, defender);
            ShowAndHideFunc(enemyHeroTexShow, attacker, false);
        }
    }

    /// <summary>
    /// If the shown slot already holds this hero, it is reused with its tint reset; otherwise it
    /// slides out and the other slot takes the hero. With slot 0 showing A, asking for B hides slot
    /// 0 and fills slot 1; asking for A again then hides slot 1 and refills slot 0.
    /// </summary>
    private void ShowAndHideFunc(HeroTexShow[] heroTexShows, HeroFighting heroFighting, bool isBeHited)
    {
        HideSkill();
        if (heroTexShows[0].isShow)
        {
            if (heroTexShows[0].heroFighting == heroFighting)
            {
                heroTexShows[0].texture.color = Color.white;
                if (isBeHited)
                {
                    beHitedHeroTex = heroTexShows[0];
                }
                else
                {
                    atkHeroTex = heroTexShows[0];
                }

                return;
            }

            heroTexShows[0].Hide();
            heroTexShows[1].Init(heroFighting);
            if (isBeHited)
            {
                beHitedHeroTex = heroTexShows[1];
            }
            else
            {
                atkHeroTex = heroTexShows[1];
            }
        }
        else
        {
            if (heroTexShows[1].heroFighting == heroFighting)
            {
                heroTexShows[1].texture.color = Color.white;
                if (isBeHited)
                {
                    beHitedHeroTex = heroTexShows[1];
                }
                else
                {
                    atkHeroTex = heroTexShows[1];
                }
                return;
            }

            heroTexShows[1].Hide();
            heroTexShows[0].Init(heroFighting);
            if (isBeHited)
            {
                beHitedHeroTex = heroTexShows[0];
            }
            else
            {
                atkHeroTex = heroTexShows[0];
            }
        }
    }
    /// <summary>
    /// A group slot has no single hero to match, so this case always swaps to the other slot.
    /// </summary>
    private void ShowAndHideFunc(HeroTexShow[] heroTexShows, List<HeroFighting> heroFightingList)
    {
        HideSkill();
        if (heroTexShows[0].isShow)
        {
            heroTexShows[0].Hide();
            heroTexShows[1].Init(heroFightingList);
            beHitedHeroTex = heroTexShows[1];
        }
        else
        {
            heroTexShows[1].Hide();
            heroTexShows[0].Init(heroFightingList);
            beHitedHeroTex = heroTexShows[0];
        }
    }

    public void ShowAtk()
    {
        if (atkHeroTex != null)
        {
            atkHeroTex.ShowAtk();
        }
    }

    public void HideAtk()
    {
        atkHeroTex.HideAtk();
    }

    public void ShowTexReady()
    {
        if (atkHeroTex != null)
        {
            atkHeroTex.ShowTexReady();
        }
    }

    public IEnumerator ShowSkill(HeroFighting heroFighting)
    {
        Debuger.Log("ShowSKill" + heroFighting.heroCamps + heroFighting.heroData.GetName() + Time.time);
        UILabel targetLabel = null;
        TweenPosition tp = null;
        GameObject targetTexture;
        //选择技能用的特效贴图和技能名
        if (heroFighting.heroCamps == Camps.Self)
        {
            targetTexture = selfSkillTexture;
            targetLabel = selfSkillName;
            tp = selfSkillNameTween;
        }
        else
        {
            targetTexture = enemySkillTexture;
            targetLabel = enemySkillName;
            tp = enemySkillNameTween;
        }
        targetLabel.gameObject.SetActive(true);
        //设置技能名
        if (!heroFighting.isSkillLink)
        {
            targetLabel.text = heroFighting.skillPro.tSkillName;
        }
        else
        {
            // skillLinkIndex is read as one-based here, so it must be at least 1 while isSkillLink
            // is set.
            targetLabel.text = heroFighting.heroSkillLinkList[heroFighting.skillLinkIndex - 1].tSkillName;
        }

        // Both skill textures are hidden before this camp's one is shown, so at most one is
        // visible.
        HideSkill();
        targetTexture.gameObject.SetActive(true);
        //使用技能时，前景图及文字效果渐进持续时间随战斗动画时间轴变化
        tp.duration = skillNameTweenDuration * FightingManager.Instance.fightingSpeed;
        // Resetting first makes the name slide from its start on every call, even if the previous
        // slide has not finished.
        tp.ResetToBeginning();
        tp.PlayForward();
        // Holds the caller for the skill background wait time before the coroutine ends.
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.SKILL_BACKGROUND_WAIT_TIME));
    }

    public void HideSkill()
    {
        if (NGUITools.GetActive(selfSkillName))
        {
        }
        if (NGUITools.GetActive(selfSkillTexture))
        {
            selfSkillTexture.gameObject.SetActive(false);
        }
        if (NGUITools.GetActive(enemySkillName))
        {
        }
        if (NGUITools.GetActive(enemySkillTexture))
        {
            enemySkillTexture.gameObject.SetActive(false);
        }
    }

    public void BeHited(HeroFighting hitedHero)
    {
        if (beHitedHeroTex != null)
        {
            beHitedHeroTex.BeHited();
        }
    }

    public void BeHited()
    {
        // The coroutine runs on the slot itself, so it stops if that slot's object is disabled or
        // destroyed; beHitedHeroTex must already be set by ShowHero.
        beHitedHeroTex.StartCoroutine(beHitedHeroTex.SkillBeHited());
    }

}
