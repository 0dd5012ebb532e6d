/*
 * Shows one troop unit in battle: a leader object with its rank of soldier sprites, HP and energy
 * bars, a flag and skill indicators. Init picks the soldier prefab by ranker type, gathers the
 * soldiers into rankerList sorted by name, and marks some as dead from the current HP. An attack
 * runs as MovePosition, then StartFighting, FightingOver and MoveBackOver. Melee units tween to
 * the target and back. Bow units stay in place and fly the shared row object instead.
 * PlayAnimation sends a clip to every soldier that is not dying. Skill effects are stored with an
 * end round and hidden by NewRound, which Init subscribes to the round start.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class RankerLeader : MonoBehaviour
{
    public Transform targetTrans;
    public Transform rankerRoot;
    public GameObject skillReady;
    public UITweener costHpLabelTween;
    public TweenPosition tweenPosition;
    public UIProgressBar hpBar;
    public UIProgressBar energyBar;
    public UIPlayTween energyTween;
    public UIPlayTween hpBarTween;
    public UISprite typeSprite;
    public UISprite skillSprite;
    public UISprite runSprite;
    public UISprite jinZhongZhaoSprite;
    public UISprite laodangyizhuangSprite;
    public UISprite jianrenluanwuSprite;
    public UISpriteAnimation xiaoshiAnimaition;
    public GameObject hoursePrefab;
    public GameObject gunPrefab;
    public GameObject bowPrefab;

    public Flag flag;
    public StateIconGrid stateIconGrid;

    public int seatID;
    public UILabel starLabel;
    /// <summary>
    /// Set by Init; every method that reads heroData needs Init to have run first.
    /// </summary>
    HeroFighting heroFighting;
    /// <summary>
    /// Set by MovePosition and read by StartFighting and MoveBackOver, so those need MovePosition
    /// to have run for the current exchange.
    /// </summary>
    HeroFighting target;
    public UIAtlas rankerAtlas;
    public UIAtlas rankerAtlasRed;
    /// <summary>
    /// Sorted by GameObject name in SetRankAnim; this order decides which soldiers die first in
    /// SetRankerCount, and index 2 carries the flag.
    /// </summary>
    List<RankerAnimManager> rankerList;
    public GameObject row;
    TweenPosition rowTweener;
    /// <summary>
    /// Holds only the second underscore-separated part of the last clip: "Img_Walk_" stores "Walk".
    /// </summary>
    string currnetClip;
    /// <summary>
    /// The local position and parent of the vanish animation, stored in Init so that XiaoShiAnimEnd
    /// can put it back after MovePlayEnd has reparented it.
    /// </summary>
    Vector3 xiaoshiPos;
    Transform xiaoshiTrans;

    /// <summary>
    /// One active skill effect: the skill id, the round in which it expires and the indicator
    /// object it shows. Several entries can point at the same object.
    /// </summary>
    class PersistEffect
    {
        public SkillEnum skill;
        public int endRound;
        public GameObject obj;
    }

    List<PersistEffect> persistEffectList;
    RankerShake rankerShake;
    public AttackInfo attackInfo;

    public UIPlayTween energyFullTween;

    void Awake()
    {
        hpBarTween = hpBar.GetComponent<UIPlayTween>();
        energyTween = energyBar.GetComponent<UIPlayTween>();
    }

    /// <summary>
    /// Adds (x-1)*3 to each soldier's sprite depth: column 1 adds 0 and column 3 adds 6, so units
    /// in later columns draw above earlier ones. It also records each soldier's rest position in
    /// rankerPos, which SetRankerCount uses to restore revived soldiers.
    /// </summary>
    void SetRankAnim()
    {
        RankerAnimManager[] rank = rankerRoot.GetComponentsInChildren<RankerAnimManager>();
        rankerList = new List<RankerAnimManager>(rank);
        rankerList.Sort((RankerAnimManager x, RankerAnimManager y) => { return x.name.CompareTo(y.name); });

        int x = (heroFighting.x-1)*3;
        rankerPos = new Vector3[rankerList.Count];
        for (int i = 0; i < rankerList.Count; i++)
        {
            rankerList[i].sprite.depth += x;
            rankerList[i].sprite.atlas =rankerAtlas;
            rankerPos[i] = rankerList[i].transform.localPosition;
        }
    }

    /// <summary>
    /// Must run once per unit before any other call. It needs the FightingManager singleton and a
    /// heroFighting with heroData.
    /// </summary>
    public void Init(HeroFighting heroFighting)
    {
        FightingManager.Instance.newRoundStart += NewRound;
        row = FightingManager.Instance.row;
        this.heroFighting = heroFighting;
        runSprite.gameObject.SetActive(false);
        typeSprite.gameObject.SetActive(false);
        skillReady.gameObject.SetActive(false);
        jinZhongZhaoSprite.gameObject.SetActive(false);
        jianrenluanwuSprite.gameObject.SetActive(false);
        laodangyizhuangSprite.gameObject.SetActive(false);
        xiaoshiAnimaition.gameObject.SetActive(false);
        xiaoshiPos = xiaoshiAnimaition.transform.localPosition;
        xiaoshiTrans = xiaoshiAnimaition.transform.parent;

        flag.Init(heroFighting.heroData);
        GameObject rankerObj = null;
        switch (heroFighting.heroData.mRankerPro.tRankerType)
        {
            case RankerTypeEnum.RANKER_TYPE_BOWS:
                rankerObj = bowPrefab;
                break;
            case RankerTypeEnum.RANKER_TYPE_GUN:
                rankerObj = gunPrefab;
                break;
            case RankerTypeEnum.RANKER_TYPE_HORSE:
                rankerObj = hoursePrefab;
                break;
            default :
                break;
        }
        // With no matching prefab, rankerRoot keeps its inspector value and only an error is
        // logged.
        if (rankerObj != null)
        {
            rankerRoot = NGUITools.AddChild(gameObject, rankerObj).transform;
            rankerRoot.localScale = Vector3.one*0.9f;
            if (heroFighting.heroCamps == Camps.Enemy)
            {
                // Enemy soldiers are turned 180 degrees about Y so that they face the other side.
                rankerRoot.localRotation = Quaternion.Euler(0,180,0);
            }

        }
        else
        {
            Debuger.LogError("prefab not found!");
        }
        if (heroFighting.heroData.mOfficerStarPro!=null)
        {
            starLabel.text = heroFighting.heroData.mOfficerStarPro.tId.ToString();
        }
        else
        {
            // Hides the whole container of the star label when the hero has no star data.
            starLabel.transform.parent.gameObject.SetActive(false);   
        }
        SetRankAnim();
        // The RankerAnimManager compares prefixes exactly, so "_Walk_" and "_Walk" count as
        // different clips, and switching between them restarts the animation.
        PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Walk_");
        TweenerEnd();
        SetRankerCount();
        // The flag follows the third soldier in name order, which needs at least three soldiers in
        // the prefab.
        flag.transform.parent.parent = rankerList[2].transform;
    }


    /// <summary>
    /// Maps colour tiers to display colours: purple is (139/255, 0, 1) and gold is (1, 215/255, 0);
    /// any value not listed gives white.
    /// </summary>
    public Color GetHeroColor(HeroColorTypeEnum colorEnum)
    {
        switch (colorEnum)
        {
            case HeroColorTypeEnum.HERO_COLOR_GRAY:
                return Color.gray;
            case HeroColorTypeEnum.HERO_COLOR_GREEN:
            case HeroColorTypeEnum.HERO_COLOR_GREEN_1:
                return Color.green;
            case HeroColorTypeEnum.HERO_COLOR_BLUE:
            case HeroColorTypeEnum.HERO_COLOR_BLUE_1:
            case HeroColorTypeEnum.HERO_COLOR_BLUE_2:
                return Color.blue;
            case HeroColorTypeEnum.HERO_COLOR_PURPLE:
            case HeroColorTypeEnum.HERO_COLOR_PURPLE_1:
            case HeroColorTypeEnum.HERO_COLOR_PURPLE_2:
            case HeroColorTypeEnum.HERO_COLOR_PURPLE_3:
                return new Color(139.0f / 0xff, 0, 255.0f / 0xff);
            case HeroColorTypeEnum.HERO_COLOR_GOLD:
                return new Color(255.0f / 0xff, 215.0f / 0xff, 0);
            default:
                return Color.white;
        }
    }


    public void MovePosition(RankerLeader targetRankerLeader, float time)
    {
        target = targetRankerLeader.heroFighting;
        typeSprite.spriteName = "attacker";
        typeSprite.gameObject.SetActive(true);
        targetRankerLeader.typeSprite.spriteName = "attacked";
        targetRankerLeader.typeSprite.gameObject.SetActive(true);
        // The target's attack point is moved into this unit's parent space because tweenPosition
        // works on localPosition, as its from value below shows.
        Vector3 attackPos = transform.parent.InverseTransformPoint(targetRankerLeader.GetAttackerPos());
        if (heroFighting.heroData.mRankerPro.tRankerType == RankerTypeEnum.RANKER_TYPE_BOWS)
        {
            StartCoroutine(RowsFightingFunc(targetRankerLeader.transform.position));
        }
        else
        {
            tweenPosition.from = transform.localPosition;
            tweenPosition.to = attackPos;
            tweenPosition.duration = time;
            tweenPosition.PlayForward();
            PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Walk");
            runSprite.gameObject.SetActive(true);
        }
        
    }

    public void RefreshStateIconGrid(List<Addition> additionList)
    {
        stateIconGrid.Init(additionList);
    }
    /// <summary>
    /// Plays the attack once and waits the fighting time. It then flies the shared row object from
    /// this unit to a point near the target, and after the travel time it calls BeHited. If row has
    /// no TweenPosition, nothing flies and BeHited is not called.
    /// </summary>
    IEnumerator RowsFightingFunc( Vector3 targetPos)
    {
        PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Fighting", false);
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));
        if (rowTweener == null)
        {
            rowTweener = row.GetComponent<TweenPosition>();
        }

        if (rowTweener != null)
        {
            rowTweener.gameObject.SetActive(true);
            if (heroFighting.heroCamps == Camps.Enemy)
            {
                row.transform.localRotation = Quaternion.Euler(0, 180, 0);
                // Enemy rows are flipped and end 10 units to the right of the target point; player
                // rows end 10 units to the left.
                rowTweener.to =
                    rowTweener.transform.parent.InverseTransformPoint(targetPos) +
                    new Vector3(10f, 0, 0);
            }
            else
            {
                row.transform.localRotation = Quaternion.Euler(0, 0, 0);
                rowTweener.to =
                    rowTweener.transform.parent.InverseTransformPoint(targetPos) +
                    new Vector3(-10f, 0, 0);
            }
            // The row is first placed at this unit's world position, and its local position is
            // read afterwards, so the flight starts here.
            row.transform.position = transform.position;
            rowTweener.from = row.transform.localPosition;
            rowTweener.duration = FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME);
            // Resets the tween before playing it, so a row used for an earlier shot starts from
            // the new from value.
            rowTweener.ResetToBeginning();
            rowTweener.PlayForward();
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));
            FightingManager.Instance.heroTexManager.BeHited();
        }
    }
    public Vector3 GetAttackerPos()
    {
        return targetTrans.position;
    }


    /// <summary>
    /// Acts only when the move tween was playing forward, that is, on arrival and not on the
    /// return. Setting the parent keeps the world position, so the vanish effect stays at the
    /// arrival point while the unit tweens back.
    /// </summary>
    public void MovePlayEnd()
    {

        if (tweenPosition.direction == AnimationOrTween.Direction.Forward)
        {
            runSprite.gameObject.SetActive(false);
            xiaoshiAnimaition.transform.parent = transform.parent;
            xiaoshiAnimaition.gameObject.SetActive(true);
            xiaoshiAnimaition.Reset();
            // Assigned with = rather than +=, so repeated arrivals do not stack handlers.
            xiaoshiAnimaition.playEndDelegate = XiaoShiAnimEnd;
        }
    }

    void XiaoShiAnimEnd()
    {

        xiaoshiAnimaition.gameObject.SetActive(false);
        runSprite.gameObject.SetActive(false);
        xiaoshiAnimaition.transform.parent = xiaoshiTrans;
        xiaoshiAnimaition.transform.localPosition = xiaoshiPos;
    }

    /// <summary>
    /// Bow units already played their attack in RowsFightingFunc, so only melee units start it
    /// here. The hit is sent to target for every unit type.
    /// </summary>
    public void StartFighting()
    {
        if (heroFighting.heroData.mRankerPro.tRankerType != RankerTypeEnum.RANKER_TYPE_BOWS)
        {
            PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Fighting", false);
        }
        FightingManager.Instance.heroTexManager.BeHited(target);

    }

    public void BeAttacked()
    {
        StartCoroutine(BeAttackedFunc());
    }

    /// <summary>
    /// Plays the hit clip once, then after the fighting time returns to the looping walk clip.
    /// </summary>
    IEnumerator BeAttackedFunc()
    {
        PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_BeAttacked", false);
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));
        PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Walk_");
    }

    /// <summary>
    /// attackInfo is stored first because RankerShake.Play reads leader.attackInfo to size the
    /// shake. The RankerShake child is found and initialised on the first call only.
    /// </summary>
    public void RankerShake(AttackInfo attackInfo)
    {
        this.attackInfo = attackInfo;
        if (rankerShake == null)
        {
            rankerShake = GetComponentInChildren<RankerShake>();
            rankerShake.Init(heroFighting.heroCamps, this);
        }
        rankerShake.PlayShake();
    }

    /// <summary>
    /// Melee units play the walk clip in reverse and run the move tween backwards to where they
    /// started; bow units never moved.
    /// </summary>
    public void FightingOver()
    {
        if (heroFighting.heroData.mRankerPro.tRankerType != RankerTypeEnum.RANKER_TYPE_BOWS)
        {
            PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Walk",true,true);
            tweenPosition.duration = FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVE_BACK_TIME);
            tweenPosition.PlayReverse();
        }

    }

    /// <summary>
    /// Uses target from MovePosition to hide the attacked icon on the other unit.
    /// </summary>
    public void MoveBackOver()
    {
        PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Walk");
        typeSprite.gameObject.SetActive(false);
        target.rankerLeader.typeSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// The number of dead soldiers is (total - hp) / total × soldier count, truncated and clamped.
    /// With 10 soldiers, a total of 1000 and 650 HP: 0.35 × 10 = 3.5, so 3 soldiers die. At 0 HP
    /// all 10 die, and HP above the total gives a negative count that clamps to 0. Soldiers are
    /// chosen in name order; those past rankerNum are revived.
    /// </summary>
    public void SetRankerCount()
    {
        int hp = heroFighting.HeroHp;
        int total = heroFighting.TotalHp;

        // At zero HP the whole unit's overlay is hidden.
        if (hp <= 0)
        {
            flag.gameObject.SetActive(false);
            typeSprite.gameObject.SetActive(false);
            skillReady.gameObject.SetActive(false);
            hpBar.gameObject.SetActive(false);
            skillSprite.transform.parent.gameObject.SetActive(false);
        }

        int rankerNum = Mathf.Clamp((int) (((float) total - hp)/total*rankerList.Count), 0, rankerList.Count);

        for (int i = 0; i < rankerNum; i++)
        {
            rankerList[i].Play(heroFighting.heroData.mRankerPro.tImg + "_Die", false);
        }
        for (int i = rankerNum; i < rankerList.Count; i++)
        {
            rankerList[i].gameObject.SetActive(true);
            rankerList[i].sprite.alpha = 1;
            // A soldier that played Die was moved under dieParent; when revived it goes back to
            // rankerRoot at the position recorded in SetRankAnim.
            if (rankerList[i].transform.parent == FightingManager.Instance.dieParent)
            {
                rankerList[i].transform.parent = rankerRoot;
                rankerList[i].transform.localPosition = rankerPos[i];
            }
            // Soldiers that are already playing are not restarted.
            if (!(rankerList[i].IsPlay()))
            {
                rankerList[i].Play(heroFighting.heroData.mRankerPro.tImg + "_Walk", true);
            }
        }
    }

    public void PlayWalk()
    {
        PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Walk");
    }

    /// <summary>
    /// Idle uses the same Walk clip as PlayWalk.
    /// </summary>
    public void PlayIdle()
    {
        PlayAnimation(heroFighting.heroData.mRankerPro.tImg + "_Walk");
    }

    public void PlayAnimation(string clip)
    {
        PlayAnimation(clip, true, false);
    }

    public void PlayAnimation(string clip, bool loop)
    {
        PlayAnimation(clip, loop, false);
    }

    public void ShowProcessBar()
    {

        // The energy bar is forced to redraw before its tween plays; resetOnPlay makes each tween
        // start from its beginning on every call.
        energyBar.ForceUpdate();
        hpBarTween.resetOnPlay = true;
        hpBarTween.Play(true);

        energyTween.gameObject.SetActive(true);
        energyTween.resetOnPlay = true;
        energyTween.Play(true);
    }

    public void ShowEnergyFull()
    {
        energyFullTween.resetOnPlay = true;
        energyFullTween.Play(true);
    }

    /// <summary>
    /// Soldiers whose current clip has Die as its second part are skipped, so dead soldiers stay
    /// down. A soldier that has never played a clip returns an empty name and still gets the new
    /// clip.
    /// </summary>
    public void PlayAnimation(string clip, bool loop, bool reverse)
    {
        foreach (var rankerAnim in rankerList)
        {
            if (rankerAnim.CurrentClip() == string.Empty || rankerAnim.CurrentClip().Split('_')[1] != "Die")
            {
                rankerAnim.Play(clip, loop, reverse);
            }
        }
        currnetClip = clip.Split('_')[1];
    }

    /// <summary>
    /// Shows the HP bar and a floating number at this unit, then recounts dead soldiers from the
    /// new HP.
    /// </summary>
    public void ShowHpLabel(string text, ShowTextType textType)
    {
        hpBar.gameObject.SetActive(true);
        ShowProcessBar();
        ShowNumberManager.instance.CreateNumber(text, textType, transform);
        SetRankerCount(); 
    }

    public void TweenerEnd()
    {
        costHpLabelTween.gameObject.SetActive(false);
        costHpLabelTween.transform.localPosition = Vector3.zero;

    }
    Vector3[] rankerPos;

    /// <summary>
    /// roundNum comes from the last effect of the three persistent types in the list, and is 0 if
    /// there is none. If the current round is 5 and tRoundNum is 2, endRound is 7, and the entry is
    /// removed when a new round starts while Round is 7.
    /// </summary>
    public void AddPersistEffect(SkillPro skillPro)
    {
        if (persistEffectList == null)
        {
            persistEffectList = new List<PersistEffect>();
        }

        int roundNum = 0;
        int curRound = FightingManager.Instance.Round;
        foreach (var effect in skillPro.skillEffectList)
        {
            switch (effect.tEffectType)
            {
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_DEFENED:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_TURN_ATK:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_PROTECT:
                    roundNum = effect.tRoundNum;
                    break;
            }
        }
        // Older entries of the same skill are removed before the switch, so recasting refreshes
        // endRound. Skills not listed in the switch still clear old entries but add none.
        persistEffectList.RemoveAll(o => o.skill == (SkillEnum) skillPro.tId);
        var fx = new PersistEffect();
        fx.endRound = curRound + roundNum;
        fx.skill = (SkillEnum)skillPro.tId;
        switch ((SkillEnum)skillPro.tId)
        {
            case SkillEnum.SKILL_LAO_DANG_YI_ZHUANG:
                Debuger.Log("SKILL_LAO_DANG_YI_ZHUANG");
                fx.obj = laodangyizhuangSprite.gameObject;
                laodangyizhuangSprite.gameObject.SetActive(true);
                persistEffectList.Add(fx);
                break;
            case SkillEnum.SKILL_JIN_ZHONG_ZHAO_1:
            case SkillEnum.SKILL_HU_DUN_FANG_SHEN:
            case SkillEnum.SKILL_JIN_ZHONG_ZHAO:
                Debuger.Log("SKILL_JIN_ZHONG_ZHAO");
                fx.obj = jinZhongZhaoSprite.gameObject;
                jinZhongZhaoSprite.gameObject.SetActive(true);
                persistEffectList.Add(fx);
                break;
            case SkillEnum.SKILL_JIAN_REN_LUAN_WU_1:
            case SkillEnum.SKILL_JIAN_REN_LUAN_WU:
                Debuger.Log("SKILL_JIAN_REN_LUAN_WU" + fx.endRound);
                fx.obj = jianrenluanwuSprite.gameObject;
                jianrenluanwuSprite.gameObject.SetActive(true);
                persistEffectList.Add(fx);
                break;

        }
    }
    void NewRound()
    {
        RemoveOldEffect();
    }
    /// <summary>
    /// Removes the first HU_DUN_FANG_SHEN entry. Its indicator is hidden only if no other entry
    /// with that same skill id remains.
    /// </summary>
    public void RemoveProdect()
    {
        if (persistEffectList == null)
        {
            return;
        }
        var oldObj = persistEffectList.Find(o => o.skill == SkillEnum.SKILL_HU_DUN_FANG_SHEN);
        if (oldObj == null)
        {
            return;
        }
        var skillEnum = oldObj.skill;
        persistEffectList.Remove(oldObj);
        if (!persistEffectList.Exists(o => o.skill == skillEnum))
        {
            oldObj.obj.SetActive(false);
        }
    }

    /// <summary>
    /// An entry expires only when endRound equals the current round exactly, so expiry depends on
    /// newRoundStart firing while Round has that value.
    /// </summary>
    void RemoveOldEffect()
    {
        int currentRound = FightingManager.Instance.Round;
        if (persistEffectList == null)
        {
            return;
        }
        // FindAll returns a separate list, so removing entries from persistEffectList inside the
        // loop does not disturb the iteration.
        var oldObjs = persistEffectList.FindAll(o => o.endRound == currentRound);
        if (oldObjs.Count == 0)
        {
            return;
        }
        foreach (var oldObj in oldObjs)
        {
            var skillEnum = oldObj.skill;
            persistEffectList.Remove(oldObj);
            if (!persistEffectList.Exists(o => o.skill == skillEnum))
            {
                oldObj.obj.SetActive(false);
            }
        }
    }
}
