/*
 * Parses tab-separated config tables, one row per line, into lookup collections on the manager and
 * links rows across tables by id as they load. Each loader clears its target collection, splits
 * the text on '\n' and each line on '\t', logs and skips any line shorter than its column minimum,
 * then reads fields in a fixed order, parsing numbers with int.Parse. References are resolved
 * during loading, so call order matters: elite stages before gates, gates before gate chapters,
 * advance elites before advance lists before activities, and type tables before their task tables.
 * A missing reference is logged, and depending on the loader the row is dropped, kept with the
 * link unset, or, for activities, stored as null.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public partial class DownLoadDataManger : MonoBehaviour {


    /*闯关表*/

    void LoadGatePro(string text) {
        // Reloading rebuilds the stage table from scratch; mMaxGateId and the first elite opening
        // gate are recomputed below from the new rows.
        gateProList.Clear();

        // A trailing newline leaves an empty last element; it splits into one field, fails the
        // column check, and is skipped with a log rather than parsed.
        String[] mylineArr = text.Split('\n');

        // Only the minimum for the skip check; a full row is read as 22 fields: id, name, desc,
        // hero name, chapter, main seat, nine seats, custom id, cost, rule, sweep count, two
        // backgrounds, first reward.
        int columnNum = 9;

        mMaxGateId = 0;
        // Holds the previous row's id so the loop can check that ids rise strictly down the file.
        int tmpGateId = 0;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadGatePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;

            GatePro p = new GatePro();
            p.tId = int.Parse(strSplit[index++].Trim());
            // The order check only logs; an out-of-order or repeated row is still parsed and
            // stored.
            if (p.tId <= tmpGateId) {
                Debuger.LogError("gateId sort err , gateId" + p.tId + " before gateProId = " + tmpGateId);
            }
            tmpGateId = p.tId;

            p.tName = strSplit[index++];
            p.tDesc = strSplit[index++];
            p.tMainHeroName = strSplit[index++];
            p.tChapterId = int.Parse(strSplit[index++]);
            p.tMainHeroSeatId = int.Parse(strSplit[index++].Trim());

            // Nine seats, stored 0-based but reported 1-based in the log, so seat 1 is index 0.
            p.mSeatHeroList = new int[9];
            for (int i = 0; i < 9; i++) {
                int tmpId = int.Parse(strSplit[index++].Trim());
                p.mSeatHeroList[i] = tmpId;
                // Zero or a negative id marks an empty seat and is not looked up; any positive id
                // must exist in gateHeroProData, which therefore has to be loaded first.
                if (tmpId > 0 && !gateHeroProData.ContainsKey(tmpId)) {
                    Debuger.LogError("LoadGatePro gateHeroPro not found, gateProId = " + p.tId + " gateHeroProId = " + tmpId + " seatId = " + (i + 1));
                }
            }
            // tMainHeroSeatId is 1-based, so seat 5 reads index 4; the value must be 1 to 9 for
            // this index to exist.
            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData.ContainsKey(p.mSeatHeroList[p.tMainHeroSeatId - 1])) {
                Debuger.LogError("LoadGatePro tMainHeroSeatId err, p.mSeatHeroList[p.tMainHeroSeatId-1] = " + p.mSeatHeroList[p.tMainHeroSeatId - 1] + " gateProId = " + p.tId);
            }

            p.tCustomGateProId = int.Parse(strSplit[index++].Trim());

            // mMaxGateId ends as the largest id seen, independent of row order, e.g. rows 3, 7, 5
            // leave 7.
            if (p.tId > mMaxGateId) {
                mMaxGateId = p.tId;
            }

            p.tCostMuscle = int.Parse(strSplit[index++].Trim());
            p.tRuleId = int.Parse(strSplit[index++].Trim());

            p.tMaxSweepNum = int.Parse(strSplit[index++].Trim());

            p.tBGUp = strSplit[index++].Trim();
            p.tBGDown = strSplit[index++].Trim();

            p.tFirstRewardProId = int.Parse(strSplit[index++].Trim());
            // The stage's rewards are its reward rule's (loaded before this table); the stage is a
            // drop stage of each item among them.
            if (mRuleRewardProList.ContainsKey(p.tRuleId)) {
                p.mRewardGoodList = mRuleRewardProList[p.tRuleId].mRewardGoodProList;
            }
            // Each item among the rewards records this stage in its mGetGateProList, so one item
            // can list several stages; non-item rewards are ignored.
            foreach (RewardGoodPro r in p.mRewardGoodList) {
                if (r.mCard is ItemPro) {
                    ((ItemPro)r.mCard).mGetGateProList.Add(p);
                }
            }

            // A repeated id is logged and the later row replaces the earlier one in the
            // dictionary.
            if (gateProList.ContainsKey(p.tId)) {
                Debug.LogError("GatePro id repeat tId = " + p.tId);
            }
            gateProList[p.tId] = p;

        }
        // The elite stages open with the lowest opening gate of the normal elites, loaded before this table.
        mFirstEliteOpenGate = null;
        // mEliteProList holds only normal elites, so other elite types never set this gate.
        // Example: opening conditions 105, 102 and 999 where 999 is not a gate give gate 102.
        foreach (ElitePro e in mEliteProList.Values) {
            if (gateProList.ContainsKey(e.tOpenCondition) && (mFirstEliteOpenGate == null || e.tOpenCondition < mFirstEliteOpenGate.tId)) {
                mFirstEliteOpenGate = gateProList[e.tOpenCondition];
            }
        }
        Debuger.Log("LoadGatePro Success");

    }

    void LoadElitePro(string text) {
        // Both maps are rebuilt together: mAllEliteProList keeps every elite row, mEliteProList
        // only the normal ones.
        mAllEliteProList.Clear();
        mEliteProList.Clear();

        String[] mylineArr = text.Split('\n');

        // Only the minimum for the skip check; a full row is read as 25 fields, including one
        // skipped column after the description.
        int columnNum = 9;

        mMaxGateId = 0;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadElitePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;

            ElitePro p = new ElitePro();
            p.tId = int.Parse(strSplit[index++].Trim());
            p.tName = strSplit[index++].Trim();
            p.tDesc = strSplit[index++];
            // 头像
            index++;
            p.tChapterId = int.Parse(strSplit[index++]);

            p.tMainHeroSeatId = int.Parse(strSplit[index++].Trim());
            p.mSeatHeroList = new int[9];
            for (int i = 0; i < 9; i++) {
                // Same seat rule as stages: positive ids must exist in gateHeroProData, and zero
                // or less means an empty seat.
                int tmpId = int.Parse(strSplit[index++]);
                p.mSeatHeroList[i] = tmpId;
                if (tmpId > 0 && !gateHeroProData.ContainsKey(tmpId)) {
                    Debuger.LogError("LoadElitePro eliteProId = " + p.tId + "  gateHeroProId = " + tmpId + " seatId = " + (i + 1));
                }
            }
            // tMainHeroSeatId is 1-based and must be 1 to 9 to index mSeatHeroList.
            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData.ContainsKey(p.mSeatHeroList[p.tMainHeroSeatId - 1])) {
                Debuger.LogError("Load LoadElitePro tMainHeroSeatId not found, p.mSeatHeroList[p.tMainHeroSeatId - 1] = " + p.mSeatHeroList[p.tMainHeroSeatId - 1] + " eliteProProId = " + p.tId);
            }

            p.tDailyWinNum = int.Parse(strSplit[index++]);
            p.tDailyGoldAtkNum = int.Parse(strSplit[index++]);
            p.tOpenCondition = int.Parse(strSplit[index++]);
            p.tRuleType = (RuleTypeEnum)int.Parse(strSplit[index++].Trim());
            // The rule id is read here but resolved only after the whole row is parsed, in the
            // switch on tRuleType below.
            int ruleId = int.Parse(strSplit[index++].Trim());
            p.tType = (EliteTypeEnum)int.Parse(strSplit[index++].Trim());
            p.tCostMuscle = int.Parse(strSplit[index++].Trim());
            p.tBGUp = strSplit[index++].Trim();
            p.tBGDown = strSplit[index++].Trim();
            p.tGoldAtkCost = int.Parse(strSplit[index++].Trim());

            // One-to-one and reward rules append their goods to p.mRewardGoodList, while
            // multi-to-one replaces the list with the rule's own list. An unknown rule type is
            // logged and the elite is still stored with no rewards added.
            switch (p.tRuleType) {
                case RuleTypeEnum.RULE_ONE_TO_ONE:
                    if (mRuleOneToOneProList.ContainsKey(ruleId)) {
                        RuleOneToOnePro rulePro = mRuleOneToOneProList[ruleId];
                        foreach (RuleOneToOneReward rReward in rulePro.mRuleOneToOneRewardList) {
                            p.mRewardGoodList.Add(rReward.mRewardGoodPro);
                        }
                    } else {
                        Debuger.LogError("LoadElitePro rule not found, roleId = " + ruleId + " RuleTypeEnum = " + p.tRuleType + " eliteProId = "
                                        + p.tId);
                    }
                    break;
                case RuleTypeEnum.RULE_REWARD:
                    if (mRuleRewardProList.ContainsKey(ruleId)) {
                        foreach (RewardGoodPro rg in mRuleRewardProList[ruleId].mRewardGoodProList) {
                            p.mRewardGoodList.Add(rg);
                        }
                    } else {
                        Debuger.LogError("LoadElitePro rule not found, roleId = " + ruleId + "  ruleType = " + p.tRuleType + "  id = "
                                        + p.tId);
                    }
                    break;
                case RuleTypeEnum.RULE_MULI_TO_ONE:
                    if (mRuleMuliToOneProDic.ContainsKey(ruleId)) {
                        p.mRewardGoodList = mRuleMuliToOneProDic[ruleId].mRewardGoodProList;
                    } else {
                        Debuger.LogError("LoadElitePro rule not found, roleId = " + ruleId + "  ruleType = " + p.tRuleType + "  id = "
                                        + p.tId);
                    }
                    break;
                default:
                    Debuger.LogError("LoadElitePro ruleType err, ruleType = " + p.tRuleType);
                    break;
            }

            // Only normal elites feed mEliteProList, which LoadGatePro and LoadEliteChapterPro
            // read; every elite, any type, goes into mAllEliteProList, which the activity loaders
            // look up.
            if (p.tType == EliteTypeEnum.ELITE_TYPE_NORMAL) {
                mEliteProList[p.tId] = p;
            }
            mAllEliteProList[p.tId] = p;
        }
        Debuger.Log("LoadElitePro Success");

    }

    /// <summary>
    /// Builds one activity from a row starting at index, which the caller passes as 2, just after
    /// id and type. Fields: module id, name, hero id, show flag, open text, seven skipped columns,
    /// reward text, country, cannot-enter text and sort id, so a row needs 18 fields. Returns null
    /// when the type is unsupported or a referenced advance list or hero is missing.
    /// </summary>
    ActivityPro CreateActivityPro(int id, ActivityTypeEnum type, String[] strSplit, int index) {
        ActivityPro activityPro = null;
        // The module id is read before the type switch because an advance activity needs it to
        // find its advance list, and every type stores it afterwards.
        int moduleId = int.Parse(strSplit[index++].Trim());

        switch (type) {
            case ActivityTypeEnum.ACTIVITY_TYPE_ADVANCE:
                activityPro = new ActivityChildAdvancePro();
                ActivityChildAdvancePro advancePro = activityPro as ActivityChildAdvancePro;
                // Requires LoadActivityAdvancePro to have run; a missing advance list rejects the
                // whole activity.
                if (mActivityAdvanceProList.ContainsKey(moduleId)) {
                    advancePro.mAdvancePro = mActivityAdvanceProList[moduleId];
                }
                else {
                    Debuger.LogError("CreateActivityPro ActivityChildAdvancePro not found, ActivityChildAdvancePro id = " + moduleId + " ActivityPro id = " + id);
                    return null;
                }
                break;
            case ActivityTypeEnum.ACTIVITY_TYPE_DEVIL:
                activityPro = new ActivityChildDevilPro();
                break;
            case ActivityTypeEnum.ACTIVITY_TYPE_TREASURE:
                activityPro = new ActivityChildTreasurePro();
                break;
			case ActivityTypeEnum.ACTIVITY_TYPE_PRACTICE_TOWER:
                // The practice tower has no subclass and uses the base activity type.
                activityPro = new ActivityPro();
                break;
            default:
                Debuger.LogError("CreateActivityPro type err, type = " + type + " id = " + id);
                return null;
        }

        activityPro.tId = id;
        activityPro.tType = type;
        activityPro.tModuleId = moduleId;
        activityPro.tName = strSplit[index++].Trim();

        int heroProId = int.Parse(strSplit[index++].Trim());
        // A hero missing from heroProList rejects the activity, whatever its type.
        if (heroProList.ContainsKey(heroProId)) {
            activityPro.mHeroPro = heroProList[heroProId];
        }
        else {
            Debuger.LogError("CreateActivityPro heroPro not found, heroProId = " + heroProId + " activityId = " + id);
            return null;
        }

        activityPro.tIsNeedShow = int.Parse(strSplit[index++].Trim());
        activityPro.tOpenStr = strSplit[index++].Trim();

        // Skips seven columns between the open text and the reward text; they are not read.
        index += 7;

        activityPro.tRewardStr = strSplit[index++].Trim();
        activityPro.tCountryNeed = (CountryTypeEnum)int.Parse(strSplit[index++].Trim());
        activityPro.tCannotEnterDesc = strSplit[index++].Trim();
        
        activityPro.tSortId = int.Parse(strSplit[index++].Trim());

        return activityPro;
    }

    /* 挑战 高级挑战关卡列表 */
    void LoadActivityAdvanceElitePro(string text) {
        mActivityAdvanceEliteProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadActivityAdvanceElitePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            ActivityAdvanceElitePro p = new ActivityAdvanceElitePro();
            // Rows are keyed by id; a repeated id keeps the later row.
            p.tId = int.Parse(strSplit[index++].Trim());

            int heroProId = int.Parse(strSplit[index++].Trim());
            // A missing hero drops the row entirely, so later tables that reference this id will
            // not find it.
            if (heroProList.ContainsKey(heroProId)) {
                p.mHeroPro = heroProList[heroProId];
            }
            else {
                Debuger.LogError("LoadActivityAdvanceElitePro heroPro not found, heroProId = " + heroProId + " ActivityAdvanceEliteProId = " + p.tId);
                continue;
            }
            
            p.tRewardStr = strSplit[index++].Trim();

            int eliteProId = int.Parse(strSplit[index++].Trim());
            // Looks in mAllEliteProList, so an elite of any type can be used. A missing elite is
            // only logged and the row is kept with mElitePro unset.
            if (mAllEliteProList.ContainsKey(eliteProId)) {
                p.mElitePro = mAllEliteProList[eliteProId];
            }
            else {
                Debuger.LogError("LoadActivityAdvanceElitePro elitePro not found, eliteProId = " + eliteProId + " ActivityAdvanceEliteProId = " + p.tId);
            }

            p.tCrossMaxNum = int.Parse(strSplit[index++].Trim());
			p.tRecommentStr = strSplit[index++];
            

            mActivityAdvanceEliteProList[p.tId] = p;
        }
        Debuger.Log("LoadActivityAdvanceElitePro Success");

    }

    /* 高级挑战 列表 */
    void LoadActivityAdvancePro(string text) {
        // Needs mActivityAdvanceEliteProList filled first, and must run before LoadActivityPro,
        // whose advance activities look up these lists.
        mActivityAdvanceProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadActivityAdvancePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;

            // Several rows may share an id; they merge into one list. Example: rows (5, 101) and
            // (5, 102) give list 5 holding entries 101 and 102.
            int id = int.Parse(strSplit[index++].Trim());
            ActivityAdvancePro p = null;
            if (mActivityAdvanceProList.ContainsKey(id)) {
                p = mActivityAdvanceProList[id];
            }
            else {
                p = new ActivityAdvancePro();
                p.tId = id;
                mActivityAdvanceProList[p.tId] = p;
            }

            int advanceEliteProPuzzleId = int.Parse(strSplit[index++].Trim());
            if (mActivityAdvanceEliteProList.ContainsKey(advanceEliteProPuzzleId)) {
                // Keyed by the entry's id, so the same pair listed twice is stored once.
                p.mActivityAdvanceEliteProList[advanceEliteProPuzzleId] = mActivityAdvanceEliteProList[advanceEliteProPuzzleId];
            }
            else {
                Debuger.LogError("LoadActivityAdvancePro ActivityAdvanceElitePro not found, ActivityAdvanceElitePro Id = " + advanceEliteProPuzzleId );
            }
        }
        Debuger.Log("LoadActivityAdvancePro Success");

    }

    /* 恶魔挑战列表 */
    void LoadActivityDevilPro(string text) {
        mActivityDevilProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadActivityDevilPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            ActivityDevilPro p = new ActivityDevilPro();
            // Rows are grouped first by id, then by level within that id.
            p.tId = int.Parse(strSplit[index++].Trim());
            p.tLv = int.Parse(strSplit[index++].Trim());

            int elitePuzzleId = int.Parse(strSplit[index++].Trim());
            // A missing elite or hero is logged, and the row is still stored with that link unset.
            if (mAllEliteProList.ContainsKey(elitePuzzleId)) {
                p.mElitePro = mAllEliteProList[elitePuzzleId];
            }
            else {
                Debuger.LogError("LoadActivityDevilPro ElitePro not found, eliteProId = " + elitePuzzleId );
            }
            p.tRewardStr = strSplit[index++].Trim();

            int heroProId = int.Parse(strSplit[index++].Trim());
            if (heroProList.ContainsKey(heroProId)) {
                p.mHeroPro = heroProList[heroProId];
            }
            else {
                Debuger.LogError("LoadActivityDevilPro HeroPro not found, heroProId = " + heroProId );
            }

            if (!mActivityDevilProList.ContainsKey(p.tId)) {
                mActivityDevilProList[p.tId] = new Dictionary<int, ActivityDevilPro>();
            }
            // A repeated id and level pair keeps the later row.
            mActivityDevilProList[p.tId][p.tLv] = p;
        }
        Debuger.Log("LoadActivityDevilPro Success");

    }

    /* 藏宝 活动Id 对应 规则加载 */
    void LoadActivityTreasurePro(string text) {
        mActivityTreasureProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadActivityTreasurePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            ActivityTreasurePro p = new ActivityTreasurePro();

            p.tId = int.Parse(strSplit[index++].Trim());
            // Only the id and the rule text are kept; the text is stored as read and not parsed
            // here.
            p.tRuleStr = strSplit[index++].Trim();
            mActivityTreasureProList[p.tId] = p;
        }
        Debuger.Log("LoadActivityTreasurePro Success");

    }

    /* 藏宝 活动Id 对应 规则加载 */
    void LoadActivityTreasureSliverPro(string text) {
        mActivityTreasureSliverProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadActivityTreasureSliverPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            ActivityTreasureSliverPro p = new ActivityTreasureSliverPro();

            p.tId = int.Parse(strSplit[index++].Trim());
            // The parent treasure table must be loaded first; a row whose parent is missing is
            // dropped.
            int treasureProId = int.Parse(strSplit[index++].Trim());
            if (!mActivityTreasureProList.ContainsKey(treasureProId)) {
                Debuger.LogError("LoadActivityTreasureSliverPro mActivityTreasurePro not found, sliverId = " + p.tId + "  treasureId = " + treasureProId);
                continue;
            }
            p.mActivityTreasurePro = mActivityTreasureProList[treasureProId];

            // Each value is kept twice, as display text and as a number, e.g. tEnterLvStr
            // alongside tEnterLv.
            p.tEnterLvStr = strSplit[index++].Trim();
            p.tEnterLv = int.Parse(strSplit[index++].Trim());
            p.tCostSliverStr = strSplit[index++].Trim();
            p.tCostSliver = int.Parse(strSplit[index++].Trim());
            p.tOverSearchNum = int.Parse(strSplit[index++].Trim());
            p.tOverDeadNum = int.Parse(strSplit[index++].Trim());

            mActivityTreasureSliverProList[p.tId] = p;
        }
        Debuger.Log("LoadActivityTreasureSliverPro Success");

    }

    /* 藏宝 格子事件 对应表 */
    void LoadActivityTreasureEventPro(string text) {
        mActivityTreasureEventProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadActivityTreasureEventPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            ActivityTreasureEventPro p = new ActivityTreasureEventPro();
            p.tId = int.Parse(strSplit[index++].Trim());
            p.tType = (TreasureEventEnum)int.Parse(strSplit[index++].Trim());
            // The third column is skipped; the user description is the fourth.
            index++;
            p.tDescForUser = strSplit[index++].Trim();

            mActivityTreasureEventProList[p.tId] = p;
        }
        Debuger.Log("LoadActivityTreasureEventPro Success");

    }

    /* 活动列表 */
    void LoadActivityPro(string text) {
        mActivityProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadActivityPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            int id = int.Parse(strSplit[index++].Trim());
            // The type is cast from its number without a range check, so an unlisted number
            // reaches the default case in CreateActivityPro, which logs it and returns null.
            ActivityTypeEnum type = (ActivityTypeEnum)int.Parse(strSplit[index++].Trim());

            // A failed row still stores its id, with a null value, so readers of mActivityProList
            // must allow null entries.
            mActivityProList[id] = CreateActivityPro(id, type, strSplit, index);
        }
        Debuger.Log("LoadActivityPro Success");

    }

    /* 院长打分等级次数规则表 */
    void LoadStudentRewardPro(string text) {
        mStudentRewardProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadStudentRewardPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            StudentRewardPro p = new StudentRewardPro();
            // Keyed by level; a repeated level keeps the later row.
            p.tLv = int.Parse(strSplit[index++].Trim());

            TableType tId = (TableType)int.Parse(strSplit[index++].Trim());
            int num = int.Parse(strSplit[index++].Trim());

            int goldNum = int.Parse(strSplit[index++].Trim());
            // Builds the reward from the table type, count and gold columns, passing true as the
            // last argument.
            p.mRewardGoodPro = CreateRewardPro(tId, num,goldNum, true);
            mStudentRewardProList[p.tLv] = p;
        }
        Debuger.Log("LoadStudentRewardPro Success");
    }
    //大类型
    void LoadTaskMainTypePro(string text) {
        mTaskMainTypeProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadTaskMainTypePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            TaskMainTypePro p = new TaskMainTypePro();
            // Keyed by the type enum, so each main task type has one entry; a repeated type keeps
            // the later row.
            p.tId = (TaskMainTypeEnum)int.Parse(strSplit[index++].Trim());
            p.tSort = int.Parse(strSplit[index++].Trim());
            p.tIconImg = strSplit[index++].Trim();
            mTaskMainTypeProList[p.tId] = p;
        }
    }
    void LoadTaskMainPro(string text) {
        mTaskMainProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadTaskMainPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            TaskMainPro p = new TaskMainPro();
            p.tId = int.Parse(strSplit[index++].Trim());
            p.tType = (TaskMainTypeEnum)int.Parse(strSplit[index++].Trim());
            // Reads id, type, one skipped column, description and title, then skips three more
            // columns, so the reward id sits at index 8.
            index++;
            p.tDescForUser = strSplit[index++].Trim();
            p.tTitle = strSplit[index++].Trim();

            index += 3;
            int rewardId = int.Parse(strSplit[index++].Trim());
            // A missing reward rule drops the task, while a missing type below is only logged and
            // the task is kept with no type link.
            if (mRuleRewardProList.ContainsKey(rewardId)) {
                p.mRuleRewardPro = mRuleRewardProList[rewardId];
            }
            else {
                Debuger.LogError("LoadTaskMainPro ruleId err, ruleId = " + rewardId + " id = " + p.tId);
                continue;
            }

            if (mTaskMainTypeProList.ContainsKey(p.tType)) {
                p.mTaskMainTypePro = (mTaskMainTypeProList[p.tType]);
            }
            else {
                Debuger.LogError("LoadTaskMainPro type err, type = " + p.tType);
            }

            mTaskMainProList[p.tId] = p;
        }
        Debuger.Log("LoadTaskMainPro Success");
    }

    //大类型
    void LoadTaskDailyTypePro(string text) {
        mTaskDailyTypeProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadTaskDailyTypePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            TaskDailyTypePro p = new TaskDailyTypePro();
            // Keyed by the daily type enum, which LoadTaskDailyPro looks up, so this table must
            // load first.
            p.tId = (TaskDailyTypeEnum)int.Parse(strSplit[index++].Trim());
            p.tIconImg = strSplit[index++].Trim();
            mTaskDailyTypeProList[p.tId] = p;
        }
        Debuger.Log("LoadTaskDailyTypePro Success");
    }

    void LoadTaskDailyPro(string text) {
        mTaskDailyProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadTaskDailyPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            TaskDailyPro p = new TaskDailyPro();
            p.tId = int.Parse(strSplit[index++].Trim());

            TaskDailyTypeEnum tDailyId = (TaskDailyTypeEnum)int.Parse(strSplit[index++].Trim());

            // An unknown daily type drops the row before the remaining fields are read.
            if (mTaskDailyTypeProList.ContainsKey(tDailyId)) {
                p.mTaskDailyTypePro = (mTaskDailyTypeProList[tDailyId]);
            }
            else {
                Debuger.LogError("LoadTaskDailyPro type err, type = " + tDailyId + " id = " + p.tId);
                continue;
            }

            // Skips index 2; description and title follow, then sort order and the level range.
            index++;
            p.tDescForUser = strSplit[index++].Trim();
            p.tTitle = strSplit[index++].Trim();
            p.tSort = int.Parse(strSplit[index++].Trim());

            // tOpenLvMin and tOpenLvMax are stored as read; this loader does not check that min is
            // at most max.
            p.tOpenLvMin = int.Parse(strSplit[index++].Trim());
            p.tOpenLvMax = int.Parse(strSplit[index++].Trim());

            // Seven values, at indices 8 to 14, are written into p.tValue, which must already have
            // at least seven slots; the reward id follows at index 15.
            for (int i = 0; i < 7; i++) {
                p.tValue[i] = int.Parse(strSplit[index++].Trim());
            }

            int rewardId = int.Parse(strSplit[index++].Trim());
            // A missing reward rule is logged and the task is still stored with mRuleRewardPro
            // unset.
            if (mRuleRewardProList.ContainsKey(rewardId)) {
                p.mRuleRewardPro = mRuleRewardProList[rewardId];
            }
            else {
                Debuger.LogError("LoadTaskDailyPro reward err, rewardId = " + rewardId + "  id = " + p.tId);
            }

            mTaskDailyProList[p.tId] = p;
        }
        Debuger.Log("LoadTaskDailyPro Success");
    }
    /* 精英关卡所有章节 */
    void LoadEliteChapterPro(string text) {
        mEliteChapterPro.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadEliteChapterPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            EliteChapterPro p = new EliteChapterPro();
            p.tId = int.Parse(strSplit[index++].Trim());
            p.tName = strSplit[index++];
            // A missing hero is logged and the chapter is still stored with mHeroPro unset.
            p.tHeroProId = int.Parse(strSplit[index++].Trim());
            if (heroProList.ContainsKey(p.tHeroProId)) {
                p.mHeroPro = heroProList[p.tHeroProId];
            }
            else {
                Debuger.LogError(" Load EliteChapterPro Error heroPro not found , tHeroProId : " + p.tHeroProId + "in EliteChapter id :" + p.tId);
            }

            p.mEliteProList = new Dictionary<int, ElitePro>();
            // Scans every normal elite for each chapter and keeps those whose tChapterId matches,
            // so LoadElitePro must run first and non-normal elites never appear here.
            foreach (ElitePro rgp in mEliteProList.Values) {
                if (rgp.tChapterId == p.tId) {
                    p.mEliteProList[rgp.tId] = rgp;
                }
            }

            mEliteChapterPro[p.tId] = p;
        }
        Debuger.Log("LoadEliteChapterPro Success");
    }

    void LoadNoticeMsgTypePro(string text) {
        mNoticeMsgTypeProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadNoticeMsgTypePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            NoticeMsgTypePro p = new NoticeMsgTypePro();
            p.tId = (NoticeMsgTypeEnum)int.Parse(strSplit[index++].Trim());

            // The format text is kept untrimmed, unlike the four string values that follow.
            p.tFormatMsg = strSplit[index++];
            p.mStrValueArr = new string[4];
            // Four string values at indices 2 to 5; index 6 is skipped, and four integers follow
            // at 7 to 10.
            for (int i = 0; i < 4; i++) {
                p.mStrValueArr[i] = strSplit[index++].Trim();
            }
            //把什么什么转换成客户端属性四个名字。
            index++;

            p.mIntValueArr = new int[4];
            for (int i = 0; i < 4; i++) {
                p.mIntValueArr[i] = int.Parse(strSplit[index++].Trim());
            }

            mNoticeMsgTypeProList[p.tId] = p;
        }
        Debuger.Log("LoadNoticeMsgTypePro Success");
    }

    /// <summary>
    /// 数值表。。主要是解决星星多少，随便定的问题
    /// </summary>
    /// <param name="text"></param>
    void LoadNumPro(string text) {
        mNumProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadNoticeMsgTypePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            NumPro p = new NumPro();
            // A plain id-to-name table; a repeated id keeps the later row.
            p.tId = int.Parse(strSplit[index++].Trim());
            p.tName = strSplit[index++].Trim();
            mNumProList[p.tId] = p;
        }
    }

    /* 闯关 主页面关卡 */
    void LoadGateChapterPro(string text) {
        gateChapterProList.Clear();
        // The dictionary gives lookup by id; the list keeps file order, which the next-chapter
        // links below are built from.
        mGateChapterProListArr.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        int tmpChapterId = 0;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadGateChapterPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;

            GateChapterPro p = new GateChapterPro();
            p.tId = int.Parse(strSplit[index++].Trim());
            p.tName = strSplit[index++];
            p.tOpenLv = int.Parse(strSplit[index++].Trim());
            p.tSweepRuleRewardProId = int.Parse(strSplit[index++].Trim());
            // Three star tiers, each a needed-star count followed by a rule id, using six columns
            // in all.
            for (int i = 0; i < 3; i++) {
                p.mStarRewardArr[i].tNeedStar = int.Parse(strSplit[index++].Trim());
                p.mStarRewardArr[i].tRuleId = int.Parse(strSplit[index++].Trim());
                // TryGetValue leaves mRuleRewardPro null when the rule id is unknown, and nothing
                // is logged.
                mRuleRewardProList.TryGetValue(p.mStarRewardArr[i].tRuleId, out p.mStarRewardArr[i].mRuleRewardPro);
            }

            p.tHeroProId = int.Parse(strSplit[index++].Trim());

            p.gateProPool = new Dictionary<int, GatePro>();

            // Ids must rise strictly; a row failing the check is logged but still added to both
            // collections.
            if (p.tId <= tmpChapterId) {
                Debuger.LogError("LoadGateChapterPro sort err, tId " + p.tId);
            }
            tmpChapterId = p.tId;
            mGateChapterProListArr.Add(p);
            gateChapterProList[p.tId] = p;
        }

        // Gates are linked after all chapters are read; gateProList must already be loaded.
        // mMaxGatePro becomes the chapter's gate with the highest id, e.g. gates 12, 15 and 13
        // give 15, and it stays null if the chapter has no gates.
        foreach (GateChapterPro p in gateChapterProList.Values) {
            foreach (GatePro pp in gateProList.Values) {
                if (pp.tChapterId == p.tId) {
                    p.gateProPool[pp.tId] = pp;
                    if (p.mMaxGatePro == null) {
                        p.mMaxGatePro = pp;
                    }
                    else {
                        if (p.mMaxGatePro.tId < pp.tId) {
                            p.mMaxGatePro = pp;
                        }
                    }
                }
            }
        }

        //设置 下一章节指向
        for (int i = 0, max = mGateChapterProListArr.Count; i < max; i++) {
            GateChapterPro p = mGateChapterProListArr[i];
            // Links follow file order, not id order: rows 1, 2 and 3 give 1 to 2, 2 to 3, and 3 to
            // null.
            if (i + 1 >= max) {
                p.mNextGateChapterPro = null;
            }
            else {
                p.mNextGateChapterPro = mGateChapterProListArr[i + 1];
            }
        }

        Debuger.Log("LoadGateChapterPro Success");
    }

    void LoadRankerTelentPro(string text) {
        mRankerTelentProList.Clear();

        String[] mylineArr = text.Split('\n');

        int columnNum = 2;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadRankerTelentPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            RankerTelentPro p = new RankerTelentPro();
            // Grouped by talent type, then keyed by level within each group; a repeated type and
            // level pair keeps the later row.
            p.tTelentType = (RankerSkillTypeEnum)int.Parse(strSplit[index++].Trim());
            p.tLv = int.Parse(strSplit[index++].Trim());
            p.tCostPoint = int.Parse(strSplit[index++].Trim());
            p.tIncValue = int.Parse(strSplit[index++].Trim());

            if (!mRankerTelentProList.ContainsKey(p.tTelentType)) {
                // A group is created the first time its type appears, and its type is recorded on
                // it.
                mRankerTelentProList[p.tTelentType] = new RankerTelentProListByType();
                mRankerTelentProList[p.tTelentType].tTelentType = p.tTelentType;
            }
            mRankerTelentProList[p.tTelentType].mRankerTelentProList[p.tLv] = p;
        }
        Debuger.Log("LoadRankerTelentPro success");
    }

    void LoadRankerTelentTypePro(string text) {
        mRankerTelentTypeProList.Clear();

        String[] mylineArr = text.Split('\n');

        // Only the minimum for the skip check; a full row is read as five fields: skill type,
        // ranker type, image, name and description.
        int columnNum = 3;

        foreach (string line in mylineArr) {
            string[] strSplit = line.Split('\t');
            if (strSplit.Length < columnNum) {
                Debuger.LogError("LoadRankerTelentTypePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strSplit.Length);
                continue;
            }

            int index = 0;
            RankerTelentTypePro p = new RankerTelentTypePro();
            p.mRankerSkillTypeEnum = (RankerSkillTypeEnum)int.Parse(strSplit[index++].Trim());
            p.mRankerTypeEnum = (RankerTypeEnum)int.Parse(strSplit[index++].Trim());
            p.tImg = strSplit[index++].Trim();
            p.tName = strSplit[index++].Trim();
            p.tDesc = strSplit[index++].Trim();

            // Grouped by ranker type, then keyed by skill type within each group; a repeated pair
            // keeps the later row.
            if (!mRankerTelentTypeProList.ContainsKey(p.mRankerTypeEnum)) {
                mRankerTelentTypeProList[p.mRankerTypeEnum] = new RankerTelentTypeList();
                mRankerTelentTypeProList[p.mRankerTypeEnum].mmRankerTypeEnum = p.mRankerTypeEnum;
            }
            mRankerTelentTypeProList[p.mRankerTypeEnum].mRankerTelentTypeProList[p.mRankerSkillTypeEnum] = p;

        }
        Debuger.Log("LoadRankerTelentTypePro success");
    }

}
