/*
 * Runs one hero's side of a turn-based battle: its HP, energy, buffs and skill casting, driven by
 * FightingManager events and by coroutines. The public Init places the hero on a three-by-three
 * grid from its seat id, copies both team lists and subscribes to the round-start and camp
 * energy-change events. A normal attack (Fighting) starts FightingApply, which calls the target's
 * BeAttacked after a delay. BeAttacked settles immunity, miss, dodge, block, shield and
 * counterattack, then lowers HP through CostBlood, which handles revive and death. A skill first
 * fills the shared fightTargetInfoList through per-effect builder methods, then plays effects: the
 * effect system calls BeginSkillTakeEffect to apply the queued entries and an end callback
 * (SkillOver or SkillLinkStart) to resume the battle or go on with a skill chain. Update moves the
 * HP and energy bars toward their targets while the flags set by the HeroHp and CurrentEnergyCount
 * setters are on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class HeroFighting : MonoBehaviour
{
    #region UI变量
    /// <summary>
    /// Set by the HeroHp setter. While true, Update moves the HP bar toward HeroHp / totalHp and
    /// clears the flag when the bar arrives. CostBlood clears it on death, so the bar stops where
    /// it is.
    /// </summary>
    private bool updateHpBar;
    private bool updateEnergyBar;
    /// <summary>
    /// Direction of the HP bar animation. CostBlood sets it from the sign of its argument: a
    /// negative cost is a heal, and the bar then grows at 0.3 per second instead of shrinking at
    /// 0.6 per second.
    /// </summary>
    private bool isAddHp;
    /// <summary>
    /// Set in the CurrentEnergyCount setter by comparing the raw new value with the old count
    /// before clamping. Update uses it to pick whether tmpEnergyValue rises or falls.
    /// </summary>
    private bool isAddEnergy;
    /// <summary>
    /// Fraction the energy bar currently shows, kept apart from the UI value so Update can step it
    /// by 0.6 per second toward currentEnergyCount / needEnergy. Init resets it to 0 together with
    /// the bar.
    /// </summary>
    private float tmpEnergyValue = 0;
    /// <summary>
    /// Maximum HP. It is the clamp ceiling in the HeroHp setter and the denominator of the HP bar.
    /// In the boss modes of InitHp, the enemy side takes it from the boss template while heroHp
    /// comes from this hero's own data, so the bar can start part-filled.
    /// </summary>
    private int totalHp;
    /// <summary>
    /// Set to true when this hero attacks, by Fighting or FightingWithSkill. ChangeState clears it
    /// at each round start.
    /// </summary>
    public bool isPassed = false;
    /// <summary>
    /// Raw HP. The HeroHp setter clamps it to [0, TotalHp], and the getter also reports negatives
    /// as 0.
    /// </summary>
    private int heroHp;
    #endregion
    #region 战斗相关变量
    /// <summary>
    /// 复活信息
    /// </summary>
    List<ReviveInfo> reviveInfoList;
    /// <summary>
    /// Active buffs and debuffs. Stat getters fold the matching entries into base values. Entries
    /// whose EndRound equals the current round are purged lazily by GetAllAdditionValue,
    /// IsSkillTurnAtk and ChangeState. The list is created only when Init gets non-null seat data.
    /// </summary>
    public List<Addition> buffAdditionList;

    /// <summary>
    /// Seat number on the team grid. The public Init turns it into x and y, and InitHp uses seatId
    /// - 1 as an index into a boss seat list.
    /// </summary>
    public int seatId;
    /// <summary>
    /// Group of three seats the hero sits in: seats 1-3 give 1, 4-6 give 2, 7-9 give 3. Targeting
    /// uses it for row filters such as FULL_HORIZONTAL and UP_AND_DOWN.
    /// </summary>
    public int x;
    /// <summary>
    /// Position inside the x group, from 1 to 3. FRONT_TO_BACK and BACK_TO_FRONT targeting scan
    /// enemies by this value.
    /// </summary>
    public int y;
    public HeroData heroData;
    public TroopSeatData troopSeatData;
    /// <summary>
    /// 可能需要“配合归驯”新的流程，因此暂时先搞到外面，后面再看增加一个事件链进行部分流程的连接。
    /// </summary>
    public FightingEventHandler tweenerEnd;
    /// <summary>
    /// True while a ready skill is queued by ActiveSkill and waiting to be cast. It is cleared when
    /// the skill is cast, when silence or energy drain hits, or on death. While it is set,
    /// RefreshSkillState shows the ready icon and holds canSkill at false.
    /// </summary>
    public bool isWaitSkill = false;
    /// <summary>
    /// True while a chain of linked skills rolled by SkillLinkInit is running. It switches effect
    /// end callbacks from SkillOver to SkillLinkStart, and it keeps SkillOver from restarting the
    /// battle loop until SkillLinkWaitShow ends the chain.
    /// </summary>
    public bool isSkillLink = false;
    /// <summary>
    /// Computed by SetSkillState and forced false on death or while a skill is queued. GuideShow
    /// reads it to decide whether to show a click tip.
    /// </summary>
    public bool canSkill = false;

    /// <summary>
    /// Backing value for CurrentEnergyCount, kept within 0..needEnergy by the setter's clamp.
    /// </summary>
    private int currentEnergyCount;
    public AdditionData heroAdditionData;
    /// <summary>
    /// Energy a cast costs, taken from the skill's tCostEnergy, or 0 when the hero has no skill.
    /// SetSkillState never marks a zero-cost hero as able to skill.
    /// </summary>
    public int needEnergy;
    private SkillPro mSkillPro;
    /// <summary>
    /// Skill rotation for boss heroes. The skillPro getter returns the entry at bossSkillIndex
    /// instead of mSkillPro.
    /// </summary>
    private List<SkillPro> bossSkillList;
    /// <summary>
    /// Advanced by BeginSkillTakeEffect after each boss skill and wrapped to 0 at the list end. For
    /// example, with three skills the index goes 0, 1, 2, 0.
    /// </summary>
    private int bossSkillIndex;
    public RankerLeader rankerLeader;
    /// <summary>
    /// Extra skills keyed from 1 upward. SkillLinkInit reads the keys 1, 2, 3 in turn to roll a
    /// skill chain.
    /// </summary>
    private Dictionary<int, HeroSkillData> heroSkillDataList;
    /// <summary>
    /// Opposing heroes, copied from FightingManager when Init runs. Later changes to the manager's
    /// lists are not seen here, so every use checks alive itself.
    /// </summary>
    private List<HeroFighting> enemyList;
    /// <summary>
    /// Heroes on this hero's own side, copied the same way as enemyList.
    /// </summary>
    private List<HeroFighting> selfList;
    /// <summary>
    /// Skills of the current chain. Entry 0 is the skill cast first, and the rest are links that
    /// passed their rate roll in SkillLinkInit.
    /// </summary>
    public List<SkillPro> heroSkillLinkList;
    /// <summary>
    /// Queue of pending skill effects for the current cast. The effect builders called from
    /// SkillEffectApply fill it, and SkillEffectAdd or SkillShenYongTuJiEffect consume it.
    /// Conditional ("Second") builders read and change entries queued by earlier effects of the
    /// same skill, so effect order in the skill data matters.
    /// </summary>
    private List<FightTargetInfo> fightTargetInfoList;
    /// <summary>
    /// Index of the next chain skill to cast. It starts at 1 because entry 0 is cast by
    /// FightingWithSkill. SkillLinkFighting post-increments it, and BeginSkillTakeEffect reads
    /// index - 1 as the skill now landing.
    /// </summary>
    public int skillLinkIndex = 1;

    /// <summary>
    /// function use 一般来说只是需要保留前一个战斗对象即可。
    /// </summary>
    private HeroFighting fightingTarget;
    /// <summary>
    /// Round from which the skill may be used again. Init and ClearCD set it to Round - 1 so the
    /// skill is ready at once; a cast sets it to Round + tUseCd. ActiveSkill needs it to be below
    /// the current round, SetSkillState needs it to be at or below.
    /// </summary>
    private int skillCanUseRound;
    /// <summary>
    /// Cleared by CostBlood on death. Targeting, energy getters and skill state all check it.
    /// </summary>
    public bool alive;
    public Camps heroCamps;
    private int heroId;
    /// <summary>
    /// 技能结束调用ChangeState() 的Action.
    /// </summary>
    private System.Action skillEndAction = null,
        skillAttack;
    /// <summary>
    /// Counts effect replays in SkillShenYongTuJi and is reset to 0 after the final replay.
    /// </summary>
    private int shenYongTuJiIndex;
    /// <summary>
    /// Index of the next enemy attack entry that SkillShenYongTuJiEffect strikes. It is reset
    /// together with the queue once every entry has been struck.
    /// </summary>
    private int shenYongTuJiIndex2;
    #endregion

    public int TotalHp
    {
        get
        {
            return totalHp;
        }
    }

    /// <summary>
    /// Turn-order value: the base atkSort plus every AddOrderSort addition, whatever its AddWay.
    /// For example, atkSort 10 with buffs of +3 and -1 gives 12. Unlike GetAllAdditionValue, it
    /// does not purge expired entries first.
    /// </summary>
    public int SortOrder
    {
        get
        {
            List<Addition> additions = buffAdditionList.FindAll(o => o.additionType == AdditionType.AddOrderSort);
            int order = heroAdditionData.atkSort;
            foreach (Addition addition in additions)
            {
                order += (int)addition.Value;
            }
            return order;
        }
    }

    /// <summary>
    /// Looks at the first AddDizzy entry the list yields. The hero is stunned while that entry's
    /// EndRound is later than the current round.
    /// </summary>
    public bool IsDizzy
    {
        get
        {
            Addition addition = buffAdditionList.Find(o => o.additionType == AdditionType.AddDizzy);
            if (addition != null && addition.EndRound > FightingManager.Instance.Round)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Reading the energy of a dead hero also resets the stored count to 0, so a dead hero reports
    /// no energy.
    /// </summary>
    public int CurrentEnergyCount
    {
        get
        {
            if (!alive)
            {
                currentEnergyCount = 0;
            }
            return currentEnergyCount;
        }
        set
        {
            // Compared before clamping, so a raised value counts as a gain even when the clamp
            // leaves the count unchanged.
            isAddEnergy = value > currentEnergyCount;
            // Clamped to the skill cost. For example, with needEnergy 4, setting 6 stores 4 and
            // setting -2 stores 0.
            currentEnergyCount = Mathf.Clamp(value, 0, needEnergy);

            // Reaching full energy plays a sound for the player's side and flashes the UI. This
            // runs on every set that lands on full, so it repeats if energy is set again while
            // full.
            if (currentEnergyCount == needEnergy)
            {
                if (heroCamps == Camps.Self)
                {
                    AudioManager.Instance.PlayAudio((int)AudioClipEnum.BATTLE_FURY_FULL);
                }

                if (rankerLeader != null)
                    rankerLeader.ShowEnergyFull();
            }
            // Starts the Update animation toward the new fraction.
            updateEnergyBar = true;
            rankerLeader.ShowProcessBar();
            // A dead hero keeps no energy, even after the UI work above.
            if (!alive)
            {
                currentEnergyCount = 0;
            }
        }
    }

    /// <summary>
    /// Skill used for the next cast. Boss heroes rotate through bossSkillList, and an empty boss
    /// list means no skill. Other heroes return the skill fixed in Init.
    /// </summary>
    public SkillPro skillPro
    {
        get
        {
            if (heroData.mBossHeroPro != null)
            {
                if (bossSkillList.Count > 0)
                {
                    return bossSkillList[bossSkillIndex];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return mSkillPro;
            }
        }
    }

    /// <summary>
    /// Public set-up entry. With no seat data the hero becomes an inactive, dead placeholder that
    /// keeps its camp but subscribes to nothing and gets no buff list. Otherwise the grid position
    /// and troopSeatData are set before the inner Init runs, because InitHp reads seatId and
    /// GetReviveInfo reads troopSeatData.
    /// </summary>
    public void Init(TroopSeatData troopSeatData, Camps camps)
    {
        // Fetched first because the inner Init and every UI update go through rankerLeader.
        rankerLeader = GetComponent<RankerLeader>();
        if (troopSeatData == null)
        {
            alive = false;
            heroCamps = camps;
            gameObject.SetActive(false);
            return;
        }
        isPassed = false;
        buffAdditionList = new List<Addition>();
        seatId = troopSeatData.tSeatId;
        // Example: seat 5 gives x = 4 / 3 + 1 = 2 and y = 5 - 3 = 2; seat 7 gives x = 3 and y = 1.
        this.x = (seatId - 1) / 3 + 1;
        this.y = seatId - (x - 1) * 3;
        this.troopSeatData = troopSeatData;
        Init(troopSeatData.mHeroData, camps);
        // The two delegates are stored once so the same instances can be handed to the effect
        // system as the attack-landed callback and the skill-finished callback.
        skillAttack = BeginSkillTakeEffect;
        skillEndAction = SkillOver;
        // Subscribed only on this public path, after the inner Init.
        FightingManager.Instance.attackerChange += RefreshCD;
    }

    #region 武将战斗初始化
    /// <summary>
    /// 初始化战斗
    /// </summary>
    /// <param name="heroData"></param>
    private void Init(HeroData heroData, Camps camps)
    {
        // Inner set-up for a real hero. It fixes base stats and camp, builds both team lists,
        // subscribes to events, sets HP, revive data and skill, and resets energy and its bar. It
        // needs rankerLeader, seatId and troopSeatData to be set first.
        this.heroData = heroData;
        this.heroAdditionData = heroData.totalAdditionData;
        // A hero with immunity to bad effects pays for it with a permanent attack cut. For
        // example, immunity 0.2 adds a Proportion AddAtk of 0.8. Its EndRound of int.MaxValue
        // never equals a round number, so no purge removes it.
        if (heroAdditionData.skillImmunityBadEffect > 0)
        {
            Addition additonTmp = new Addition(1 - heroAdditionData.skillImmunityBadEffect, AddWay.Proportion, int.MaxValue, AdditionType.AddAtk);
            buffAdditionList.Add(additonTmp);
            Debuger.Log("免疫所有有害技能，自身攻击力降低：" + heroAdditionData.skillImmunityBadEffect);
        }
        this.heroCamps = camps;
        // One round before the current one, so ActiveSkill's check skillCanUseRound < round passes
        // at once and the skill starts off cooldown.
        skillCanUseRound = FightingManager.Instance.Round - 1;
        fightTargetInfoList = new List<FightTargetInfo>();
        heroSkillLinkList = new List<SkillPro>();
        // ChangeState runs at every round start to clear isPassed and expire buffs.
        FightingManager.Instance.newRoundStart += ChangeState;
        // The camp picks which manager list is the enemy. SetSkillState is tied to that camp's
        // energy-change event so skill readiness is rechecked whenever it fires.
        if (heroCamps == Camps.Self)
        {
            FightingManager.Instance.selfInfo.energyChange += SetSkillState;
            enemyList = new List<HeroFighting>(FightingManager.Instance.enemyHero);
            selfList = new List<HeroFighting>(FightingManager.Instance.selfHero);
        }
        else
        {
            FightingManager.Instance.enemyInfo.energyChange += SetSkillState;
            enemyList = new List<HeroFighting>(FightingManager.Instance.selfHero);
            selfList = new List<HeroFighting>(FightingManager.Instance.enemyHero);
        }
        // Boss heroes take their skills from the boss data and cast them in rotation through the
        // skillPro getter.
        if (heroData.mBossHeroPro != null)
        {
            bossSkillList = heroData.mBossHeroPro.mSkillProList;
        }
        alive = true;
        isWaitSkill = false;
        heroId = heroData.heroPro.tId;
        // Must run after heroCamps is set, because the boss branches of InitHp depend on the camp.
        InitHp();
        Debuger.Log(heroCamps.ToString() + heroData.GetName() + heroData.totalAdditionData.ToString());
        // Reads gems on the seat's equipment, which is why troopSeatData must be assigned before
        // this call.
        reviveInfoList = GetReviveInfo();
        mSkillPro = heroData.GetSkillPro();
        // A hero without a skill can never become ready.
        if (skillPro == null)
        {
            canSkill = false;
        }
        heroSkillDataList = heroData.mHeroSkillDataManager.mHeroSkillDataList;
        skillLinkIndex = 1;
        // Runs before needEnergy is reassigned below, so it sees needEnergy's earlier value.
        SetSkillState();
        if (skillPro == null)
        {
            needEnergy = 0;
        }
        else
        {
            needEnergy = skillPro.tCostEnergy;
        }
        // Energy is reset directly on the backing field, bypassing the setter's sound, UI flash
        // and bar animation. The bar is zeroed by hand below.
        currentEnergyCount = 0;
        rankerLeader.Init(this);
        rankerLeader.stateIconGrid.Init(buffAdditionList);
        rankerLeader.energyBar.value = 0;
        rankerLeader.energyBar.ForceUpdate();
        tmpEnergyValue = 0;
    }

    /// <summary>
    /// Chooses totalHp and starting heroHp by battle mode. Arena and Plunder multiply HP by a
    /// configured multiplier. Boss modes on the enemy side use a boss template's HP as the maximum.
    /// Other cases start at full HP from the hero's own data.
    /// </summary>
    private void InitHp()
    {
        if (GlobalModule.Instance.playerFightingWith == FightingWith.Arena || GlobalModule.Instance.playerFightingWith == FightingWith.Plunder)
        {
            // Example: hp 1000 with a multiplier of 3 gives 3000 for both the maximum and the
            // start.
            totalHp = (int)(heroData.totalAdditionData.hp * Singleton<UserDataManager>.Instance.downLoadDataManager.mFightingValuePowerDic[FightingValuePowerEnum.FIGHTING_HPMULTIPLE].tValue);
            heroHp = totalHp;
        }
        else if (GlobalModule.Instance.playerFightingWith == FightingWith.LeagueBoss)
        {
            if (heroCamps == Camps.Enemy)
            {
                // The boss data lists a hero id per seat, indexed from 0, hence seatId - 1.
                int bossHeroId = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.mLeagueBossPro.mSeatHeroList[seatId - 1];
                // An id of 0 leaves totalHp and heroHp untouched by this branch.
                if (bossHeroId != 0)
                {
                    HeroData bossHeroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[bossHeroId];
                    // The template HP becomes the maximum while heroHp comes from this hero's
                    // data. The bar is set at once instead of being animated. For example, 4000 of
                    // 10000 shows 0.4.
                    totalHp = bossHeroData.tHp;
                    heroHp = heroData.totalAdditionData.hp;
                    rankerLeader.hpBar.value = heroHp * 1f / totalHp;
                    rankerLeader.hpBar.ForceUpdate();
                }
            }
            else
            {
                totalHp = heroData.totalAdditionData.hp;
                heroHp = totalHp;
            }
        }
        else if (GlobalModule.Instance.playerFightingWith == FightingWith.MutiEliteBoss)
        {
            if (heroCamps == Camps.Enemy)
            {
                // Same pattern as the LeagueBoss branch, but the seat list comes from the current
                // team boss.
                TeamBossHp teamBossHp = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetCurBossHp();
                int bossHeroId = teamBossHp.mLeagueBossPro.mSeatHeroList[seatId - 1];
                if (bossHeroId != 0)
                {
                    HeroData bossHeroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[bossHeroId];
                    totalHp = bossHeroData.tHp;
                    heroHp = heroData.totalAdditionData.hp;
                    rankerLeader.hpBar.value = heroHp * 1f / totalHp;
                    rankerLeader.hpBar.ForceUpdate();
                }
            }
            else
            {
                totalHp = heroData.totalAdditionData.hp;
                heroHp = totalHp;
            }
        }
        else if (GlobalModule.Instance.playerFightingWith == FightingWith.Actity)
        {
            if (heroCamps == Camps.Enemy)
            {
                int activityId = Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId;
                ActivityPro activityPro = null;
                // With no entered activity, HP is set here. The lookup below still runs, and its
                // else branch sets the same values again.
                if (activityId == 0)
                {
                    totalHp = heroData.totalAdditionData.hp;
                    heroHp = totalHp;
                }
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList.ContainsKey(activityId))
                {
                    activityPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList[activityId];
                }
                // Only the devil activity type uses the boss template. Unlike the boss branches
                // above, it does not check the seat id for 0 before the lookup.
                if (activityPro != null && activityPro.tType == ActivityTypeEnum.ACTIVITY_TYPE_DEVIL)
                {
                    int bossHeroId = Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro.mSeatHeroList[seatId - 1];
                    HeroData bossHeroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[bossHeroId];
                    totalHp = bossHeroData.tHp;
                    heroHp = heroData.totalAdditionData.hp;
                    rankerLeader.hpBar.value = heroHp * 1f / totalHp;
                    rankerLeader.hpBar.ForceUpdate();
                }
                else
                {
                    totalHp = heroData.totalAdditionData.hp;
                    heroHp = totalHp;
                }
            }
            else
            {
                totalHp = heroData.totalAdditionData.hp;
                heroHp = totalHp;
            }
        }
        else
        {
            totalHp = heroData.totalAdditionData.hp;
            heroHp = totalHp;
        }
    }

    /// <summary>
    /// Setting HP clamps to [0, TotalHp] and starts the bar animation. Overheal stops at TotalHp
    /// and damage stops at 0.
    /// </summary>
    public int HeroHp
    {
        get
        {
            return heroHp < 0 ? 0 : heroHp;
        }
        set
        {
            heroHp = Mathf.Clamp(value, 0, TotalHp);
            updateHpBar = true;
        }
    }

    public int HeroId
    {
        get
        {
            return heroId;
        }
    }

    /// <summary>
    /// Attack used for damage, heals and shields. The base attack is multiplied by the per-round
    /// rate, then by the devil-activity multiplier for the player's side only, then all AddAtk
    /// additions are folded in. Example: atk 100, round rate 1, devilMuti 2 and one Proportion 1.2
    /// buff give 240.
    /// </summary>
    private int FinalAtk
    {
        get
        {
            int value = heroAdditionData.atk * FightingManager.Instance.RoundAddAtkRate();
            int actInfo = Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId;
            ActivityPro activityPro = null;
            // The enemy side and battles outside an activity skip the activity lookup.
            if (actInfo == 0 || heroCamps == Camps.Enemy)
            {
                return GetAllAdditionValue(value, AdditionType.AddAtk);
            }
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList.ContainsKey(actInfo))
            {
                activityPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList[actInfo];
            }
            else
            {
                // An unknown activity id is logged and the attack is used without the activity
                // multiplier.
                Debuger.LogError("SendWinOrLoseToServer activityPro not found, activityProId = " + actInfo);
                return GetAllAdditionValue(value, AdditionType.AddAtk);
            }
            // The multiplier is applied before the buffs, so Proportion buffs scale the multiplied
            // value while Add buffs are added unscaled.
            if (activityPro.tType == ActivityTypeEnum.ACTIVITY_TYPE_DEVIL)
            {
                value *= GlobalModule.Instance.devilMuti;
            }
            int forFinal = GetAllAdditionValue(value, AdditionType.AddAtk); ;
            return forFinal;
        }
    }

    /// <summary>
    /// Defence with every AddDefend addition applied. For example, defend 100 with a Proportion 0.8
    /// debuff gives 80.
    /// </summary>
    private int FinalDefend
    {
        get
        {
            int value = GetAllAdditionValue(heroAdditionData.defend, AdditionType.AddDefend);
            return value;
        }
    }
    #endregion

    #region 战斗相关
    /// <summary>
    /// 普通战斗
    /// </summary>
    /// <param name="target">防守方</param>
    public void Fighting(HeroFighting target)
    {
        // Kept so skill routines such as SkillFubingFighting know whom to move toward.
        fightingTarget = target;
        isPassed = true;

        AttackInfo attackInfo = new AttackInfo();
        attackInfo.attackType = AttackType.GENERALATK;
        attackInfo.attacker = this;
        // Hit is rolled now from the attacker's hit rate. Crit is rolled later, in the target's
        // BeAttacked from the attacker's crit rate, once the damage lands.
        attackInfo.isHit = IsHit();
        // Attack is captured now. FightingApply recomputes FinalAtk after its delay for lifesteal,
        // so buffs that change in between affect only the heal.
        attackInfo.AttackValue = FinalAtk;

        // Damage arrives after a delay in the coroutine, while the code below runs at once.
        StartCoroutine(FightingApply(target, attackInfo));

        // Each normal attack gives the attacker one energy, up to the skill cost.
        if (CurrentEnergyCount < needEnergy)
        {
            CurrentEnergyCount++;
        }

        // The enemy side and auto battles queue the skill as soon as it is ready; the player's
        // side otherwise waits for OnClick.
        if (heroCamps == Camps.Enemy || FightingManager.Instance.isAutoFighting)
        {
            ActiveSkill();
        }

        // Troop types outside the three listed keep the base sound id.
        AudioClipEnum clipId = AudioClipEnum.AUDIO_BASE;
        switch (heroData.mRankerPro.tRankerType)
        {
            case RankerTypeEnum.RANKER_TYPE_BOWS:
                clipId = attackInfo.isCrit ? AudioClipEnum.GONG_GBAOJI : AudioClipEnum.GONG_G;
                break;
            case RankerTypeEnum.RANKER_TYPE_GUN:
                clipId = attackInfo.isCrit ? AudioClipEnum.BU_GBAOJI : AudioClipEnum.BU_G;
                break;
            case RankerTypeEnum.RANKER_TYPE_HORSE:
                clipId = attackInfo.isCrit ? AudioClipEnum.QI_GBAOJI : AudioClipEnum.QI_G;
                break;
        }
        AudioManager.Instance.AtkSound(clipId);
    }

    /// <summary>
    /// Waits for the attack animation, then applies lifesteal and damage. Archers wait for the move
    /// time plus the fight time, and other troops wait half the fight time.
    /// </summary>
    IEnumerator FightingApply(HeroFighting target, AttackInfo attackInfo)
    {
        if (heroData.mRankerPro.tRankerType == RankerTypeEnum.RANKER_TYPE_BOWS)
        {
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME) + FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));
        }
        else
        {
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME) / 2f);
        }
        // Lifesteal is a fraction of attack, truncated. For example, FinalAtk 200 with suckBlood
        // 0.1 heals 20. It heals before the target's BeAttacked, so it is gained even if that
        // attack then misses or is dodged.
        int suckBlood = (int)(FinalAtk * heroAdditionData.suckBlood);
        if (suckBlood > 0)
        {
            BeAddHp(suckBlood, false);
        }
        target.BeAttacked(attackInfo);
    }
    
    /// <summary>
    /// 技能战斗
    /// </summary>
    /// <param name="target">防守方</param>
    public void FightingWithSkill(HeroFighting target)
    {
        // Starts a skill cast: cooldown and energy are spent first, then the chain is rolled and
        // effects are built and played. The battle resumes only when the effect's end callback
        // fires.
        AudioManager.Instance.HeroSpeak(heroData.heroPro);
        isPassed = true;
        // Example: cast in round 3 with tUseCd 2 sets the limit to 5. ActiveSkill can then queue
        // it again from round 6.
        skillCanUseRound = FightingManager.Instance.Round + skillPro.tUseCd;
        fightingTarget = target;
        // Spending all energy goes through the setter, so the bar animates down and dead checks
        // apply.
        CurrentEnergyCount = 0;
        isWaitSkill = false;

        rankerLeader.skillReady.gameObject.SetActive(false);

        // Recomputed after the energy reset, which leaves canSkill false.
        SetSkillState();

        AttackInfo attackInfo = new AttackInfo();
        attackInfo.attackType = AttackType.SKILLATK;
        attackInfo.attacker = this;
        // Skill attacks skip the hit roll. Only the target's immunity buffs can stop them.
        attackInfo.isHit = true;

        // A new chain is rolled only when none is running. When one is, this call only updates
        // cooldown, energy and state.
        if (!isSkillLink)
        {
            SkillLinkInit();
            StartCoroutine(SkillEffectApply(target, skillPro, attackInfo));
        }
    }
    /// <summary>
    /// Callback handed to the chain display. It casts the next linked skill at a target chosen by
    /// FightingManager. Post-increment: with chain [A, B, C] and index 1, it casts B and leaves the
    /// index at 2, so BeginSkillTakeEffect reads entry 1 = B.
    /// </summary>
    private void SkillLinkFighting()
    {
        AttackInfo attackInfo = new AttackInfo();
        attackInfo.attackType = AttackType.SKILLATK;
        attackInfo.attacker = this;
        attackInfo.isHit = true;
        SkillPro skillProTmp = heroSkillLinkList[skillLinkIndex++];
        HeroFighting target = FightingManager.Instance.GetTarget(this);
        StartCoroutine(SkillEffectApply(target, skillProTmp, attackInfo));
    }
    /// <summary>
    /// Runs between chain links. It waits twice the come-out time, then ends the battle flow if a
    /// side has won, closes the chain when the hero died or no links are left, or shows the next
    /// link's display.
    /// </summary>
    IEnumerator SkillLinkWaitShow()
    {
        FightingManager.Instance.heroTexManager.HideSkill();
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_COMEOUT_WAITTIME) * 2);
        if (FightingManager.Instance.WinOrLose())
        {
            // Stops every coroutine on this component, this one included, so nothing more of the
            // chain plays after the battle is decided.
            StopAllCoroutines();
            yield break;
        }
        // Closing a chain clears the link state and releases the battle lock so FightingManager
        // continues with the next attacker.
        if (!alive || skillLinkIndex >= heroSkillLinkList.Count)
        {
            isSkillLink = false;
            heroSkillLinkList.Clear();
            FightingManager.Instance.isInFighting = false;
            FightingManager.Instance.BeginFighting();
        }
        else
        {
            AudioManager.Instance.HeroSpeak(heroData.heroPro);
            FightingManager.Instance.skillLinkShowManger.gameObject.SetActive(true);
              
            // The display receives SkillLinkFighting and uses it to cast the next link.
            FightingManager.Instance.skillLinkShowManger.Init(heroData.GetName().Trim(), heroData.GetImg().Trim(), skillLinkIndex, heroSkillLinkList, heroCamps == Camps.Self, SkillLinkFighting);
        }
    }
    /// <summary>
    /// 显示技能连携状态等等
    /// </summary>
    private void SkillLinkStart()
    {
        // End callback used while a chain runs. It schedules the next link and restores the
        // background colour that CreateEffect tinted.
        StartCoroutine(SkillLinkWaitShow());
        FightingManager.Instance.bgDownTex.color = Color.white;
    }

    /// <summary>
    /// 技能战斗开始
    /// </summary>
    IEnumerator SkillEffectApply(HeroFighting target, SkillPro mSkillPro, AttackInfo attackInfo)
    {
        // Builds the cast's effect queue, then plays its presentation. Each effect in the skill
        // data goes through a type-specific builder.
        Debuger.Log("SkillEffectApply"+target.heroData.GetName()+Time.time);
        // Captured once so every duration in this cast ends at the same round: EndRound =
        // currentRound + tRoundNum.
        int currentRound = FightingManager.Instance.Round;
        this.fightingTarget = target;
        // Effects are processed in data order. Those with tIsIf false go to a First builder that
        // picks targets and queues entries. Those with tIsIf true go to a Second builder that adds
        // bonuses to, or extends from, entries queued earlier. So a conditional effect placed
        // before its base effect finds an empty or partial queue.
        foreach (SkillEffectPro item in mSkillPro.skillEffectList)
        {
            switch (item.tEffectType)
            {
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK:
                    if (!item.tIsIf)
                    {
                        SkillAddAtkInFirst(target, item, mSkillPro, attackInfo,  currentRound);
                    }
                    else
                    {
                        SkillAddAtkInSecond(target, item, mSkillPro, attackInfo, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_HP:
                    if (!item.tIsIf)
                    {
                        AddHpInFirst(item, mSkillPro, attackInfo);
                    }
                    else
                    {
                        AddHpSecond(item, mSkillPro, attackInfo);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_DEFENED:
                    if (!item.tIsIf)
                    {
                        AddDefendFirst(item, mSkillPro, attackInfo, currentRound);
                    }
                    else
                    {
                        AddDefendSecond(item, mSkillPro, attackInfo, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_DIZZY:
                    if (!item.tIsIf)
                    {
                        SkillDizzyFirst(target, item, mSkillPro, currentRound);
                    }
                    else
                    {
                        SkillDizzySecond(target, item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_GOOD_BUFF:
                    if (item.tIsIf)
                    {
                        ClearGoodBuffSecond(target, item, mSkillPro, currentRound);
                    }
                    else
                    {
                        ClearGoodBuffFirst();
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_CD:
                    if (!item.tIsIf)
                    {
                        ClearCDFirst();
                    }
                    else
                    {
                        ClearCDSecond(target, item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_SUB_ATK:
                    if (item.tIsIf)
                    {
                        SkillSubAtkSecond(target, item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_DEFFEND_SKILL:
                    SkillDeffendSkill(item, mSkillPro, currentRound);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_HARMFUL_BUFF:
                    if (item.tIsIf)
                    {
                        SkillClearHarmfulBuffSecond(item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_SKILL_CRIT:
                    if (item.tIsIf)
                    {
                        SkillAddSkillCritRateSecond(item, mSkillPro, currentRound);
                    }
                    else
                    {
                        SkillAddSkillCritRateFirst(target, item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_SKILL_LINK:
                    if (!item.tIsIf)
                    {
                        SkillAddSkillLinkRateFirst(item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_AVOID:
                    if (!item.tIsIf)
                    {
                        SkillAddAvoidFirst(target, item, mSkillPro, currentRound);
                    }
                    else
                    {
                        SkillAddAvoidSecond(item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_CRIT:
                    if (!item.tIsIf)
                    {
                        SkillAddCritFirst(target, item, mSkillPro, currentRound);
                    }
                    else
                    {
                        SkillAddCritSecond(target, item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_ORDER:
                    if (!item.tIsIf)
                    {
                        SkillAddOrderFirst(target, item, mSkillPro, currentRound);
                    }
                    else
                    {
                        SkillAddOrderSecond(item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_BLOCK:
                    if (!item.tIsIf)
                    {
                        SkillAddBlockFirst(target, item, mSkillPro, currentRound);
                    }
                    else
                    {
                        SkillAddBlockSecond(item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_TURN_ATK:
                    if (!item.tIsIf)
                    {
                        SkillAddTurnAtkFirst(target, item, mSkillPro, currentRound);
                    }
                    else
                    {
                        SkillAddTurnAtkSecond(item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_SLIENCE:
                    if (!item.tIsIf)
                    {
                        SkillSlienceFirst(target, item, mSkillPro, currentRound);
                    }
                    else
                    {
                        SkillSlienceSecond(item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_COST_ENERGY:
                    if (item.tIsIf)
                    {
                        SkillCostEnergySecond(target, item, mSkillPro, currentRound);
                    }
                    else
                    {
                        SkillCostEnergyFirst(target, item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_COST_DEFEND:
                    if (item.tIsIf)
                    {
                        SkillCostDefendSecound(item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_SUCK_BLOOD:
                    if (!item.tIsIf)
                    {
                        SuckBloodFirst(item, mSkillPro, attackInfo);
                    }
                    else
                    {
                        SuckBloodSecond(item, mSkillPro, attackInfo);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_HIT_RATE:
                    if (!item.tIsIf)
                    {
                        SkillAddHitRateFirst(target, item, mSkillPro, currentRound);
                    }
                    else
                    {
                        SkillAddHitRateSecond(target, item, mSkillPro, currentRound);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_DEFINE_NORMAL_ATK:
                    SkillDeffendNormaAtk(item, mSkillPro, currentRound);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_PROTECT:
                    SkillAddProtectFirst(item, mSkillPro, currentRound);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_COSTBLOOD:
                    if (!item.tIsIf)
                    {
                        SkillCostHpFirst(target, item, mSkillPro, attackInfo, currentRound);
                    }
                    break;
                default:
                    Debuger.LogError("undefined effectTypeEnum" + item.tEffectType);
                    break;
            }
        }

        // Orders the queue by effect type, highest first, which is the order SkillEffectAdd
        // applies them in. List.Sort is not stable, so entries of the same type may change
        // relative order.
        fightTargetInfoList.Sort((a, b) => b.effectTypeEnum.CompareTo(a.effectTypeEnum));
        // Picks which heroes the portrait shows beside the caster. The listed support skills pass
        // the target argument, and the rest pass the opposing-side heroes found in the queue.
        switch ((SkillEnum)mSkillPro.tId)
        {
            case SkillEnum.SKILL_QUAN_JUN_QIANG_HUA:
            case SkillEnum.SKILL_QUAN_JUN_FANG_YU:
            case SkillEnum.SKILL_QUAN_JUN_SHAN_BI:
            case SkillEnum.SKILL_QUAN_JUN_BAO_JI:
            case SkillEnum.SKILL_BING_GUI_SHEN_SU:
            case SkillEnum.SKILL_QUAN_JUN_GE_DANG:
            case SkillEnum.SKILL_LAO_DANG_YI_ZHUANG:
            case SkillEnum.SKILL_JIN_ZHONG_ZHAO:
            case SkillEnum.SKILL_JIAN_REN_LUAN_WU:
            case SkillEnum.SKILL_SHENG_LIAO_1:
            case SkillEnum.SKILL_HUI_CHUN_SHU_1:
            case SkillEnum.SKILL_JIN_JI_ZHI_LIAO:
            case SkillEnum.SKILL_HUANG_TING_MI_SHU:
            case SkillEnum.SKILL_LIAN_HUAN_JI:
            case SkillEnum.SKILL_QUN_TI_ZHI_LIAO:
            case SkillEnum.SKILL_TIAN_SHI_JIANG_LIN:
            case SkillEnum.SKILL_QUN_LIAO_LUAN_WU_1:
            case SkillEnum.SKILL_ZHI_LIAO:
            case SkillEnum.SKILL_HUI_CHUN_SHU:
            case SkillEnum.SKILL_SHENG_LIAO:
            case SkillEnum.SKILL_QUN_LIAO:
            case SkillEnum.SKILL_QUN_LIAO_LUAN_WU:
            case SkillEnum.SKILL_QUN_TI_SHENG_LIAO:
            case SkillEnum.SKILL_CHI_XU_ZHI_LIAO:
            case SkillEnum.SKILL_LIAN_SUO_QUN_LIAO:
                FightingManager.Instance.heroTexManager.ShowHero(this, target);
                break;
            case SkillEnum.SKILL_DA_TU_JI:
                FightingManager.Instance.heroTexManager.ShowHero(this, GetTargetHero(heroCamps == Camps.Self ? Camps.Enemy : Camps.Self));
                break;
            default:
                FightingManager.Instance.heroTexManager.ShowHero(this, GetTargetHero(heroCamps == Camps.Self ? Camps.Enemy : Camps.Self));
                break;
        }

        #region 技能持续时间控制 
        // Timing: portrait come-out, then the skill show coroutine, then the background and name
        // waits, and only then the effect that lands the hits.
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_COMEOUT_WAITTIME));
        StartCoroutine(FightingManager.Instance.heroTexManager.ShowSkill(this));
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.SKILL_BACKGROUND_WAIT_TIME) + FightingManager.GetWaitTime(FightingTimeTypeEnum.SKILL_NAME_SHOW_WAIT_TIME));
        switch ((SkillEnum)mSkillPro.tId)
        {
            case SkillEnum.SKILL_SHEN_YONG_TU_JI_1:
            case SkillEnum.SKILL_LIAN_NU_QI_SHE_1:
            case SkillEnum.SKILL_HAI_ZEI_ZHI_NV:
            case SkillEnum.SKILL_SHEN_YONG_TU_JI:
                // These skills strike repeatedly, once per queued enemy attack entry, through
                // SkillShenYongTuJi.
                StartCoroutine(SkillShenYongTuJi(mSkillPro));
                break;
            case SkillEnum.SKILL_DA_TU_JI:
                if (!isSkillLink)
                {
                    CreateEffect(mSkillPro, skillEndAction, skillAttack);
                }
                else
                {
                    //如果连携则光环等效果只显示一次
                    CreateEffect(mSkillPro, SkillLinkStart, skillAttack);
                }
                break;
            case SkillEnum.SKILL_FU_BING:
            case SkillEnum.SKILL_FU_JI:
                if (!isSkillLink)
                {
                    CreateEffect(mSkillPro, skillEndAction, skillAttack);
                }
                else
                {
                    CreateEffect(mSkillPro, SkillLinkStart, skillAttack);
                }
                // Runs the move-and-strike animation beside the effect; it ends on its own and
                // does not resume the battle.
                StartCoroutine(SkillFubingFighting());
                break;
            case SkillEnum.SKILL_QUAN_JUN_CHEN_MO:
                if (!isSkillLink)
                {
                    CreateEffectQunTiChenMo(target, mSkillPro, skillEndAction, skillAttack);
                }
                else
                {
                    CreateEffectQunTiChenMo(target, mSkillPro, SkillLinkStart, skillAttack);
                }
                break;
            case SkillEnum.SKILL_SHUANG_BEI_FENG_HUAN:
                // After the effect, one extra normal attack runs, and SkillAddNormalAtk itself
                // picks the chain or normal end step.
                CreateEffect(mSkillPro, () => StartCoroutine(SkillAddNormalAtk(this, target)), skillAttack);
                break;
            default:
                if (!isSkillLink)
                {
                    CreateEffect(mSkillPro, skillEndAction, skillAttack);
                }
                else
                {
                    CreateEffect(mSkillPro, SkillLinkStart, skillAttack);
                }
                break;
        }
        #endregion
    }

    /// <summary>
    /// Plays two effects from this skill's first two timing entries. The first covers every queued
    /// opposing target and carries both callbacks; the second covers only the main target and
    /// carries none, so the callbacks fire once.
    /// </summary>
    private void CreateEffectQunTiChenMo(HeroFighting target, SkillPro mSkillPro, Action endCallBack, System.Action skillAttack)
    {
        List<HeroFighting> targetList = GetTargetHero(heroCamps == Camps.Self ? Camps.Enemy : Camps.Self);
        EffectManager.instance.CreateEffect(mSkillPro.skillTimeProList[0].tSkillId,
                                        rankerLeader.transform.position,
                                        GetTargetPosList(targetList),
                                        heroCamps == Camps.Enemy,
                                        endCallBack,
                                        skillAttack,true);
        EffectManager.instance.CreateEffect(mSkillPro.skillTimeProList[1].tSkillId,
                                        rankerLeader.transform.position,
                                        GetTargetPosList(new List<HeroFighting>() { target }),
                                        heroCamps == Camps.Enemy,
                                        null,
                                        null,true);
    }

    /// <summary>
    /// Shows particles by default.
    /// </summary>
    private void CreateEffect(SkillPro mSkillPro, Action endCallBack, System.Action skillAttack)
    {
        CreateEffect(mSkillPro, endCallBack, skillAttack, true);
    }

    /// <summary>
    /// Plays one effect per timing entry of the skill. Only the first entry that finds targets
    /// receives the end and attack callbacks; later entries get null, so each callback fires once
    /// per call.
    /// </summary>
    private void CreateEffect(SkillPro mSkillPro, Action endCallBack, System.Action skillAttack, bool isShow)
    {
        // Tints the background while effects show. SkillOver and SkillLinkStart set it back to
        // white.
        if (FightingManager.Instance.isShowSkillEffect)
        {
            FightingManager.Instance.bgDownTex.color = new Color(101 / 255.0f, 101 / 255.0f, 101 / 255.0f);
        }
        Action callBack = endCallBack;
        System.Action effectAttack = skillAttack;
        bool isShowParticle = true;
        for (int i = 0; i < mSkillPro.skillTimeProList.Count; i++)
        {
            List<HeroFighting> targetList = new List<HeroFighting>();
            // The listed support show ids target the caster's own camp without particles. All
            // others target the opposing camp with particles.
            switch ((SkillShowEnum)mSkillPro.skillTimeProList[i].tSkillId)
            {
                case SkillShowEnum.SKILL_QUAN_JUN_QIANG_HUA:
                case SkillShowEnum.SKILL_QUAN_JUN_FANG_YU:
                case SkillShowEnum.SKILL_QUAN_JUN_SHAN_BI:
                case SkillShowEnum.SKILL_QUAN_JUN_BAO_JI:
                case SkillShowEnum.SKILL_BING_GUI_SHEN_SU:
                case SkillShowEnum.SKILL_QUAN_JUN_GE_DANG:
                case SkillShowEnum.SKILL_LAO_DANG_YI_ZHUANG:
                case SkillShowEnum.SKILL_JIN_ZHONG_ZHAO:
                case SkillShowEnum.SKILL_JIAN_REN_LUAN_WU:
                case SkillShowEnum.SKILL_ZHI_LIAO_OLD:
                case SkillShowEnum.SKILL_QUN_LIAO_OLD:
                case SkillShowEnum.SKILL_ZHI_LIAO:
                case SkillShowEnum.SKILL_HUI_CHUN_SHU:
                case SkillShowEnum.SKILL_SHENG_LIAO:
                case SkillShowEnum.SKILL_QUN_LIAO:
                case SkillShowEnum.SKILL_QUN_LIAO_LUAN_WU:
                case SkillShowEnum.SKILL_QUN_TI_SHENG_LIAO:
                    // Targets come from the queued entries, limited to alive heroes of the camp
                    // and sorted by seat.
                    targetList = GetTargetHero(heroCamps);
                    isShowParticle = false;
                    break;
                default:
                    targetList = GetTargetHero(heroCamps == Camps.Self ? Camps.Enemy : Camps.Self);
                    isShowParticle = true;
                    break;
            }
            // A timing entry with no targets plays nothing and passes its callbacks on to the next
            // entry.
            if (targetList.Count > 0)
            {
                EffectManager.instance.CreateEffect(mSkillPro.skillTimeProList[i].tSkillId,
                                    rankerLeader.transform.position,
                                    GetTargetPosList(targetList),
                                    heroCamps == Camps.Enemy,
                                    callBack,
                                    effectAttack,isShow&&isShowParticle);
                callBack = null;
                effectAttack = null;
            }
        }
    }

    /// <summary>
    /// Repeated-strike driver. It first applies every non-attack entry at once, then replays the
    /// effect once per queued enemy attack entry, spaced by a delay. Trace with 3 entries: calls 1
    /// and 2 replay with no end callback, the first using skillAttack and the second
    /// SkillShenYongTuJiEffect, and call 3 resets the counter and plays the final effect with the
    /// end callback.
    /// </summary>
    IEnumerator SkillShenYongTuJi(SkillPro mSkillPro)
    {
        // Buffs, heals and similar entries are taken out of the queue so only enemy attack entries
        // are left for the per-hit callbacks.
        List<FightTargetInfo> effect = fightTargetInfoList.FindAll(o => !(o.effectTypeEnum == SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK));
        foreach (FightTargetInfo tmpInfo in effect)
        {
            fightTargetInfoList.Remove(tmpInfo);
        }
        if (effect.Count != 0)
        {
            SkillEffectAdd(effect);
        }
        List<FightTargetInfo> tmp = fightTargetInfoList.FindAll(o => o.effectTypeEnum == SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK && !(o.heroFighting.heroCamps == heroCamps));
        // Post-increment compares the count before this call with count - 1. With 0 or 1 enemy
        // entries the test fails at once and a single final play follows.
        if (shenYongTuJiIndex++ < tmp.Count - 1)
        {
            if (shenYongTuJiIndex == 1)
            {
                // The first replay uses BeginSkillTakeEffect, which also adds the persistent
                // effect, reacts the portrait and advances a boss rotation; later replays only
                // strike.
                CreateEffect(mSkillPro, null, skillAttack, false);
            }
            else
            {
                CreateEffect(mSkillPro, null, SkillShenYongTuJiEffect, false);
            }
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.SKILL_SHEN_YONG_TU_JI_DELAY_TIME));
            StartCoroutine(SkillShenYongTuJi(mSkillPro));
        }
        else
        {
            shenYongTuJiIndex = 0;
            if (!isSkillLink)
            {
                CreateEffect(mSkillPro, skillEndAction, SkillShenYongTuJiEffect);
            }
            else
            {
                CreateEffect(mSkillPro, SkillLinkStart, SkillShenYongTuJiEffect);
            }
        }
    }

    /// <summary>
    /// 附加一次普攻
    /// </summary>
    /// <param name="attacker"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    IEnumerator SkillAddNormalAtk(HeroFighting attacker, HeroFighting target)
    {
        // If either side died before the extra attack, it goes straight to the next step.
        if (!target.alive || !attacker.alive)
        {
            if (isSkillLink)
            {
                GuideShow(attacker, target, SkillLinkStart);
            }
            else
            {
                GuideShow(attacker, target, skillEndAction);
            }
            yield break;
        }
        // Moves the attacker toward the target over the standard move time.
        attacker.rankerLeader.MovePosition(target.rankerLeader, FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));
        // Archers start Fighting before waiting, because FightingApply already delays their damage
        // by the move time plus the fight time. Melee troops call it only after arriving, and
        // FightingApply then waits half a fight time.
        if (attacker.heroData.mRankerPro.tRankerType == RankerTypeEnum.RANKER_TYPE_BOWS)
        {
            //射击
            attacker.Fighting(target);

            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));

            attacker.rankerLeader.StartFighting();
            target.rankerLeader.BeAttacked();
            FightingManager.Instance.row.gameObject.SetActive(false);
            attacker.rankerLeader.FightingOver();
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));
            attacker.rankerLeader.MoveBackOver();
        }
        else
        {
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));
            attacker.rankerLeader.StartFighting();
            attacker.Fighting(target);
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME) / 2);
            target.rankerLeader.BeAttacked();
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME) / 2);
            attacker.rankerLeader.FightingOver();
            FightingManager.Instance.row.gameObject.SetActive(false);
            yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVE_BACK_TIME));
            attacker.rankerLeader.MoveBackOver();
        }
        // Fighting also gave energy and may have queued a skill; the chain or battle continues
        // through GuideShow either way.
        if (isSkillLink)
        {
            GuideShow(attacker, target, SkillLinkStart);
        }
        else
        {
            GuideShow(attacker, target, skillEndAction);
        }
    }

    /// <summary>
    /// Chooses the player-side hero of the pair. In guide battles, when that hero can skill, a
    /// click tip is shown and the next step waits for it; if no tip is shown, the next step runs at
    /// once. In level battles a tip may show, but the battle continues at once.
    /// </summary>
    private void GuideShow(HeroFighting attacker, HeroFighting target, System.Action nextAction)
    {
        HeroFighting guideShow = null;
        if (attacker.heroCamps == Camps.Self)
        {
            guideShow = attacker;
        }
        else
        {
            guideShow = target;
        }
        if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
        {
            if (guideShow.canSkill)
            {
                //专属技能引导
                if (!LeadHelper.Instance.ShowClickTip(GlobalModule.Instance.currentGate, guideShow.gameObject, nextAction))
                {
                    nextAction();
                }
            }
            else
            {
                nextAction();
            }
        }
        else if (GlobalModule.Instance.playerFightingWith == FightingWith.Level)
        {
            if (guideShow.canSkill)
            {
                //专属技能演示
                LeadHelper.Instance.ShowClickTip(GlobalModule.Instance.currentGate, guideShow.gameObject, null);
            }
            nextAction();
        }
        else
        {
            nextAction();
        }
    }

    /// <summary>
    /// 副兵附加攻击
    /// </summary>
    IEnumerator SkillFubingFighting()
    {
        
        // The three timings come from the skill timing table entry 2003: wait before moving, move
        // duration, then walk-animation time before returning.
        float time1 = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillTimePro[2003].tPreTime;
        yield return new WaitForSeconds(time1);
        float time2 = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillTimePro[2003].tTime0Wait;
        // Moves to fightingTarget, which SkillEffectApply set for this cast.
        rankerLeader.MovePosition(fightingTarget.rankerLeader, time2);
        yield return new WaitForSeconds(time2);
        rankerLeader.PlayAnimation(heroData.mRankerPro.tImg + "_Walk");
        float time3 = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillTimePro[2003].tTime2;
        yield return new WaitForSeconds(time3);
        rankerLeader.FightingOver();
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_MOVE_BACK_TIME));
        rankerLeader.MoveBackOver();
    }
    /// <summary>
    /// Rolls the skill chain. The list starts with the current skill, then the keys 1, 2, ... are
    /// tried in order, each needing its own rate roll. The first missing key, null skill or failed
    /// roll stops the chain, so links are consecutive. Example: link 1 passes at 30% and link 2
    /// fails at 20%, so the chain is [skill, link 1].
    /// </summary>
    private void SkillLinkInit()
    {
        heroSkillLinkList.Clear();
        heroSkillLinkList.Add(skillPro);
        // The loop bound is Count + 1 because keys start at 1.
        for (int i = 1; i < heroSkillDataList.Count + 1; i++)
        {
            if (heroSkillDataList.ContainsKey(i) && heroSkillDataList[i].mSkillPro != null)
            {
                // The stored rate is scaled by 0.1 into a percent for GetRageValue. For example,
                // 300 becomes a 30% chance.
                bool temp = GetRageValue((int)(heroSkillDataList[i].GetRate() * 0.1f));

                if (temp)
                {
                    // Set only when at least one link passes, so a lone skill keeps the normal end
                    // path.
                    isSkillLink = true;
                    SkillPro skill = heroSkillDataList[i].mSkillPro;
                    heroSkillLinkList.Add(skill);
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        // Reset so the first link cast is entry 1.
        skillLinkIndex = 1;
    }

    /// <summary>
    /// 受到攻击
    /// </summary>
    /// <param name="attackInfo">攻击信息</param>
    public void BeAttacked(AttackInfo attackInfo)
    {
        // Non-skill hits: normal attacks and both kinds of counter.
        if (attackInfo.attackType != AttackType.SKILLATK)
        {
            // An AddNormalAtk buff blocks every non-skill hit and shows a label instead of damage.
            // The crit roll above still runs first.
            Addition additionTemp = buffAdditionList.Find(o => o.additionType == AdditionType.AddNormalAtk);
            if (attackInfo.attackType != AttackType.TURNATK && attackInfo.attackType != AttackType.SKILLTURNATK)
            {
                // Counters never roll crit; they keep the false that TurnAtk and SkillTurnAtk set.
                attackInfo.isCrit = attackInfo.attacker.IsCrit();
            }

            if (additionTemp != null)
            {
                ShowHpLabel("/my", ShowTextType.HP_ADD);
                return;
            }
            // Miss was already decided by the attacker in Fighting. Counters arrive with isHit
            // true.
            if (!attackInfo.isHit)
            {
                UnHited();
                return;
            }
            // Dodge chance = own avoid rate + 100 - attacker's hit rate. For example, avoid 10
            // against hit 95 gives a 15% chance.
            if (IsAvoid(attackInfo.attacker.HitRate()))
            {
                Avoid();
                return;
            }
            // A landed hit that is not a counter gives the defender one energy, up to its skill
            // cost.
            if (attackInfo.attackType != AttackType.TURNATK && attackInfo.attackType != AttackType.SKILLTURNATK)
            {
                if (CurrentEnergyCount < needEnergy)
                    CurrentEnergyCount++;
            }
        }
        else
        {
            // Skill hits always play the hit reaction, roll skill crit, and are fully blocked by
            // an AddSkillDefend buff.
            rankerLeader.BeAttacked();
            Addition additionTemp = buffAdditionList.Find(o => o.additionType == AdditionType.AddSkillDefend);
            attackInfo.isCrit = attackInfo.attacker.IsSkillCrit();
            if (additionTemp != null)
            {
                ShowHpLabel("/my", ShowTextType.HP_ADD);
                return;
            }
        }

        // Only a first-hand attack triggers a counter, so two heroes cannot bounce counters back
        // and forth. The counter is resolved on the attacker before this hero takes its own
        // damage.
        if (attackInfo.attackType != AttackType.TURNATK && attackInfo.attackType != AttackType.SKILLTURNATK)
        {
            if (IsTurnAtk())
            {
                TurnAtk(attackInfo);
            }
            else if (IsSkillTurnAtk())
            {
                SkillTurnAtk(attackInfo);
            }
        }

        int tmpAttackValue = attackInfo.AttackValue;
        // Damage formula: atk * (1 - def/(def+atk)) - minHurt. Example: atk 100, def 100 gives 100
        // * 0.5 = 50, minus minHurt. The result is clamped at 0, so a large minHurt cannot turn
        // the hit into healing through CostBlood.
        int tmpHitValue = Mathf.Max(0, (int)((1 - ((float)FinalDefend / (float)(FinalDefend + tmpAttackValue))) * tmpAttackValue) - heroAdditionData.minHurt);
        // Blocking halves damage with integer division, so 51 becomes 25.
        bool isBlockRate = IsBlockRate();
        if (isBlockRate)
        {
            tmpHitValue /= 2;
        }
        Addition protectAddition = buffAdditionList.Find(o => o.additionType == AdditionType.AddProtect);
        if (protectAddition != null)
        {
            // The shield absorbs damage first. Value drops by the hit, and the remaining damage is
            // the part the shield could not cover, clamped to [0, hit]. Example: shield 30, hit 50
            // gives Value -20 and damage clamp(20, 0, 50) = 20.
            protectAddition.Value -= tmpHitValue;
            tmpHitValue = Mathf.Clamp(-(int)protectAddition.Value, 0, tmpHitValue);
            // A used-up shield is removed with its icon. BeAddBuff keeps at most one shield per
            // hero.
            if (protectAddition.Value <= 0)
            {
                buffAdditionList.Remove(protectAddition);
                rankerLeader.RemoveProdect();
            }
        }
        //开始飘血

        FightingManager.Instance.skillTweenManager.AddHpList(tmpHitValue, heroCamps == Camps.Self);
        // Positive damage lowers HP, and death or revive is handled inside.
        CostBlood(tmpHitValue);

        // Damage to the enemy side is also reported to the boss HP tracking by seat.
        if (heroCamps == Camps.Enemy)
        {
            FightingManager.Instance.BossHpChanged(seatId, tmpHitValue);
        }

        // Markers are prepended in turn: crit, then counter, then block. A blocked crit shows
        // "/gd/bj25", and the block marker ends up first.
        string attackStr = tmpHitValue.ToString();
        if (attackInfo.isCrit)
        {
            attackStr = "/bj" + attackStr;
            if (attackInfo.attackType == AttackType.SKILLATK)
            {
                // Only a skill crit shakes the camera.
                FightingManager.Instance.ShakeCamera();
            }
        }

        if (attackInfo.attackType == AttackType.TURNATK)
        {
            attackStr = "/fs" + attackStr;
        }

        if (isBlockRate)
        {
            attackStr = "/gd" + attackStr;
        }

        ShowHpLabel(attackStr, ShowTextType.HP_SUB);
        // Skill hits use an effect id taken from the defender's troop type, and other hits use a
        // fixed id.
        if (attackInfo.attackType == AttackType.SKILLATK)
        {
            particleManager.instance.CreateEffect((int)heroData.mRankerPro.tRankerType, rankerLeader.transform.position, null, heroCamps == Camps.Self);
        }
        else
        {
            particleManager.instance.CreateEffect(4, rankerLeader.transform.position, null, heroCamps == Camps.Self);
        }

        // Taking a hit can also queue a ready skill for the enemy side or during auto battle.
        if (heroCamps == Camps.Enemy || FightingManager.Instance.isAutoFighting)
        {
            ActiveSkill();
        }
        rankerLeader.RankerShake(attackInfo);
    }

    /// <summary>
    /// 未命中
    /// </summary>
    private void UnHited()
    {
        ShowHpLabel("/wmz", ShowTextType.HP_SUB);
    }

    /// <summary>
    /// 闪避了
    /// </summary>
    private void Avoid()
    {
        ShowHpLabel("/sb", ShowTextType.HP_SUB);
    }

    /// <summary>
    /// 反弹普通攻击
    /// </summary>
    private void TurnAtk(AttackInfo attackInfo)
    {
        // Normal-attack counter: it deals 30% of the incoming attack value, rounded. For example,
        // 157 gives 47. It goes through the attacker's BeAttacked as a TURNATK, so the attacker's
        // immunity, dodge, block and shield still apply.
        AttackInfo turnAtkInfo = new AttackInfo();
        turnAtkInfo.attackType = AttackType.TURNATK;
        turnAtkInfo.isCrit = false;
        turnAtkInfo.isHit = true;
        turnAtkInfo.AttackValue = Mathf.RoundToInt(attackInfo.AttackValue * 0.3f);
        turnAtkInfo.attacker = this;
        attackInfo.attacker.BeAttacked(turnAtkInfo);
    }

    /// <summary>
    /// 反弹技能攻击
    /// </summary>
    /// <param name="attackInfo"></param>
    private void SkillTurnAtk(AttackInfo attackInfo)
    {
        // Skill counter: it returns the full incoming attack value as SKILLTURNATK. That type is
        // not SKILLATK, so the attacker resolves it through the non-skill branch.
        AttackInfo turnAtkInfo = new AttackInfo();
        turnAtkInfo.attackType = AttackType.SKILLTURNATK;
        turnAtkInfo.isCrit = false;
        turnAtkInfo.isHit = true;
        turnAtkInfo.AttackValue = Mathf.RoundToInt(attackInfo.AttackValue);
        turnAtkInfo.attacker = this;
        attackInfo.attacker.BeAttacked(turnAtkInfo);
    }

    /// <summary>
    /// Example: hitRate 90 plus an Add buff of 5 gives 95, so the hit lands on rolls 0-94.
    /// </summary>
    public bool IsHit()
    {
        int value = GetAllAdditionValue(heroAdditionData.hitRate, AdditionType.AddHitRate);
        return GetRageValue(value);
    }

    /// <summary>
    /// Buffed hit rate without the roll; IsAvoid subtracts it from 100 when the defender checks
    /// dodge.
    /// </summary>
    public int HitRate()
    {
        return GetAllAdditionValue(heroAdditionData.hitRate, AdditionType.AddHitRate);
    }

    /// <summary>
    /// Crit roll on buffed crit rate, used by the defender's BeAttacked for normal attacks.
    /// </summary>
    public bool IsCrit()
    {
        int value = GetAllAdditionValue(heroAdditionData.critRate, AdditionType.AddCritRate);
        return GetRageValue(value);
    }

    /// <summary>
    /// A hit rate above 100 lowers the dodge chance below the avoid rate. A result of 0 or less
    /// never dodges.
    /// </summary>
    private bool IsAvoid(int attackHitRate)
    {
        int value = GetAllAdditionValue(heroAdditionData.avoidRate, AdditionType.AddAvoidRate);
        value = (int)(value + 100 - attackHitRate);
        return GetRageValue(value);
    }

    /// <summary>
    /// Skill crit roll, made by the defender when a skill hit lands.
    /// </summary>
    public bool IsSkillCrit()
    {
        int value = GetAllAdditionValue(heroAdditionData.skillCritRate, AdditionType.AddSkillCritRate);
        return GetRageValue(value);
    }

    /// <summary>
    /// Block roll on buffed block rate; a block halves the damage in BeAttacked.
    /// </summary>
    private bool IsBlockRate()
    {
        int value = GetAllAdditionValue(heroAdditionData.blockRateRate, AdditionType.AddBlockRate);
        return GetRageValue(value);
    }

    /// <summary>
    /// Uses only the base counter rate; the AddturnAtkRate buffs are checked separately by
    /// IsSkillTurnAtk.
    /// </summary>
    private bool IsTurnAtk()
    {
        return GetRageValue(heroAdditionData.turnAtkRate);
    }

    /// <summary>
    /// Purges expired buffs, then returns true whenever any AddturnAtkRate buff exists, whatever
    /// its value. There is no random roll here.
    /// </summary>
    private bool IsSkillTurnAtk()
    {
        buffAdditionList.RemoveAll(o => o.EndRound == FightingManager.Instance.Round);
        List<Addition> additionList = buffAdditionList.FindAll(o => o.additionType == AdditionType.AddturnAtkRate);
        if (additionList.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Random.Range with int bounds gives 0..99, so rate is a percent: 0 or less never passes and
    /// 100 or more passes on every roll.
    /// </summary>
    private bool GetRageValue(int rate)
    {
        int value = UnityEngine.Random.Range(0, 100);
        return value < rate;
    }
    #endregion

    #region 技能效果

    /// <summary>
    /// Attack-landed callback from the effect system. It picks the skill now landing, either the
    /// main skill or chain entry skillLinkIndex - 1, applies its queued effects and advances a boss
    /// rotation.
    /// </summary>
    private void BeginSkillTakeEffect()
    {
        SkillPro skillPro = null;
        if (!isSkillLink)
        {
            skillPro = this.skillPro;
        }
        else
        {
            if (heroSkillLinkList.Count != 0)
            {
                skillPro = heroSkillLinkList[skillLinkIndex - 1];
            }
        }
        // A persistent visual tied to the skill is attached to the caster.
        rankerLeader.AddPersistEffect(skillPro);
        // The listed support skills skip the portrait hit reaction.
        switch ((SkillEnum)skillPro.tId)
        {
            case SkillEnum.SKILL_QUAN_JUN_QIANG_HUA:
            case SkillEnum.SKILL_QUAN_JUN_FANG_YU:
            case SkillEnum.SKILL_QUAN_JUN_SHAN_BI:
            case SkillEnum.SKILL_QUAN_JUN_BAO_JI:
            case SkillEnum.SKILL_BING_GUI_SHEN_SU:
            case SkillEnum.SKILL_QUAN_JUN_GE_DANG:
            case SkillEnum.SKILL_LAO_DANG_YI_ZHUANG:
            case SkillEnum.SKILL_JIN_ZHONG_ZHAO:
            case SkillEnum.SKILL_JIAN_REN_LUAN_WU:
            case SkillEnum.SKILL_ZHI_LIAO:
            case SkillEnum.SKILL_HUI_CHUN_SHU:
            case SkillEnum.SKILL_SHENG_LIAO:
            case SkillEnum.SKILL_QUN_LIAO:
            case SkillEnum.SKILL_QUN_LIAO_LUAN_WU:
            case SkillEnum.SKILL_QUN_TI_SHENG_LIAO:
                break;
            default:
                FightingManager.Instance.heroTexManager.BeHited();
                break;
        }

        // The four listed skill ids strike one enemy entry per call through
        // SkillShenYongTuJiEffect; all other skills apply the whole queue at once.
        if (skillPro.tId != 2005 && skillPro.tId != 3401 && skillPro.tId != 3404 && skillPro.tId != 3402)
        {
            SkillEffectAdd(fightTargetInfoList);
        }
        else
        {
            SkillShenYongTuJiEffect();
        }
        if (heroData.mBossHeroPro != null)
        {
            bossSkillIndex++;
            // Example: with 3 boss skills the index goes 2 to 3 and wraps to 0.
            if (bossSkillIndex == bossSkillList.Count)
            {
                bossSkillIndex = 0;
            }
        }
    }

    /// <summary>
    /// Applies queued entries in list order, then clears the list passed in. ADD_ATK entries buff
    /// allies and damage enemies. HP and lifesteal heal. COSTBLOOD heals by a negative amount, so
    /// it bypasses defence, block and shields. Buff types go through BeAddBuff, and clear, silence
    /// and drain use the entry's value.
    /// </summary>
    private void SkillEffectAdd(List<FightTargetInfo> infoList)
    {
        foreach (FightTargetInfo fightTarget in infoList)
        {
            switch (fightTarget.effectTypeEnum)
            {
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK:
                    if (fightTarget.heroFighting.heroCamps == heroCamps)
                    {
                        fightTarget.heroFighting.BeAddBuff(fightTarget.addition);
                    }
                    else
                    {
                        fightTarget.heroFighting.BeAttacked(fightTarget.attackInfo);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_HP:
                case SkillEffectTypeEnum.SKILL_EFFECT_SUCK_BLOOD:
                    fightTarget.heroFighting.BeAddHp(fightTarget.attackInfo.AttackValue, fightTarget.attackInfo.isCrit);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_COSTBLOOD:
                    Debuger.Log(fightTarget.heroFighting.heroData.GetName() + fightTarget.heroFighting.HeroHp + "扣血" + fightTarget.attackInfo.AttackValue);
                    fightTarget.heroFighting.BeAddHp(-fightTarget.attackInfo.AttackValue, fightTarget.attackInfo.isCrit);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_DIZZY:
                    if (fightTarget.heroFighting == this)
                    {
                        fightTarget.heroFighting.BeAddBuff(fightTarget.addition);
                    }
                    else
                    {
                        fightTarget.heroFighting.BeAddBuff(fightTarget.addition);
                    }
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_DEFENED:
                case SkillEffectTypeEnum.SKILL_EFFECT_SUB_ATK:
                case SkillEffectTypeEnum.SKILL_EFFECT_DEFFEND_SKILL:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_SKILL_CRIT:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_SKILL_LINK:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_AVOID:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_CRIT:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_ORDER:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_BLOCK:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_TURN_ATK:
                case SkillEffectTypeEnum.SKILL_EFFECT_COST_DEFEND:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_HIT_RATE:
                case SkillEffectTypeEnum.SKILL_EFFECT_DEFINE_NORMAL_ATK:
                case SkillEffectTypeEnum.SKILL_EFFECT_ADD_PROTECT:
                    fightTarget.heroFighting.BeAddBuff(fightTarget.addition);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_GOOD_BUFF:
                    fightTarget.heroFighting.ClearGoodOrHarmfulBuff(fightTarget.value, true);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_CD:
                    fightTarget.heroFighting.ClearCD();
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_CLEAR_HARMFUL_BUFF:
                    fightTarget.heroFighting.ClearGoodOrHarmfulBuff(fightTarget.value, false);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_SLIENCE:
                    fightTarget.heroFighting.ClearSkillWait(fightTarget.value);
                    break;
                case SkillEffectTypeEnum.SKILL_EFFECT_COST_ENERGY:
                    fightTarget.heroFighting.CostEnergy(fightTarget.value);
                    break;
            }
        }
        // When SkillShenYongTuJi passes its own filtered list, only that list is cleared and the
        // enemy attack entries stay queued.
        infoList.Clear();
    }

    /// <summary>
    /// Strikes one queued enemy attack entry per call, taking entries in list order by
    /// shenYongTuJiIndex2. After the last one it clears the whole queue and resets the counter.
    /// </summary>
    private void SkillShenYongTuJiEffect()
    {
        List<FightTargetInfo> tmp = fightTargetInfoList.FindAll(o => o.effectTypeEnum == SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK && !(o.heroFighting.heroCamps == heroCamps));
        if (tmp.Count <= 0)
        {
            return;
        }
        switch (tmp[shenYongTuJiIndex2].effectTypeEnum)
        {
            case SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK:
                {
                    // Uses the attack info of the same enemy attack entry in tmp.
                    tmp[shenYongTuJiIndex2].heroFighting.BeAttacked(tmp[shenYongTuJiIndex2].attackInfo);
                }
                break;
        }
        shenYongTuJiIndex2++;
        // The counter is compared with the count of enemy entries. The list and counter are
        // cleared once the counter reaches that count.
        if (shenYongTuJiIndex2 >= tmp.Count)
        {
            fightTargetInfoList.Clear();
            shenYongTuJiIndex2 = 0;
        }
    }
    
    /// <summary>
    /// End callback of a non-chain skill. It releases the battle lock, restarts the battle loop and
    /// restores the background. During a chain it only restores the background.
    /// </summary>
    private void SkillOver()
    {
        if (!isSkillLink)
        {
            FightingManager.Instance.isInFighting = false;
            FightingManager.Instance.BeginFighting();
        }

        FightingManager.Instance.bgDownTex.color = Color.white;
    }

    /// <summary>
    /// Same release as SkillOver, after a fixed 2-second wait and without restoring the background.
    /// </summary>
    IEnumerator SkillOverWaitTime()
    {
        yield return new WaitForSeconds(2);
        if (!isSkillLink)
        {
            FightingManager.Instance.isInFighting = false;
            FightingManager.Instance.BeginFighting();
        }
    }
    #endregion

    #region BUFF相关
    /// <summary>
    /// Positive hp heals and negative hp damages, as COSTBLOOD entries pass. CostBlood takes the
    /// negated value, and the enemy side reports it to boss HP tracking. A value of 0 shows as a
    /// damage label.
    /// </summary>
    public void BeAddHp(int hp, bool isCrit)
    {
        CostBlood(-hp);
        if (heroCamps == Camps.Enemy)
        {
            FightingManager.Instance.BossHpChanged(seatId, -hp);
        }
        string tempStr = hp.ToString();
        if (isCrit)
        {
            tempStr = "/bj" + hp;
        }
        if (hp > 0)
        {
            ShowHpLabel(tempStr, ShowTextType.HP_ADD);
        }
        else
        {
            ShowHpLabel(tempStr, ShowTextType.HP_SUB);
        }
    }

    /// <summary>
    /// Positive hp is damage, negative is healing. After the change, HP at 0 triggers revive rolls
    /// and then death. Example of revive: totalHp 3000 comes back at 1500, and the first successful
    /// revive entry ends the check.
    /// </summary>
    private void CostBlood(int hp)
    {
        HeroHp = HeroHp - hp;
        if (hp < 0)
        {
            isAddHp = true;
        }
        else
        {
            isAddHp = false;
        }
        // HeroHp never goes below 0, so this test catches exactly the killing hit.
        if (HeroHp <= 0)
        {
            //检查复活buff
            foreach (ReviveInfo reviveInfo in reviveInfoList)
            {
                if (GetRageValue(reviveInfo.reviveRate))
                {
                    //恢复
                    HeroHp = totalHp / 2;
                    ShowHpLabel("/fh", ShowTextType.HP_ADD);
                    return;
                }
            }
            if (heroData.heroPro.tSex == SexType.SEX_MAN)
            {
                AudioManager.Instance.AtkSound(AudioClipEnum.NAN_DEATH);
            }
            else
            {
                AudioManager.Instance.AtkSound(AudioClipEnum.NV_DEATH);
            }
            alive = false;
            isWaitSkill = false;
            canSkill = false;
            // The setter flags the energy bar to animate, but the next line cancels that, so both
            // bars freeze where they are on death.
            CurrentEnergyCount = 0;
            updateEnergyBar = false;
            updateHpBar = false;
            // Energy events no longer reach a dead hero. The round-start subscription stays, so
            // ChangeState still runs on the cleared buff list.
            if (heroCamps == Camps.Self)
            {
                FightingManager.Instance.selfInfo.energyChange -= SetSkillState;
            }
            else
            {
                FightingManager.Instance.enemyInfo.energyChange -= SetSkillState;
            }
            buffAdditionList.Clear();
            rankerLeader.stateIconGrid.Init(buffAdditionList);
            rankerLeader.stateIconGrid.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 加属性或减属性
    /// </summary>
    /// <param name="value">原本属性值</param>
    /// <param name="additionType">加成类型</param>
    /// <returns></returns>
    private int GetAllAdditionValue(int value, AdditionType additionType)
    {
        // Drops entries whose EndRound equals the current round, then folds the rest into value in
        // list order. Add adds a truncated amount and Proportion multiplies and truncates; other
        // ways are ignored. Order matters: 100, then +10, then x1.5 gives 165, but x1.5 first and
        // then +10 gives 160.
        buffAdditionList.RemoveAll(o => o.EndRound == FightingManager.Instance.Round);
        List<Addition> additionList = buffAdditionList.FindAll(o => o.additionType == additionType);
        foreach (Addition item in additionList)
        {
            switch (item.AddWay)
            {
                case AddWay.Add:
                    value += (int)item.Value;
                    break;
                case AddWay.Proportion:
                    value = (int)(item.Value * value);
                    break;
            }
        }
        return value;
    }

    /// <summary>
    /// 被加了个BUFF
    /// </summary>
    /// <param name="addition"></param>
    public void BeAddBuff(Addition addition)
    {
        // A hero with bad-effect immunity accepts only good additions. A rejected bad one still
        // refreshes icons and shows its floating text.
        if (heroAdditionData.skillImmunityBadEffect <= 0 || (heroAdditionData.skillImmunityBadEffect > 0 && addition.isGood))
        {
            if (addition.additionType == AdditionType.AddProtect)
            {
                // Only one shield is kept: a new one replaces the old.
                buffAdditionList.RemoveAll(o => o.additionType == AdditionType.AddProtect);
            }
            buffAdditionList.Add(addition);
        }
        rankerLeader.stateIconGrid.Init(buffAdditionList);
        string temp = string.Empty;
        if (addition.isGood)
        {
            // Text templates come from a table keyed by addition type, with separate strings for
            // gains and losses.
            temp = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillAdditionDescProDic[addition.additionType].addStr;
        }
        else
        {
            temp = Singleton<UserDataManager>.Instance.downLoadDataManager.mSkillAdditionDescProDic[addition.additionType].subStr;
        }
        switch (addition.additionType)
        {
            // Attack and defence are stored as multipliers, so the label shows the percent change.
            // For example, 1.25 shows 25 and a bad 0.8 shows 20.
            case AdditionType.AddAtk:
            case AdditionType.AddDefend:
                if (addition.isGood)
                {
                    ShowHpLabel(string.Format(temp, Mathf.RoundToInt((addition.Value - 1) * 100)), ShowTextType.BUFF_ADD);
                }
                else
                {
                    ShowHpLabel(string.Format(temp, Mathf.RoundToInt((1 - addition.Value) * 100)), ShowTextType.BUFF_SUB);
                }
                break;
            case AdditionType.AddOrderSort:
                ShowHpLabel(string.Format(temp, Mathf.RoundToInt(addition.Value)), addition.isGood ? ShowTextType.BUFF_ADD : ShowTextType.BUFF_SUB);
                // A turn-order change makes FightingManager re-sort the attackers.
                FightingManager.Instance.needReSort = true;
                break;
            default:
                // Rate buffs show their rounded absolute value, so a -15 shows as 15 with the loss
                // style.
                ShowHpLabel(string.Format(temp, Mathf.Abs(Mathf.RoundToInt(addition.Value))), addition.isGood ? ShowTextType.BUFF_ADD : ShowTextType.BUFF_SUB);
                break;
        }
    }

    /// <summary>
    /// 驱散好的或者不好的buff
    /// </summary>
    /// <param name="count"></param>
    /// <param name="isGoodOrNo"></param>
    public void ClearGoodOrHarmfulBuff(int count, bool isGoodOrNo)
    {
        // Removes the first count entries of the chosen kind, in list order. A count of 0 or less
        // removes none, and a count above the number present removes them all.
        List<Addition> tmpAdditionList = buffAdditionList.FindAll(o => o.isGood == isGoodOrNo);
        for (int i = 0; i < tmpAdditionList.Count; i++)
        {
            if (i < count)
                buffAdditionList.Remove(tmpAdditionList[i]);
        }
        rankerLeader.stateIconGrid.Init(buffAdditionList);
    }

    /// <summary>
    /// 沉默
    /// </summary>
    /// <param name="percent"></param>
    public void ClearSkillWait(int percent)
    {
        // Silence: cancels a queued skill and cuts energy by a percent, truncated. For example, 3
        // energy at 30% gives 3 x 0.7 = 2.1, so 2. A percent of 100 or more empties it.
        isWaitSkill = false;
        CurrentEnergyCount = (int)(CurrentEnergyCount * (1 - percent * 0.01f));
        RefreshSkillState();
    }

    /// <summary>
    /// 耗蓝
    /// </summary>
    /// <param name="count"></param>
    public void CostEnergy(int count)
    {
        // Drain: cancels a queued skill and removes energy; the setter clamps at 0.
        isWaitSkill = false;
        CurrentEnergyCount = CurrentEnergyCount - count;
        RefreshSkillState();
    }
    /// <summary>
    /// 驱散x个坏状态
    /// </summary>
    /// <param name="count"></param>
    public void ClearHarmfullBuff(int count)
    {
        // Same removal as ClearGoodOrHarmfulBuff with the bad kind.
        List<Addition> tmpAdditionList = buffAdditionList.FindAll(o => o.isGood == false);
        for (int i = 0; i < tmpAdditionList.Count; i++)
        {
            if (i < count)
                buffAdditionList.Remove(tmpAdditionList[i]);
        }
        rankerLeader.stateIconGrid.Init(buffAdditionList);
    }

    public void ClearCD()
    {
        // Puts the cooldown back to the ready state set in Init and rechecks readiness.
        skillCanUseRound = FightingManager.Instance.Round - 1;
        SetSkillState();
    }

    /// <summary>
    /// Recomputes canSkill. It becomes true only for a living hero with a skill whose cooldown
    /// round has come, with a nonzero cost fully paid, and with no skill already queued. While the
    /// cooldown round has not come, canSkill is left as it was.
    /// </summary>
    private void SetSkillState()
    {
        if (skillPro == null)
        {
            canSkill = false;
            return;
        }
        int currentRound = FightingManager.Instance.Round;
        if (!alive)
        {
            canSkill = false;
            isWaitSkill = false;
            return;
        }
        if (skillCanUseRound <= currentRound)
        {
            if (needEnergy != 0 && needEnergy <= CurrentEnergyCount && !isWaitSkill)
            {
                if (!canSkill)
                {
                    canSkill = true;
                }
            }
            else
            {
                if (canSkill)
                {
                    canSkill = false;
                }
            }
        }
    }

    /// <summary>
    /// Click handler for the player's heroes; enemy heroes ignore clicks.
    /// </summary>
    public void OnClick()
    {
        if (heroCamps == Camps.Enemy)
        {
            return;
        }
        ActiveSkill();
    }

    /// <summary>
    /// A queued skill shows its icon on the ready marker and blocks canSkill. Otherwise the marker
    /// is hidden and readiness is recomputed.
    /// </summary>
    private void RefreshSkillState()
    {
        if (!alive)
        {
            return;
        }
        if (isWaitSkill)
        {
            rankerLeader.skillReady.gameObject.SetActive(true);
            rankerLeader.skillSprite.spriteName = skillPro.tImg;
            canSkill = false;
        }
        else
        {
            rankerLeader.skillReady.gameObject.SetActive(false);
            SetSkillState();
        }
    }

    /// <summary>
    /// Queues the skill when the hero has one, has full energy and its cooldown round is already
    /// past. The cast itself happens later, through FightingManager.
    /// </summary>
    public void ActiveSkill()
    {
        if (isWaitSkill)
        {
            return;
        }
        int round = FightingManager.Instance.Round;
        if (skillPro != null && CurrentEnergyCount >= needEnergy && skillCanUseRound < round)
        {
            isWaitSkill = true;
            RefreshSkillState();
        }
    }
    #endregion

    #region UI相关
    void Start()
    {
        // The handler points at TweenerEnd, whose body is empty.
        tweenerEnd = new FightingEventHandler(TweenerEnd);
    }
    /// <summary>
    /// 采用标记方式，在Update中逐帧变动血条和能量条。
    /// </summary>
    void Update()
    {
        // The HP bar moves toward HeroHp / totalHp at 0.3 per second when healing and 0.6 per
        // second when taking damage, then snaps to the target. For example, a drop from 1.0 to 0.4
        // takes about a second.
        if (updateHpBar)
        {
            float finalValue = HeroHp * 1.0f / totalHp;
            if (isAddHp)
            {
                rankerLeader.hpBar.value += 0.3f * Time.deltaTime;
                if (rankerLeader.hpBar.value >= finalValue)
                {
                    rankerLeader.hpBar.value = finalValue;
                    updateHpBar = false;
                }
            }
            else
            {
                rankerLeader.hpBar.value -= 0.6f * Time.deltaTime;
                if (rankerLeader.hpBar.value <= finalValue)
                {
                    rankerLeader.hpBar.value = finalValue;
                    updateHpBar = false;
                }
            }
            rankerLeader.hpBar.ForceUpdate();
        }

        // The energy bar moves tmpEnergyValue at 0.6 per second toward currentEnergyCount /
        // needEnergy. For example, 2 of 4 ends at 0.5.
        if (updateEnergyBar)
        {
            float finalValue = currentEnergyCount * 1.0f / needEnergy;
            if (isAddEnergy)
            {
                tmpEnergyValue += 0.6f * Time.deltaTime;
                rankerLeader.energyBar.value = tmpEnergyValue;
                if (tmpEnergyValue >= finalValue)
                {
                    updateEnergyBar = false;
                    tmpEnergyValue = finalValue;
                    rankerLeader.energyBar.value = finalValue;
                }
            }
            else
            {
                tmpEnergyValue -= 0.6f * Time.deltaTime;
                rankerLeader.energyBar.value = tmpEnergyValue;
                if (tmpEnergyValue <= finalValue)
                {
                    updateEnergyBar = false;
                    tmpEnergyValue = finalValue;
                    rankerLeader.energyBar.value = finalValue;
                }
            }
            rankerLeader.energyBar.ForceUpdate();
        }
    }

    private void RefreshCD()
    {
        if (skillPro == null)
        {
            return;
        }
    }

    /// <summary>
    /// Round-start handler: clears the attacked-this-round flag, drops buffs expiring this round
    /// and refreshes the icons.
    /// </summary>
    private void ChangeState()
    {
        isPassed = false;
        buffAdditionList.RemoveAll(o => o.EndRound == FightingManager.Instance.Round);
        rankerLeader.stateIconGrid.Init(buffAdditionList);
    }
    /// <summary>
    /// 显示血量label
    /// </summary>
    /// <param name="text"></param>
    /// <param name="textType"></param>
    private void ShowHpLabel(string text, ShowTextType textType)
    {
        // All floating text goes through rankerLeader.
        rankerLeader.ShowHpLabel(text, textType);
    }

    /// <summary>
    /// Applies an HP change for the team boss mode. Zero is ignored. The value goes to CostBlood,
    /// so a positive value lowers HP.
    /// </summary>
    public void SetMutiBossHp(int hp)
    {
        if (hp == 0)
        {
            return;
        }
        CostBlood(hp);
        ShowHpLabel(hp.ToString(), hp > 0 ? ShowTextType.HP_ADD : ShowTextType.HP_SUB);
    }

    public void TweenerEnd()
    {

    }
    #endregion

    /// <summary>
    /// 获得可以复活的士兵数量。
    /// </summary>
    /// <returns></returns>
    public int GetRemainRanker()
    {
        // HP per soldier = totalHp / Leader, and the count is HP divided by that, truncated. For
        // example, totalHp 5000 with Leader 100 gives 50 per soldier, so HeroHp 1230 gives 24.
        float percent = (float)totalHp / (float)heroData.Leader;
        return (int)(HeroHp / percent);
    }

    /// <summary>
    /// World positions of the given heroes, in list order, used as effect targets.
    /// </summary>
    public List<Vector3> GetTargetPosList(List<HeroFighting> targetHeroList)
    {
        List<Vector3> posList = new List<Vector3>();
        foreach (HeroFighting heroFighting in targetHeroList)
        {
            posList.Add(heroFighting.rankerLeader.transform.position);
        }
        return posList;
    }

    /// <summary>
    /// 获取被攻击的对象
    /// </summary>
    /// <returns></returns>
    public List<HeroFighting> GetTargetHero()
    {
        // Distinct alive heroes found in the queue, sorted by seat.
        List<HeroFighting> targetList = new List<HeroFighting>();
        foreach (FightTargetInfo fightTarget in fightTargetInfoList)
        {
            if (!targetList.Contains(fightTarget.heroFighting) && fightTarget.heroFighting.alive)
            {
                targetList.Add(fightTarget.heroFighting);
            }
        }
        targetList.Sort((x, y) => { return x.seatId.CompareTo(y.seatId); });
        return targetList;
    }

    /// <summary>
    /// 获取被攻击的对象
    /// </summary>
    /// <returns></returns>
    public List<HeroFighting> GetTargetHero(Camps needCamps)
    {
        // As above, limited to one camp. CreateEffect uses this to aim effects at whichever side
        // the show targets.
        List<HeroFighting> targetList = new List<HeroFighting>();
        foreach (FightTargetInfo fightTarget in fightTargetInfoList)
        {
            if (!targetList.Contains(fightTarget.heroFighting) && fightTarget.heroFighting.alive && fightTarget.heroFighting.heroCamps == needCamps)
            {
                targetList.Add(fightTarget.heroFighting);
            }
        }
        targetList.Sort((x, y) => { return x.seatId.CompareTo(y.seatId); });
        return targetList;
    }

    /// <summary>
    /// Collects revive chances from gems of one type socketed in equipped gear. Gem values are
    /// scaled: tValue1 by 0.1 into a percent (300 becomes 30), and the other three by 0.001 (500
    /// becomes 0.5). CostBlood reads only reviveRate.
    /// </summary>
    public List<ReviveInfo> GetReviveInfo()
    {
        List<ReviveInfo> result = new List<ReviveInfo>();
        foreach (TroopEquipData troopEquipData in troopSeatData.mTroopEquipData.Values)
        {
            if (troopEquipData.mIsHaveEquip && troopEquipData.mEquipData !=null)
            {
                foreach (EquipSlotData equipSlotData in troopEquipData.mEquipData.mEquipSlotDataList)
                {
                    if (equipSlotData.mGemData != null && equipSlotData.mGemData.mGemPro.tGemTypeId == GemTypeEnum.GEM_TYPE_TIAN_YOU)
                    {
                        ReviveInfo reviveInfo = result.Find(o => o.gemType == GemTypeEnum.GEM_TYPE_TIAN_YOU);
                        if (reviveInfo == null)
                        {
                            reviveInfo = new ReviveInfo();
                            reviveInfo.reviveRate = (int)(equipSlotData.mGemData.mGemPro.mGemEffectProList[0].tValue1 * 0.1f);
                            reviveInfo.hpPercent = equipSlotData.mGemData.mGemPro.mGemEffectProList[0].tValue2 * 0.001f;
                            reviveInfo.atkPercent = equipSlotData.mGemData.mGemPro.mGemEffectProList[0].tValue3 * 0.001f;
                            reviveInfo.defendPercent = equipSlotData.mGemData.mGemPro.mGemEffectProList[0].tValue4 * 0.001f;
                        }
                        else
                        {
                            reviveInfo.reviveRate += equipSlotData.mGemData.mGemPro.mGemEffectProList[0].tValue1;
                        }
                        result.Add(reviveInfo);
                    }
                }
            }
        }
        return result;
    }

    private void AtkDebug(HeroFighting attacker, HeroFighting target, SkillInfo skillInfo)
    {
    }
    private void AtkDebug(HeroFighting attacker, HeroFighting target, SkillInfo skillInfo, string info)
    {
    }

    #region 单独技能处理

    #region 单兵技能按顺序依次排列
    /// <summary>
    /// Queues damage for an attack effect, or ally attack buffs when tIsSelf. Damage = FinalAtk x
    /// tValue1 / 1000; for example, FinalAtk 400 with tValue1 1500 gives 600. ONE and ALL queue
    /// tAtkNum copies per target, one per hit, while the area patterns queue one entry per target.
    /// </summary>
    private void SkillAddAtkInFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo,  int currentRound)
    {
        List<HeroFighting> randomTargetList = new List<HeroFighting>();
        attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
        if (!skillEffectPro.tIsSelf)
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                    //攻击单体
                    AddFightTargetInfoList(target, attackInfo, skillEffectPro);
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                    //攻击全体
                    foreach (var enemy in enemyList)
                    {
                        if (enemy.alive)
                        {
                            attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                            AddFightTargetInfoList(enemy, attackInfo, skillEffectPro);
                        }
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_RANDOM:
                    /// 添加随机攻击波及对象
                    randomTargetList = RandomAtk(skillEffectPro.tTargetNum);
                    foreach (HeroFighting attackTarget in randomTargetList)
                    {
                        AddFightTargetInfoList(attackTarget, attackInfo, skillEffectPro.tEffectType);
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_FULL_HORIZONTAL:
                    foreach (var enemy in enemyList)
                    {
                        // Every alive enemy in the same x group as the main target.
                        if (enemy.alive && enemy.x == target.x)
                        {
                            AddFightTargetInfoList(enemy, attackInfo, skillEffectPro.tEffectType);
                        }
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_FULL_VERTICAL:
                    foreach (var enemy in enemyList)
                    {
                        // Every alive enemy with the same y as the main target.
                        if (enemy.alive && enemy.y == target.y)
                        {
                            AddFightTargetInfoList(enemy, attackInfo, skillEffectPro.tEffectType);
                        }
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_UP_AND_DOWN:
                    foreach (var enemy in enemyList)
                    {
                        if (enemy.alive)
                        {
                            // Targets x groups 1 and 3. It falls back to group 2 only when the
                            // whole queue is still empty, so entries queued by earlier effects
                            // suppress the fallback.
                            if (enemy.x == 1 || enemy.x == 3)
                            {
                                AddFightTargetInfoList(enemy, attackInfo, skillEffectPro.tEffectType);
                            }
                        }
                    }
                    if (fightTargetInfoList.Count <= 0)
                    {
                        foreach (var enemy in enemyList)
                        {
                            if (enemy.alive && enemy.x == 2)
                            {
                                AddFightTargetInfoList(enemy, attackInfo, skillEffectPro.tEffectType);
                            }
                        }
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_FRONT_TO_BACK:
                    // Takes the first y from 1 to 3 that has living enemies and queues all of
                    // them.
                    for (int i = 1; i < 4; i++)
                    {
                        List<HeroFighting> emptyTarget = enemyList.FindAll(o => o.alive && o.y == i);
                        if (emptyTarget.Count > 0)
                        {
                            foreach (HeroFighting attackTarget in emptyTarget)
                            {
                                AddFightTargetInfoList(attackTarget, attackInfo, skillEffectPro.tEffectType);
                            }
                            break;
                        }
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_BACK_TO_FRONT:
                    // Same as above, scanning y from 3 down to 1.
                    for (int i = 3; i > 0; i--)
                    {
                        List<HeroFighting> emptyTarget = enemyList.FindAll(o => o.alive && o.y == i);
                        if (emptyTarget.Count > 0)
                        {
                            foreach (HeroFighting attackTarget in emptyTarget)
                            {
                                AddFightTargetInfoList(attackTarget, attackInfo, skillEffectPro.tEffectType);
                            }
                            break;
                        }
                    }
                    break;
            }
        }
        else
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                    // A multiplier of 1 + tValue1 / 1000; for example, 200 gives x1.2 attack until
                    // currentRound + tRoundNum. One Addition object is shared by every ally entry
                    // queued here.
                    Addition addition = new Addition(1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddAtk);
                    foreach (var item in selfList)
                    {
                        //对我方增益，存活几个就增加几个list
                        if (item.alive)
                        {
                            AddFightTargetInfoList(item, addition, skillEffectPro.tEffectType);
                        }
                    }
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                    Addition addition2 = new Addition(1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddAtk);
                    // ONE with tIsSelf buffs only the caster.
                    AddFightTargetInfoList(this, addition2, skillEffectPro.tEffectType);
                    break;
            }
        }
    }

    /// <summary>
    /// Conditional attack bonus that runs only with tIsNeedJudge. It adds FinalAtk x tValue1 / 1000
    /// to queued entries that meet a position rule. With tIsSelf, it delegates SUB_ONE or buffs all
    /// living allies.
    /// </summary>
    private void SkillAddAtkInSecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo, int currentRound)
    {
        if (!skillEffectPro.tIsSelf)
        {
            if (skillEffectPro.tIsNeedJudge)
            {
                switch (skillEffectPro.tTargetType)
                {
                    case SkillTargetTypeEnum.SKILL_TARGET_VERTICAL_FRONT:
                        SkillEffectSecondChangeFightTargetInfo(true, 1, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_VERTICAL_MIDDLE:
                        SkillEffectSecondChangeFightTargetInfo(true, 2, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_VERTICAL_BACK:
                        SkillEffectSecondChangeFightTargetInfo(true, 3, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_HORIZONTAL_FIRST:
                        SkillEffectSecondChangeFightTargetInfo(false, 1, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_HORIZONTAL_SECOND:
                        SkillEffectSecondChangeFightTargetInfo(false, 2, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_HORIZONTAL_THIRD:
                        SkillEffectSecondChangeFightTargetInfo(false, 3, skillEffectPro.tValue1);
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_FULL_THREE:
                        // FULL_THREE: the bonus applies when the entry's hero shares its x or its
                        // y with exactly three heroes in enemyList, dead ones included.
                        for (int i = 0; i < fightTargetInfoList.Count; i++)
                        {
                            int xCount = enemyList.FindAll(o=>o.x == fightTargetInfoList[i].heroFighting.x).Count;
                            int yCount = enemyList.FindAll(o => o.y == fightTargetInfoList[i].heroFighting.y).Count;
                            if (xCount == 3 || yCount == 3)
                            {

                                fightTargetInfoList[i].attackInfo.AttackValue += (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                            }
                        }
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_FULL_HORIZONTAL:
                        for (int i = 0; i < fightTargetInfoList.Count; i++)
                        {
                            int temp = enemyList.FindAll(o => o.x == fightTargetInfoList[i].heroFighting.x).Count;
                            if (temp == 3)
                            {
                                fightTargetInfoList[i].attackInfo.AttackValue += (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                            }
                        }
                        break;
                    case SkillTargetTypeEnum.SKILL_TARGET_FULL_VERTICAL:
                        for (int i = 0; i < fightTargetInfoList.Count; i++)
                        {
                            int temp = enemyList.FindAll(o => o.y == fightTargetInfoList[i].heroFighting.y).Count;
                            if (temp == 3)
                            {
                                fightTargetInfoList[i].attackInfo.AttackValue += (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                            }
                        }

                        break;
                    // The bonus grows as fewer enemies are hit. Example: tTargetNum 3, one enemy
                    // entry, tValue1 500, FinalAtk 200 gives (3 - 1) x 0.5 x 200 = 200 added to
                    // that entry. Entries are counted, not heroes, so multi-hit copies each count.
                    case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                        List<FightTargetInfo> tmpDamagedList = new List<FightTargetInfo>();
                        foreach (FightTargetInfo fightTarget in fightTargetInfoList)
                        {
                            if (fightTarget.heroFighting.heroCamps != heroCamps && fightTarget.effectTypeEnum == SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK)
                            {
                                if (!tmpDamagedList.Contains(fightTarget))
                                {
                                    tmpDamagedList.Add(fightTarget);
                                }
                            }
                        }
                        int addAtkValue = (int)((skillEffectPro.tTargetNum - tmpDamagedList.Count) * skillEffectPro.tValue1 * 0.001f * FinalAtk);
                        foreach (FightTargetInfo fightTarget in tmpDamagedList)
                        {
                            fightTarget.attackInfo.AttackValue += addAtkValue;

                        }
                        break;
                }
            }
        }
        else
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
                default:
                    Addition addition2 = new Addition(1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddAtk);
                    foreach (var item in selfList)
                    {
                        if (item.alive)
                        {
                            AddFightTargetInfoList(item, addition2, skillEffectPro.tEffectType);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Adds FinalAtk x value / 1000 to every opposing entry in the given y (vertical) or x
    /// (horizontal). Entries without attackInfo are left alone.
    /// </summary>
    private void SkillEffectSecondChangeFightTargetInfo(bool isVertical, int targetPos, int value)
    {
        foreach (FightTargetInfo tmpInfo in fightTargetInfoList)
        {
            // Skips heroes on the caster's own side, so the bonus only goes to the opposing
            // side's entries.
            if (tmpInfo.heroFighting.heroCamps == heroCamps)
            {
                continue;
            }
            if (isVertical)
            {
                if (tmpInfo.heroFighting.y == targetPos)
                {
                    if (tmpInfo.attackInfo != null)
                    {
                        tmpInfo.attackInfo.AttackValue += (int)(FinalAtk * value * 0.001f);
                    }
                }
            }
            else
            {
                if (tmpInfo.heroFighting.x == targetPos)
                {
                    if (tmpInfo.attackInfo != null)
                    {
                        tmpInfo.attackInfo.AttackValue += (int)(FinalAtk * value * 0.001f);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 从存活的敌人中随机选取指定数量的目标
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    private List<HeroFighting> RandomAtk(int count)
    {
        // Draws without replacement from living enemies. A count of 0 or less returns an empty
        // list, and a count above the living total returns them all in random order.
        List<HeroFighting> subList = new List<HeroFighting>();
        List<HeroFighting> tmpList = new List<HeroFighting>();
        foreach (HeroFighting a in enemyList)
        {
            if (a.alive)
            {
                tmpList.Add(a);
            }
        }
        while (subList.Count < count)
        {
            if (tmpList.Count > 0)
            {
                int newRandomValue = UnityEngine.Random.Range(0, tmpList.Count);
                subList.Add(tmpList[newRandomValue]);
                tmpList.Remove(tmpList[newRandomValue]);
            }
            else
                return subList;
        }
        return subList;
    }

    /// <summary>
    /// Queues heals of FinalAtk x tValue1 / 1000 for each living ally, or one heal for the weakest
    /// ally with LEAST_HP.
    /// </summary>
    private void AddHpInFirst(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo)
    {
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                {
                    foreach (HeroFighting item in selfList)
                    {
                        if (item.alive)
                        {
                            attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
                            AddFightTargetInfoList(item, attackInfo, skillEffectPro.tEffectType);
                        }
                    }
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_LEAST_HP:
                AddHpForLeastHero(skillEffectPro, skillPro, attackInfo);
                break;
        }
    }

    private void AddHpSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo)
    {
        // With tIsNeedJudge, adds FinalAtk x tValue1 / 1000 to the first queued entry in the
        // chosen y. That first entry can be of any effect type, and an entry without attackInfo
        // cannot take the bonus.
        if (skillEffectPro.tIsNeedJudge)
        {
            FightTargetInfo tmpFightTarget = null;
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_VERTICAL_BACK:
                    tmpFightTarget = fightTargetInfoList.Find(o => o.heroFighting.y == 3);
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_VERTICAL_FRONT:
                    tmpFightTarget = fightTargetInfoList.Find(o => o.heroFighting.y == 1);
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_VERTICAL_MIDDLE:
                    tmpFightTarget = fightTargetInfoList.Find(o => o.heroFighting.y == 2);
                    break;
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
            if (tmpFightTarget != null)
            {
                tmpFightTarget.attackInfo.AttackValue += (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
            }
        }
    }
    /// <summary>
    /// Heals the living ally with the lowest HP fraction; on a tie the earlier hero in selfList is
    /// kept. For example, 300/1000 = 0.3 loses to 500/2000 = 0.25, so the second ally is healed.
    /// </summary>
    private void AddHpForLeastHero(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo)
    {
        attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);
        HeroFighting isLeastHero = null;
        foreach (HeroFighting item in selfList)
        {
            if (item.alive)
            {
                if (isLeastHero == null)
                {
                    isLeastHero = item;
                }
                else
                {
                    float rateTmp1 = (float)isLeastHero.HeroHp / (float)isLeastHero.TotalHp;
                    float rateTmp2 = (float)item.HeroHp / (float)item.TotalHp;
                    if (rateTmp2 < rateTmp1)
                    {
                        isLeastHero = item;
                    }
                }
            }
        }
        if (isLeastHero != null)
        {
            AddFightTargetInfoList(isLeastHero, attackInfo.Clone(), skillEffectPro.tEffectType);
        }
    }

    /// <summary>
    /// Defence buff of 1 + tValue1 / 1000, so 300 gives x1.3, for the caster (ONE) or every living
    /// ally (ALL).
    /// </summary>
    private void AddDefendFirst(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo, int currentRound)
    {
        Addition addition = new Addition(1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddDefend);
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                AddAddition(selfList, 1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddDefend, skillEffectPro.tEffectType);
                break;
        }
    }

    /// <summary>
    /// Without judge, every hero with a queued entry, of either camp, gets the defence buff, and a
    /// hero queued twice gets two buffs that multiply. With judge, only SUB_ONE is handled.
    /// </summary>
    private void AddDefendSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo, int currentRound)
    {
        Addition addition = new Addition(1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddDefend);
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpHeroFightingList = new List<HeroFighting>();
            foreach (var tmpInfo in fightTargetInfoList)
            {
                tmpHeroFightingList.Add(tmpInfo.heroFighting);
            }
            AddAddition(tmpHeroFightingList, 1 + skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddDefend, skillEffectPro.tEffectType);
        }
        else
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
    }

    private void SkillDizzyFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Stun whose chance and value both come from tValue1 / 10. The roll passes when
        // Random.Range(0, 100) is at most that value, and this path only stuns the caster.
        Addition addition = new Addition(skillEffectPro.tValue1 * 0.1f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, false, AdditionType.AddDizzy);
        if (skillEffectPro.tIsSelf)
        {
            int tmpRate = UnityEngine.Random.Range(0, 100);
            if (tmpRate <= skillEffectPro.tValue1 * 0.1f)
            {
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
            }
        }
    }
    private void SkillDizzySecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Non-self stuns pick from distinct enemies already queued. With tIsNeedJudge, up to
        // tTargetNum of them are chosen at random; otherwise all are used. Each one then rolls
        // separately.
        Addition addition = new Addition(skillEffectPro.tValue1 * 0.1f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, false, AdditionType.AddDizzy);
        if (skillEffectPro.tIsSelf)
        {
            int tmpRate = UnityEngine.Random.Range(0, 100);
            if (tmpRate <= skillEffectPro.tValue1 * 0.1f)
            {
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
            }
        }
        else
        {
            List<HeroFighting> effectHeroFightingList = new List<HeroFighting>();
            for (int i = 0; i < fightTargetInfoList.Count; i++)
            {
                if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !effectHeroFightingList.Contains(fightTargetInfoList[i].heroFighting))
                {
                    effectHeroFightingList.Add(fightTargetInfoList[i].heroFighting);
                }
            }
            List<HeroFighting> targetList = new List<HeroFighting>();
            if (skillEffectPro.tIsNeedJudge)
            {
                // The loop is bounded by both counts, so it ends even when fewer enemies are
                // queued than tTargetNum.
                while (targetList.Count < skillEffectPro.tTargetNum && targetList.Count < effectHeroFightingList.Count)
                {
                    int tmpValue = UnityEngine.Random.Range(0, effectHeroFightingList.Count);
                    if (!targetList.Contains(effectHeroFightingList[tmpValue]))
                    {
                        targetList.Add(effectHeroFightingList[tmpValue]);
                    }
                }
            }
            else
            {
                targetList = effectHeroFightingList;
            }
            foreach (var tmpHero in targetList)
            {
                int tmpRate = UnityEngine.Random.Range(0, 100);
                if (tmpRate <= skillEffectPro.tValue1 * 0.1f)
                {
                    AddFightTargetInfoList(tmpHero, addition, skillEffectPro.tEffectType);
                }
            }
        }
    }

    private void ClearGoodBuffFirst()
    {

    }

    private void ClearGoodBuffSecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Without judge, one clear entry with tValue1 as the count is added for each entry already
        // queued, so a hero queued twice gets two clears. Heroes are copied out first because
        // adding while the for loop reads Count would never end.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpHeroList = new List<HeroFighting>();
            for (int i = 0; i < fightTargetInfoList.Count; i++)
            {
                tmpHeroList.Add(fightTargetInfoList[i].heroFighting);
            }
            foreach (HeroFighting tmpHeroFight in tmpHeroList)
            {
                FightTargetInfo fightTargetInfo = new FightTargetInfo(tmpHeroFight, skillEffectPro.tEffectType, skillEffectPro.tValue1);
                fightTargetInfoList.Add(fightTargetInfo);
            }
        }
    }

    private void ClearCDFirst()
    {

    }

    private void ClearCDSecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Same pattern as ClearGoodBuffSecond: one clear-cooldown entry per queued entry,
        // collected before any are added.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpHeroList = new List<HeroFighting>();
            foreach (var tmpInfo in fightTargetInfoList)
            {
                tmpHeroList.Add(tmpInfo.heroFighting);
            }
            foreach (HeroFighting tmpHeroFight in tmpHeroList)
            {
                FightTargetInfo fightTargetInfo = new FightTargetInfo();
                fightTargetInfo.heroFighting = tmpHeroFight;
                fightTargetInfo.effectTypeEnum = skillEffectPro.tEffectType;
                fightTargetInfoList.Add(fightTargetInfo);
            }
        }
    }

    /// <summary>
    /// 降低目标攻防，无限制.
    /// </summary>
    /// <param name="target"></param>
    /// <param name="skillEffectPro"></param>
    /// <param name="skillPro"></param>
    /// <param name="currentRound"></param>
    private void SkillSubAtkSecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Without judge, every distinct queued hero, of either camp, gets a bad attack multiplier
        // of 1 - tValue1 / 1000; for example, 200 gives x0.8.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpHeroList = new List<HeroFighting>();
            foreach (FightTargetInfo fightTarget in fightTargetInfoList)
            {
                if (!tmpHeroList.Contains(fightTarget.heroFighting))
                {
                    tmpHeroList.Add(fightTarget.heroFighting);
                }
            }

            float valueTmp = 1 - (skillEffectPro.tValue1 * 0.001f);

            AddAddition(tmpHeroList, valueTmp, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddAtk, false, skillEffectPro.tEffectType);
        }
    }
    /// <summary>
    ///  防守技能：改变目标是否为技能条件下的属性.
    /// </summary>
    /// <param name="skillEffectPro"></param>
    /// <param name="skillPro"></param>
    /// <param name="currentRound"></param>
    private void SkillDeffendSkill(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // With judge, immunity is granted only if some queued target would drop to 0 HP. The
        // prediction uses BeAttacked's defence formula without block, shields or the zero clamp.
        // The addition uses AddWay.Other, so GetAllAdditionValue ignores it; BeAttacked only
        // checks that it exists.
        if (skillEffectPro.tIsNeedJudge)
        {
            bool isAddDeffendSkillTmp = false;
            foreach (FightTargetInfo fightTarget in fightTargetInfoList)
            {
                // Grants immunity if any current target would die from its entry's damage. Entries
                // without attackInfo are skipped.
                if (fightTarget.attackInfo == null)
                {
                    continue;
                }
                int tmpAttackValue = fightTarget.attackInfo.AttackValue;
                int tmpAttackHp = (int)((1 - (((float)fightTarget.heroFighting.FinalDefend / (float)(fightTarget.heroFighting.FinalDefend + tmpAttackValue)))) * tmpAttackValue) - fightTarget.heroFighting.heroAdditionData.minHurt;
                if (fightTarget.heroFighting.HeroHp - tmpAttackHp <= 0)
                {
                    isAddDeffendSkillTmp = true;
                    break;
                }
            }
            if (isAddDeffendSkillTmp)
            {
                //用于控制技能伤害的免疫.
                Addition addition = new Addition(0, AddWay.Other, currentRound + skillEffectPro.tRoundNum, AdditionType.AddSkillDefend);
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
            }
        }
        else
        {
            Addition addition = new Addition(0, AddWay.Other, currentRound + skillEffectPro.tRoundNum, AdditionType.AddSkillDefend);
            AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
        }

    }

    private void SkillClearHarmfulBuffSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Same pattern as ClearGoodBuffSecond, queuing removals of bad buffs.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpHeroList = new List<HeroFighting>();
            for (int i = 0; i < fightTargetInfoList.Count; i++)
            {
                tmpHeroList.Add(fightTargetInfoList[i].heroFighting);
            }
            foreach (HeroFighting tmpHeroFight in tmpHeroList)
            {
                FightTargetInfo fightTargetInfo = new FightTargetInfo(tmpHeroFight, skillEffectPro.tEffectType, skillEffectPro.tValue1);
                fightTargetInfoList.Add(fightTargetInfo);
            }
        }
    }

    #region 蓄力系列
    /// <summary>
    /// 蓄力暴击
    /// </summary>
    /// <param name="skillEffectPro"></param>
    /// <param name="skillPro"></param>
    /// <param name="currentRound"></param>
    private void SkillAddSkillCritRateSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Without judge, gives a skill-crit rate change of tValue1 / 10 to queued heroes on the
        // chosen side.
        if (!skillEffectPro.tIsNeedJudge)
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddSkillCritRate, currentRound);
        }
        else
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
    }

    private void SkillAddSkillCritRateFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // The sign of tValue1 decides good or bad. The value added is tValue1 / 10 percentage
        // points; for example, 150 gives +15.
        bool isGoodBuff = skillEffectPro.tValue1 > 0;
        List<HeroFighting> battlers = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                // ALL uses the team list itself. AddAddition only reads it and skips dead heroes.
                battlers = skillEffectPro.tIsSelf ? this.selfList : this.enemyList;
                break;

            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if (skillEffectPro.tIsSelf)
                {
                    battlers.Add(this);
                }
                else
                {
                    battlers.Add(target);
                }
                break;
        }
        AddAddition(battlers, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddSkillCritRate, isGoodBuff, skillEffectPro.tEffectType);
    }

    private void SkillAddSkillLinkRateFirst(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Only ALL is handled. Other target types leave the list empty, and nothing is queued.
        bool isGoodBuff = skillEffectPro.tValue1 > 0;
        List<HeroFighting> battlers = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                battlers = skillEffectPro.tIsSelf ? this.selfList : this.enemyList;
                break;
        }
        AddAddition(battlers, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddSkillLinkRate, isGoodBuff, skillEffectPro.tEffectType);
    }

    private void SkillAddAvoidFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Avoid rate change of tValue1 / 10, with the sign deciding good or bad; it feeds IsAvoid.
        bool isGoodBuff = skillEffectPro.tValue1 > 0;
        List<HeroFighting> battlers = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                battlers = skillEffectPro.tIsSelf ? this.selfList : this.enemyList;
                break;

            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                battlers.Add(skillEffectPro.tIsSelf ? this : target);
                break;
        }
        AddAddition(battlers, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddAvoidRate, isGoodBuff, skillEffectPro.tEffectType);
    }

    private void SkillAddAvoidSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Without judge, applies the avoid change to queued heroes on the chosen side.
        if (!skillEffectPro.tIsNeedJudge)
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddAvoidRate, currentRound);
        }
        else
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
    }

    private void SkillAddCritFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Crit rate change of tValue1 / 10, used by IsCrit on normal attacks.
        bool isGoodBuff = skillEffectPro.tValue1 > 0;
        List<HeroFighting> battlers = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                if (skillEffectPro.tIsSelf)
                {
                    battlers = selfList;
                }
                else
                {
                    battlers = enemyList;
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if (skillEffectPro.tIsSelf)
                {
                    battlers.Add(this);
                }
                else
                {
                    battlers.Add(target);
                }
                break;
        }
        AddAddition(battlers, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddCritRate, isGoodBuff, skillEffectPro.tEffectType);
    }
    /// <summary>
    /// 蓄力暴击
    /// </summary>
    /// <param name="taragt"></param>
    /// <param name="skillEffectPro"></param>
    /// <param name="skillPro"></param>
    /// <param name="currentRound"></param>
    private void SkillAddCritSecond(HeroFighting taragt, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // With judge, only SUB_ONE is handled; otherwise the crit change goes to queued heroes on
        // the chosen side.
        if (skillEffectPro.tIsNeedJudge)
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
        else
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddCritRate, currentRound);
        }
    }
    #endregion
    private void SkillAddOrderFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currnetRound)
    {
        // Turn-order change uses tValue1 unscaled, so 2 adds 2 to SortOrder. Applying it triggers
        // a re-sort through BeAddBuff.
        bool isGoodBuff = skillEffectPro.tValue1 > 0;
        List<HeroFighting> battlers = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                if (skillEffectPro.tIsSelf)
                {
                    battlers = selfList;
                }
                else
                {
                    battlers = enemyList;
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if (skillEffectPro.tIsSelf)
                {
                    battlers.Add(this);
                }
                else
                {
                    battlers.Add(target);
                }
                break;
        }
        AddAddition(battlers, skillEffectPro.tValue1, AddWay.Add, currnetRound + skillEffectPro.tRoundNum, AdditionType.AddOrderSort, isGoodBuff, skillEffectPro.tEffectType);
    }

    private void SkillAddOrderSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Without judge, gives the raw order change to distinct queued heroes on the chosen side.
        if (skillEffectPro.tIsNeedJudge)
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
        else
        {
            bool isGoodBuff = skillEffectPro.tValue1 > 0;
            List<HeroFighting> battlers = new List<HeroFighting>();
            for (int i = 0; i < fightTargetInfoList.Count; i++)
            {
                if (skillEffectPro.tIsSelf)
                {
                    if (fightTargetInfoList[i].heroFighting.heroCamps == heroCamps && !battlers.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        battlers.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
                else
                {
                    if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !battlers.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        battlers.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
            }
            AddAddition(battlers, skillEffectPro.tValue1, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddOrderSort, isGoodBuff, skillEffectPro.tEffectType);
        }
    }

    private void SkillAddBlockFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Block rate change of tValue1 / 10, used by IsBlockRate.
        bool isGoodBuff = skillEffectPro.tValue1 > 0;
        List<HeroFighting> battlers = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                if (skillEffectPro.tIsSelf)
                {
                    battlers = this.selfList;
                }
                else
                {
                    battlers = this.enemyList;
                }
                break;

            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if (skillEffectPro.tIsSelf)
                {
                    battlers.Add(this);
                }
                else
                {
                    battlers.Add(target);
                }
                break;
        }
        AddAddition(battlers, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddBlockRate, isGoodBuff, skillEffectPro.tEffectType);
    }

    private void SkillAddBlockSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // With judge, only SUB_ONE is handled; otherwise the block change goes to queued heroes on
        // the chosen side.
        if (skillEffectPro.tIsNeedJudge)
        {
            switch (skillEffectPro.tTargetType)
            {
                case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                    SubTargetAddEffectSelf(skillEffectPro);
                    break;
            }
        }
        else
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddBlockRate, currentRound);
        }
    }

    private void SkillAddTurnAtkFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Any AddturnAtkRate buff makes IsSkillTurnAtk return true, so the value scaled here does
        // not change the outcome.
        bool isGoodBuff = skillEffectPro.tValue1 > 0;
        List<HeroFighting> battlers = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                if (skillEffectPro.tIsSelf)
                {
                    battlers = this.selfList;
                }
                else
                {
                    battlers = this.enemyList;
                }
                break;

            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if (skillEffectPro.tIsSelf)
                {
                    battlers.Add(this);
                }
                else
                {
                    battlers.Add(target);
                }
                break;
        }
        AddAddition(battlers, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddturnAtkRate, isGoodBuff, skillEffectPro.tEffectType);
    }

    private void SkillAddTurnAtkSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Without judge, the counter buff goes to queued heroes on the chosen side; with judge,
        // nothing is queued.
        if (!skillEffectPro.tIsNeedJudge)
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddturnAtkRate, currentRound);
        }

    }

    private void SkillSlienceFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Silence entries carry tValue1 / 10 as the energy percent that ClearSkillWait removes;
        // for example, 500 gives 50%.
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                foreach (HeroFighting item in enemyList)
                {
                    if (item.alive)
                    {
                        FightTargetInfo tmpFightTarget = new FightTargetInfo();
                        tmpFightTarget.heroFighting = item;
                        tmpFightTarget.value = (int)(skillEffectPro.tValue1 * 0.1f);
                        tmpFightTarget.effectTypeEnum = skillEffectPro.tEffectType;
                        fightTargetInfoList.Add(tmpFightTarget);
                    }
                }

                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                FightTargetInfo tmpFightTarget2 = new FightTargetInfo();
                if (skillEffectPro.tIsSelf)
                {
                    tmpFightTarget2.heroFighting = this;
                }
                else
                {
                    tmpFightTarget2.heroFighting = target;
                }
                tmpFightTarget2.value = (int)(skillEffectPro.tValue1 * 0.1f);
                tmpFightTarget2.effectTypeEnum = skillEffectPro.tEffectType;
                fightTargetInfoList.Add(tmpFightTarget2);
                break;
        }
    }

    private void SkillSlienceSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Queues silence for distinct heroes already queued on the chosen side, regardless of
        // tIsNeedJudge. The candidates are collected first so the loop over Count does not see the
        // entries it adds.
        List<HeroFighting> tmpHeroFighting = new List<HeroFighting>();
        for (int i = 0; i < fightTargetInfoList.Count; i++)
        {
            if (skillEffectPro.tIsSelf)
            {
                if (fightTargetInfoList[i].heroFighting.heroCamps == heroCamps && !tmpHeroFighting.Contains(fightTargetInfoList[i].heroFighting))
                {
                    tmpHeroFighting.Add(fightTargetInfoList[i].heroFighting);
                }
            }
            else
            {
                if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !tmpHeroFighting.Contains(fightTargetInfoList[i].heroFighting))
                {
                    tmpHeroFighting.Add(fightTargetInfoList[i].heroFighting);
                }
            }
        }

        foreach (HeroFighting item in tmpHeroFighting)
        {
            FightTargetInfo tmpFightTarget = new FightTargetInfo();
            tmpFightTarget.heroFighting = item;
            tmpFightTarget.value = (int)(skillEffectPro.tValue1 * 0.1f);
            tmpFightTarget.effectTypeEnum = skillEffectPro.tEffectType;
            fightTargetInfoList.Add(tmpFightTarget);
        }
    }

    private void SkillCostEnergyFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Drain entries carry tValue1 unscaled as the energy removed by CostEnergy.
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                foreach (HeroFighting item in enemyList)
                {
                    if (item.alive)
                    {
                        FightTargetInfo tmpFightTarget = new FightTargetInfo();
                        tmpFightTarget.heroFighting = item;
                        tmpFightTarget.value = skillEffectPro.tValue1;
                        tmpFightTarget.effectTypeEnum = skillEffectPro.tEffectType;
                        fightTargetInfoList.Add(tmpFightTarget);
                    }
                }

                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                FightTargetInfo tmpFightTarget2 = new FightTargetInfo();
                if (skillEffectPro.tIsSelf)
                {
                    tmpFightTarget2.heroFighting = this;
                }
                else
                {
                    tmpFightTarget2.heroFighting = target;
                }
                tmpFightTarget2.value = skillEffectPro.tValue1;
                tmpFightTarget2.effectTypeEnum = skillEffectPro.tEffectType;
                fightTargetInfoList.Add(tmpFightTarget2);
                break;
        }
    }

    private void SkillCostEnergySecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Without judge, queues the drain for distinct heroes already queued on the chosen side.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpHeroFighting = new List<HeroFighting>();
            for (int i = 0; i < fightTargetInfoList.Count; i++)
            {
                if (skillEffectPro.tIsSelf)
                {
                    if (fightTargetInfoList[i].heroFighting.heroCamps == heroCamps && !tmpHeroFighting.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        tmpHeroFighting.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
                else
                {
                    if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !tmpHeroFighting.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        tmpHeroFighting.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
            }

            foreach (HeroFighting item in tmpHeroFighting)
            {
                FightTargetInfo tmpFightTarget = new FightTargetInfo();
                tmpFightTarget.heroFighting = item;
                tmpFightTarget.value = skillEffectPro.tValue1;
                tmpFightTarget.effectTypeEnum = skillEffectPro.tEffectType;
                fightTargetInfoList.Add(tmpFightTarget);
            }
        }
    }

    private void SkillCostDefendSecound(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Without judge, gives a bad defence multiplier of 1 - tValue1 / 1000 to distinct queued
        // heroes on the chosen side.
        if (!skillEffectPro.tIsNeedJudge)
        {
            List<HeroFighting> tmpHeroFighting = new List<HeroFighting>();
            for (int i = 0; i < fightTargetInfoList.Count; i++)
            {
                if (skillEffectPro.tIsSelf)
                {
                    if (fightTargetInfoList[i].heroFighting.heroCamps == heroCamps && !tmpHeroFighting.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        tmpHeroFighting.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
                else
                {
                    if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !tmpHeroFighting.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        tmpHeroFighting.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
            }
            AddAddition(tmpHeroFighting, 1 - skillEffectPro.tValue1 * 0.001f, AddWay.Proportion, currentRound + skillEffectPro.tRoundNum, AdditionType.AddDefend, false, skillEffectPro.tEffectType);
        }
    }

    /// <summary>
    /// Queues a self-heal of FinalAtk x tValue1 / 1000; only ONE is handled.
    /// </summary>
    private void SuckBloodFirst(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo)
    {
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f);

                AddFightTargetInfoList(this, attackInfo, skillEffectPro.tEffectType);
                break;
        }
    }

    /// <summary>
    /// The self-heal scales with the number of distinct enemies queued. For example, FinalAtk 300
    /// with tValue1 100 gives 30 each, so three enemies give 90. The per-enemy amount is truncated
    /// before it is multiplied.
    /// </summary>
    private void SuckBloodSecond(SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo)
    {
        List<HeroFighting> tmpHeroFighting = new List<HeroFighting>();
        for (int i = 0; i < fightTargetInfoList.Count; i++)
        {
            if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps && !tmpHeroFighting.Contains(fightTargetInfoList[i].heroFighting))
            {
                tmpHeroFighting.Add(fightTargetInfoList[i].heroFighting);
            }
        }
        attackInfo.AttackValue = (int)(FinalAtk * skillEffectPro.tValue1 * 0.001f) * tmpHeroFighting.Count;
        AddFightTargetInfoList(this, attackInfo, skillEffectPro.tEffectType);
    }

    /// <summary>
    /// 增加命中技能
    /// </summary>
    /// <param name="target"></param>
    /// <param name="skillEffectPro"></param>
    /// <param name="skillPro"></param>
    /// <param name="currentRound"></param>
    private void SkillAddHitRateFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Hit rate change of tValue1 / 10, used by IsHit and by the defender's dodge check.
        bool isGoodBuff = skillEffectPro.tValue1 > 0;
        List<HeroFighting> battlers = new List<HeroFighting>();
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ALL:
                if (skillEffectPro.tIsSelf)
                {
                    battlers = selfList;
                }
                else
                {
                    battlers = enemyList;
                }
                break;
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                if (skillEffectPro.tIsSelf)
                {
                    battlers.Add(this);
                }
                else
                {
                    battlers.Add(target);
                }
                break;
        }
        AddAddition(battlers, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, AdditionType.AddHitRate, isGoodBuff, skillEffectPro.tEffectType);
    }

    private void SkillAddHitRateSecond(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Without judge, the hit change goes to queued heroes on the chosen side; with judge, only
        // SUB_ONE is handled.
        if (!skillEffectPro.tIsNeedJudge)
        {
            AddRateAdditionInSecond(skillEffectPro, AdditionType.AddHitRate, currentRound);
        }
        else
        {
            if (skillEffectPro.tTargetType == SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE)
            {
                switch (skillEffectPro.tTargetType)
                {
                    case SkillTargetTypeEnum.SKILL_TARGET_SUB_ONE:
                        SubTargetAddEffectSelf(skillEffectPro);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Queues a shield on the caster worth tValue1 / 1000 of max HP. In Arena and Plunder the HP
    /// multiplier is divided out first. Example: TotalHp 3000 with multiplier 3 and tValue1 200
    /// gives 1000 x 0.2 = 200. BeAttacked drains it before HP.
    /// </summary>
    private void SkillAddProtectFirst(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                Addition addition = new Addition(0, AddWay.Other, currentRound + skillEffectPro.tRoundNum, AdditionType.AddProtect);
                int tempHp = (GlobalModule.Instance.playerFightingWith == FightingWith.Arena || GlobalModule.Instance.playerFightingWith == FightingWith.Plunder) ? (int)(TotalHp / Singleton<UserDataManager>.Instance.downLoadDataManager.mFightingValuePowerDic[FightingValuePowerEnum.FIGHTING_HPMULTIPLE].tValue) : TotalHp;
                addition.Value = (int)(tempHp * (skillEffectPro.tValue1 * 0.001f));
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
                break;
        }
    }

    /// <summary>
    /// 防守技能：免疫普通攻击.
    /// </summary>
    /// <param name="skillEffectPro"></param>
    /// <param name="skillPro"></param>
    /// <param name="currentRound"></param>
    private void SkillDeffendNormaAtk(SkillEffectPro skillEffectPro, SkillPro skillPro, int currentRound)
    {
        // Same lethal-damage test as SkillDeffendSkill, but it grants AddNormalAtk, which blocks
        // non-skill hits in BeAttacked. This loop reads attackInfo on every queued entry.
        if (skillEffectPro.tIsNeedJudge)
        {
            bool isAddDeffendSkillTmp = false;
            foreach (FightTargetInfo fightTarget in fightTargetInfoList)
            {
                int tmpAttackValue = fightTarget.attackInfo.AttackValue;
                int tmpAttackHp = (int)((1 - (((float)fightTarget.heroFighting.FinalDefend / (float)(fightTarget.heroFighting.FinalDefend + tmpAttackValue)))) * tmpAttackValue) - fightTarget.heroFighting.heroAdditionData.minHurt;
                if (fightTarget.heroFighting.HeroHp - tmpAttackHp <= 0)
                {
                    isAddDeffendSkillTmp = true;
                    break;
                }
            }
            if (isAddDeffendSkillTmp)
            {
                //用于控制一般伤害属性的免疫技能.
                Addition addition = new Addition(0, AddWay.Other, currentRound + skillEffectPro.tRoundNum, AdditionType.AddNormalAtk);
                AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
            }
        }
        else
        {
            Addition addition = new Addition(0, AddWay.Other, currentRound + skillEffectPro.tRoundNum, AdditionType.AddNormalAtk);
            AddFightTargetInfoList(this, addition, skillEffectPro.tEffectType);
        }

    }

    /// <summary>
    /// Self-damage of tValue1 / 1000 of current HP; for example, HeroHp 800 with tValue1 250 gives
    /// 200. SkillEffectAdd applies it as a negative heal, and it never crits.
    /// </summary>
    private void SkillCostHpFirst(HeroFighting target, SkillEffectPro skillEffectPro, SkillPro skillPro, AttackInfo attackInfo, int currentRound)
    {
        switch (skillEffectPro.tTargetType)
        {
            case SkillTargetTypeEnum.SKILL_TARGET_ONE:
                attackInfo.AttackValue = (int)(HeroHp * skillEffectPro.tValue1 * 0.001f);
                attackInfo.isCrit = false;
                AddFightTargetInfoList(this, attackInfo, skillEffectPro.tEffectType);
                break;
        }
    }

    /// <summary>
    /// 自身状态调整
    /// </summary>
    /// <param name="skillEffectPro"></param>
    private void SubTargetAddEffectSelf(SkillEffectPro skillEffectPro)
    {
        // Bonus that grows with each target missing below tTargetNum, added to this effect type's
        // queued entries on the chosen side. Example for ATK: tTargetNum 3, two entries found,
        // tValue1 100 gives +0.1, turning x1.2 into x1.3. Finding more entries than tTargetNum
        // makes the bonus negative.
        List<FightTargetInfo> tmpFightTarget = new List<FightTargetInfo>();
        foreach (FightTargetInfo tmpInfo in fightTargetInfoList)
        {
            if (skillEffectPro.tIsSelf && tmpInfo.heroFighting.heroCamps == heroCamps)
            {
                if (tmpInfo.effectTypeEnum == skillEffectPro.tEffectType && !tmpFightTarget.Contains(tmpInfo))
                {
                    tmpFightTarget.Add(tmpInfo);
                }
            }
            else if (!skillEffectPro.tIsSelf && tmpInfo.heroFighting.heroCamps != heroCamps && tmpInfo.effectTypeEnum == skillEffectPro.tEffectType)
            {
                if (!tmpFightTarget.Contains(tmpInfo))
                {
                    tmpFightTarget.Add(tmpInfo);
                }
            }
        }
        // The default scale is tValue1 / 10 per missing target, truncated to a whole number before
        // it is stored as a float.
        float tmpValue = (int)((skillEffectPro.tTargetNum - tmpFightTarget.Count) * skillEffectPro.tValue1 * 0.1f);
        if (skillEffectPro.tEffectType == SkillEffectTypeEnum.SKILL_EFFECT_ADD_ORDER)
        {
            tmpValue = (skillEffectPro.tTargetNum - tmpFightTarget.Count) * skillEffectPro.tValue1;
        }
        else if (skillEffectPro.tEffectType == SkillEffectTypeEnum.SKILL_EFFECT_ADD_HP)
        {
            // The HP bonus goes onto each entry's heal amount instead of an addition, then the
            // method returns.
            tmpValue = (int)((skillEffectPro.tTargetNum - tmpFightTarget.Count) * skillEffectPro.tValue1 * 0.001f * FinalAtk);
            foreach (FightTargetInfo fightTarget in tmpFightTarget)
            {
                fightTarget.attackInfo.AttackValue += (int)tmpValue;
            }
            return;
        }
        else if (skillEffectPro.tEffectType == SkillEffectTypeEnum.SKILL_EFFECT_ADD_ATK || skillEffectPro.tEffectType == SkillEffectTypeEnum.SKILL_EFFECT_ADD_DEFENED)
        {
            tmpValue = (skillEffectPro.tTargetNum - tmpFightTarget.Count) * skillEffectPro.tValue1 * 0.001f;
        }
        foreach (FightTargetInfo fightTarget in tmpFightTarget)
        {
            // Changes the Addition object the entry holds, so every entry sharing that object
            // picks up the change.
            fightTarget.addition.Value += tmpValue;
        }
    }

    /// <summary>
    /// Overload whose additions are always good.
    /// </summary>
    private void AddAddition(List<HeroFighting> heroList, float value, AddWay addWay, int endRound, AdditionType type, SkillEffectTypeEnum effectType)
    {
        AddAddition(heroList, value, addWay, endRound, type, true, effectType);
    }

    /// <summary>
    /// Creates a separate Addition for each living hero, so a later change to one entry's value
    /// does not reach the others.
    /// </summary>
    private void AddAddition(List<HeroFighting> heroList, float value, AddWay addWay, int endRound, AdditionType type, bool isGood, SkillEffectTypeEnum effectType)
    {
        foreach (HeroFighting item in heroList)
        {
            if (item.alive)
            {
                Addition addition = new Addition(value, addWay, endRound, isGood, type);
                AddFightTargetInfoList(item, addition, effectType);
            }
        }
    }

    private void AddFightTargetInfoList(HeroFighting target, AttackInfo attackInfo, SkillEffectTypeEnum effectType)
    {
        // Queues a clone so each entry owns its attack info. Callers reuse and overwrite one
        // AttackInfo across targets, and Second builders add bonuses per entry.
        FightTargetInfo tmpFightTarget = new FightTargetInfo(target, attackInfo.Clone(), effectType);
        fightTargetInfoList.Add(tmpFightTarget);
    }

    private void AddFightTargetInfoList(HeroFighting target, Addition addition, SkillEffectTypeEnum effectType)
    {
        // The addition is queued as given, without a copy.
        FightTargetInfo tmpFightTarget = new FightTargetInfo(target, effectType, addition);
        fightTargetInfoList.Add(tmpFightTarget);
    }

    private void AddFightTargetInfoList(HeroFighting target, AttackInfo attackInfo, SkillEffectPro skillEffectPro)
    {
        // One entry per hit, so tAtkNum 3 queues three separate damage entries for the same
        // target.
        for (int i = 0; i < skillEffectPro.tAtkNum; i++)
        {
            AddFightTargetInfoList(target, attackInfo.Clone(), skillEffectPro.tEffectType);
        }
    }
    /// <summary>
    /// 增加部分命中 回避 暴击等属性
    /// </summary>
    /// <param name="skillEffectPro"></param>
    /// <param name="additonType"></param>
    /// <param name="currentRound"></param>
    private void AddRateAdditionInSecond(SkillEffectPro skillEffectPro, AdditionType additonType, int currentRound)
    {
        // Collects distinct queued heroes on the chosen side and gives each a rate change of
        // tValue1 / 10. For example, -200 gives a bad -20.
        bool isGoodBuff = skillEffectPro.tValue1 > 0;

        List<HeroFighting> battlers = new List<HeroFighting>();
        for (int i = 0; i < fightTargetInfoList.Count; i++)
        {
            if (skillEffectPro.tIsSelf)
            {
                if (fightTargetInfoList[i].heroFighting.heroCamps == heroCamps)
                {
                    if (!battlers.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        battlers.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
            }
            else
            {
                if (fightTargetInfoList[i].heroFighting.heroCamps != heroCamps)
                {
                    if (!battlers.Contains(fightTargetInfoList[i].heroFighting))
                    {
                        battlers.Add(fightTargetInfoList[i].heroFighting);
                    }
                }
            }
        }
        AddAddition(battlers, skillEffectPro.tValue1 * 0.1f, AddWay.Add, currentRound + skillEffectPro.tRoundNum, additonType, isGoodBuff, skillEffectPro.tEffectType);
    }

    #endregion
    #endregion

    /// <summary>
    /// One pending skill effect. Which field matters depends on the effect type: attackInfo for
    /// damage and heals, addition for buffs, and value for clears, silence and drain.
    /// </summary>
    private class FightTargetInfo
    {
        public SkillEffectTypeEnum effectTypeEnum;
        public HeroFighting heroFighting;
        public AttackInfo attackInfo;
        public Addition addition;
        public int value;

        public FightTargetInfo()
        {

        }

        /// <summary>
        /// Used only through the three-argument attackInfo constructor, which sets the effect type
        /// afterwards.
        /// </summary>
        public FightTargetInfo(HeroFighting heroFighting, AttackInfo attackInfo)
        {
            this.attackInfo = attackInfo;
            this.heroFighting = heroFighting;
        }

        public FightTargetInfo(HeroFighting heroFighting, SkillEffectTypeEnum type, int value)
        {
            this.heroFighting = heroFighting;
            this.effectTypeEnum = type;
            this.value = value;
        }

        public FightTargetInfo(HeroFighting heroFighting, SkillEffectTypeEnum type, Addition addition)
        {
            this.heroFighting = heroFighting;
            this.effectTypeEnum = type;
            this.addition = addition;
        }

        public FightTargetInfo(HeroFighting heroFighting, AttackInfo attackInfo, SkillEffectTypeEnum skillEffectTypeEnum) : this(heroFighting, attackInfo)
        {
            this.effectTypeEnum = skillEffectTypeEnum;
        }
    }

    /// <summary>
    /// Revive data from gems. GetReviveInfo scales the values, and CostBlood rolls reviveRate as a
    /// percent.
    /// </summary>
    public class ReviveInfo
    {
        public int reviveRate;
        public GemTypeEnum gemType;
        public float hpPercent;
        public float atkPercent;
        public float defendPercent;
    }
}
