/*
 * Builds in-memory lookup tables for many game features from downloaded tab-separated text, and
 * provides getters that read some of those tables. Each Load method takes a whole table as one
 * string and splits it into lines on '\n'. It then either reads a line's tab-separated fields by
 * position or hands the whole line to the row type's constructor, and stores the row in a
 * dictionary or list field of this partial class. Every loader clears its own collection first, so
 * running it again replaces the table instead of appending to it. Some loaders resolve ids against
 * tables filled elsewhere, and the practice tower loaders share one layer dictionary, so those
 * tables must be loaded in a set order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public partial class DownLoadDataManger:MonoBehaviour
{
    #region 付费打赏
    /// <summary>
    /// Parses pay-sum reward rows by position: field 0 tId, 1 tUserSeeDesc, 2 tRewardDesc, 3 a
    /// reward rule id, field 4 skipped, 5 tPayGold. Rows are keyed by tId through the indexer, so a
    /// later row with the same id replaces an earlier one. Reward rules are resolved through
    /// mRuleRewardProList, which has to be filled before this runs.
    /// </summary>
    private void LoadPaySumRewardPro(string text)
    {
        mPaySumRewardProDic.Clear();
        mMaxPaySumGold = 0;
        // A table that ends with '\n' leaves a final empty string in this array, which the
        // field-count check below then logs and skips.
        string[] proLineList = text.Split('\n');
        int columnCheckNum = 2;
        foreach (string proLine in proLineList)
        {
            string[] proSplit = proLine.Split('\t');
            // A line that splits into fewer than two fields is logged and skipped; for example,
            // the empty string gives one field. A line that passes is read up to index 5, so it
            // must have at least six fields.
            if (proSplit.Length < columnCheckNum)
            {
                Debuger.LogError("LoadPayOneRewardPro columnNumErr expect columnNum = " + columnCheckNum + " reality columnNum = " + proSplit.Length + " " + proLine);
                continue;
            }
            int localIndex = 0;
            PaySumRewardPro paySumRewardPro = new PaySumRewardPro();
            paySumRewardPro.tId = int.Parse(proSplit[localIndex++].Trim());
            paySumRewardPro.tUserSeeDesc = proSplit[localIndex++].Trim();
            paySumRewardPro.tRewardDesc = proSplit[localIndex++].Trim();
            int rewardRuleId = int.Parse(proSplit[localIndex++].Trim());
            // When the rule id is unknown, the row is still stored with mRuleRewardPro left unset,
            // and only an error is logged.
            if (mRuleRewardProList.ContainsKey(rewardRuleId))
            {
                paySumRewardPro.mRuleRewardPro = mRuleRewardProList[rewardRuleId];
            }
            else
            {
                Debuger.LogError("LoadPayOneRewardPro rewardPro not found proId = " + rewardRuleId);   
            }
            // Field 4 is not read; stepping over it keeps tPayGold on field 5.
            localIndex++;
            paySumRewardPro.tPayGold = int.Parse(proSplit[localIndex++].Trim());
            // Every parsed row overwrites this, so after the loop it holds the tPayGold of the
            // last row that parsed. It equals the largest amount when the table lists rows in
            // ascending pay order.
            mMaxPaySumGold = paySumRewardPro.tPayGold;
            mPaySumRewardProDic[paySumRewardPro.tId] = paySumRewardPro;
        }
        Debuger.Log("LoadPaySumRewardPro finish");
    }
    #endregion
    #region 战斗力计算
    /// <summary>
    /// Hands every line straight to the FightingScorePro constructor, including an empty last line,
    /// and appends the result in table order. This method does no field-count or empty-line check
    /// itself.
    /// </summary>
    private void LoadFightingScorePro(string text)
    {
        mFightingScoreProList.Clear();
        string[] proLineList = text.Split('\n');
        for (int i =0;i<proLineList.Length;i++)
        {
            string proLine = proLineList[i];
            FightingScorePro fightingScorePro = new FightingScorePro(proLine);
            mFightingScoreProList.Add(fightingScorePro);
        }
        Debuger.Log("LoadFightingScorePro finished");
    }
    #endregion
    #region 金币兑换
    /// <summary>
    /// Stores each row under its tUserAttrId with Dictionary.Add, so two rows with the same
    /// attribute id make Add throw ArgumentException, which ends the load at that line. Every line,
    /// empty ones included, reaches the row constructor.
    /// </summary>
    private void LoadGoldExchangePro(string text)
    {
        mGoldExchangeProDic.Clear();
        string[] proLineList = text.Split('\n');
        for(int i = 0; i<proLineList.Length; i++)
        {
            string proLine = proLineList[i];
            GoldExchangePro goldExchangePro = new GoldExchangePro(proLine);
            mGoldExchangeProDic.Add(goldExchangePro.tUserAttrId, goldExchangePro);
        }
        Debuger.Log("LoadGoldExchangePro finished");
    }
    /// <summary>
    /// Appends one GoldExchangeNumPro per line in table order. The list keeps duplicates and offers
    /// no keyed lookup.
    /// </summary>
    private void LoadGoldExchangeNumPro(string text)
    {
        mGoldExchangeNumProList.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            string proLine = proLineList[i];
            GoldExchangeNumPro goldExchangeNumPro = new GoldExchangeNumPro(proLine);
            mGoldExchangeNumProList.Add(goldExchangeNumPro);
        }
        Debuger.Log("LoadGoldExchangeNumPro finished ");
    }
    #endregion
    #region 幸运宝箱
    /// <summary>
    /// Parses lucky box rows by position: 0 tId, 1 tName, 2 tSureRewardDesc, 3 a user attribute id,
    /// then 4 to 7 tOnePrice, tTenDiscountRate, tFreeCd and tDailySendFreeNum. mUserAttrProList
    /// must be loaded before this runs.
    /// </summary>
    private void LoadLuckyBoxPro(string text)
    {
        mLuckyBoxProDic.Clear();
        string[] proLineList = text.Split('\n');
        int numCheck = 2;
        foreach(string proLine in proLineList)
        {
            string[] proDatas = proLine.Split('\t');
            if (proDatas.Length < numCheck)
            {
                Debuger.LogError("LoadLuckyBoxPro columnNumErr expect columnNum = " + numCheck + " reality columnNum = " + proDatas.Length + " " + proLine);
                continue;
            }
            int localIndex = 0;
            LuckyBoxPro luckyBoxPro = new LuckyBoxPro();
            luckyBoxPro.tId = int.Parse(proDatas[localIndex++].Trim());
            luckyBoxPro.tName = proDatas[localIndex++].Trim();
            luckyBoxPro.tSureRewardDesc = proDatas[localIndex++].Trim();
            // The raw integer is cast to AttrType without a range check, so an undefined number
            // still becomes an AttrType value and is caught only by the ContainsKey test below.
            AttrType attrId = (AttrType)int.Parse(proDatas[localIndex++].Trim());
            if(!mUserAttrProList.ContainsKey(attrId))
            {
                Debuger.LogError("LoadLuckyBoxPro attrId err, attrId = " + attrId);
                continue;
            }
            luckyBoxPro.mUserAttrPro = mUserAttrProList[attrId];
            luckyBoxPro.tOnePrice = int.Parse(proDatas[localIndex++].Trim());
            luckyBoxPro.tTenDiscountRate = int.Parse(proDatas[localIndex++].Trim());
            luckyBoxPro.tFreeCd = int.Parse(proDatas[localIndex++].Trim());
            luckyBoxPro.tDailySendFreeNum = int.Parse(proDatas[localIndex++].Trim());
            // Indexer assignment: a repeated tId overwrites the earlier row.
            mLuckyBoxProDic[luckyBoxPro.tId] = luckyBoxPro;
        }
        Debuger.Log("LoadLuckyBoxPro finished ");
    }
    #endregion

    #region Load表格的tip们
    /// <summary>
    /// Keeps one object per line in table order, so list positions follow line positions. An empty
    /// trailing line is passed to the constructor as well.
    /// </summary>
    private void LoadLoadingShowTipsPro(string text)
    {
        mLoadingShowTipsProList.Clear();
        string[] proLineList = text.Split('\n');
        foreach(string proLine in proLineList)
        {
            LoadingShowTipsPro loadingShowTipsPro = new LoadingShowTipsPro(proLine);
            mLoadingShowTipsProList.Add(loadingShowTipsPro);
        }
        Debuger.Log("LoadLoadingShowTipsPro finished");
    }
    /// <summary>
    /// Same pattern as the tips loader: one LoadingShowHeroPro per line, appended in table order
    /// with no empty-line check.
    /// </summary>
    private void LoadLoadingShowHeroPro(string text)
    {
        mLoadingShowHeroProList.Clear();
        string[] proLineList = text.Split('\n');
        foreach(string proLine in proLineList)
        {
            LoadingShowHeroPro loadingShowHeroPro = new LoadingShowHeroPro(proLine);
            mLoadingShowHeroProList.Add(loadingShowHeroPro);
        }
        Debuger.Log("LoadLoadingShowHeroPro finished");
    }
    #endregion

    #region 战斗力测评
    /// <summary>
    /// Keys each row by tFightingValuePowerEnum with Add, so a repeated enum value throws
    /// ArgumentException.
    /// </summary>
    private void LoadFightingValuePowerPro(string text)
    {
        mFightingValuePowerDic.Clear();
        string[] proLineList = text.Split('\n');
        foreach (string proLine in proLineList)
        {
            FightingValuePowerPro fightingValuePowerPro = new FightingValuePowerPro(proLine);
            mFightingValuePowerDic.Add(fightingValuePowerPro.tFightingValuePowerEnum, fightingValuePowerPro);
        }
        Debuger.Log("LoadFightingValuePowerPro finished");
    }
    #endregion

    #region 文字翻译

    /// <summary>
    /// Returns string.Empty rather than null for an unknown key, so callers cannot tell a missing
    /// key from an entry whose tValue is empty.
    /// </summary>
    public string GetSceneLanguageProStr(string key)
    {
        if (mSceneLanguageProDic.ContainsKey(key))
        {
            return mSceneLanguageProDic[key].tValue;
        }
        return string.Empty;
    }

    /// <summary>
    /// Empty lines are logged and skipped. For a repeated tStrName the first row is kept and later
    /// ones are only logged. Unlike most loaders here, it writes no finish message.
    /// </summary>
    private void LoadSceneStrPro(string text)
    {
        mSceneLanguageProDic.Clear();
        string[] proLineList = text.Split('\n');
        foreach (string proLine in proLineList)
        {
            if (!string.IsNullOrEmpty(proLine))
            {
                SceneStrPro lan = new SceneStrPro(proLine);
                if (mSceneLanguageProDic.ContainsKey(lan.tStrName))
                {
                    Debuger.LogError("SceneStrPro already exist key :" + lan.tStrName);
                    continue;
                }
                mSceneLanguageProDic.Add(lan.tStrName, lan);
            }
            else
            {
                Debuger.LogError("LoadSceneLanguagePro Error : str is null" + proLine);
            }
        }
    }
    #endregion

    #region 军团职位
    /// <summary>
    /// Position rows by position: 0 tId, 1 tName, 2 tLimitNum, then five flag fields at indexes 3
    /// to 7. The two-field check lets any line with at least two fields through, while the reads
    /// below reach index 7.
    /// </summary>
    private void LoadLeaguePositionPro(string text)
    {
        mLeaguePositionProDic.Clear();
        string[] proLineList = text.Split('\n');
        int columnCheckNum = 2;
        foreach (string proLine in proLineList)
        {
            string[] proSplit = proLine.Split('\t');
            if (proSplit.Length < columnCheckNum)
            {
                Debuger.LogError("LoadLeaguePositionPro columnNumErr expect columnNum = " + columnCheckNum + " reality columnNum = " + proSplit.Length + " " + proLine);
                continue;
            }
            int localIndex = 0;
            LeaguePositionPro l = new LeaguePositionPro();
            l.tId = int.Parse(proSplit[localIndex++].Trim());
            l.tName = proSplit[localIndex++].Trim();
            l.tLimitNum = int.Parse(proSplit[localIndex++].Trim());
            // Each permission flag is true for any non-zero integer, so 1, 2 and -1 all set it and
            // only 0 clears it. These fields skip Trim, but int.Parse with its default style
            // already accepts surrounding whitespace.
            l.tPermissionOfSettings = int.Parse(proSplit[localIndex++]) == 0 ? false : true;
            l.tPermissionOfSettingBoss = int.Parse(proSplit[localIndex++]) == 0 ? false : true;
            l.tPermissionOfCheckRequestList = int.Parse(proSplit[localIndex++]) == 0 ? false : true;
            l.tPermissionOfKickOut = int.Parse(proSplit[localIndex++]) == 0 ? false : true;
            l.tPermissionOfUpPos = int.Parse(proSplit[localIndex++]) == 0 ? false : true;
            // A later row with the same tId replaces the earlier one.
            mLeaguePositionProDic[l.tId] = l;
        }
        Debuger.Log("LoadLeaguePositionPro finished ");
    }
    #endregion
    #region 工会等级表
    /// <summary>
    /// Empty lines are logged and skipped. The line is trimmed before it reaches the constructor,
    /// and Add on tLeagueId throws for a repeated id.
    /// </summary>
    private void LoadLeagueLvPro(string text)
    {
        mLeagueLvProDic.Clear();
        string[] proLineList = text.Split('\n');
        foreach (string proLine in proLineList)
        {
            if (string.IsNullOrEmpty(proLine))
            {
                Debuger.LogError(" str is empty !");
                continue;
            }
            LeagueLvPro l = new LeagueLvPro(proLine.Trim());
            mLeagueLvProDic.Add(l.tLeagueId, l);
        }
    }
    #endregion
    #region Runes 关卡
    /// <summary>
    /// Fills a dictionary keyed by tRunesId and a list in table order from the same rows. Add runs
    /// first and throws on a repeated id, so the list never receives a row the dictionary rejected.
    /// </summary>
    private void LoadRunesPro(string text)
    {
        mRunesProDic.Clear();
        mRunesProList.Clear();
        string[] proLineList = text.Split('\n');
        foreach (string proLine in proLineList)
        {
            if (string.IsNullOrEmpty(proLine))
            {
                Debuger.LogError(" str is empty !");
                continue;
            }
            RunesPro rp = new RunesPro(proLine.Trim());
            mRunesProDic.Add(rp.tRunesId, rp);
            mRunesProList.Add(rp);
        }
    }
    /// <summary>
    /// Same empty-line rule as LoadRunesPro, but the line is passed untrimmed and only the keyed
    /// dictionary is filled.
    /// </summary>
    private void LoadRunesBasePro(string text)
    {
        mRunesBaseProDic.Clear();
        string[] proLineList = text.Split('\n');
        foreach (string proLine in proLineList)
        {
            if (string.IsNullOrEmpty(proLine))
            {
                Debuger.LogError(" str is empty !");
                continue;
            }
            RunesBasePro rp = new RunesBasePro(proLine);
            mRunesBaseProDic.Add(rp.tRunesId, rp);
        }
    }
    /// <summary>
    /// Keys seat rows by tSeatId, skipping empty lines; a repeated seat id makes Add throw.
    /// </summary>
    private void LoadRunesSeatPro(string text)
    {
        mRunesSeatProDic.Clear();
        string[] proLineList = text.Split('\n');
        foreach (string proLine in proLineList)
        {
            if (string.IsNullOrEmpty(proLine))
            {
                Debuger.LogError(" str is empty !");
                continue;
            }
            RunesSeatPro rp = new RunesSeatPro(proLine);
            mRunesSeatProDic.Add(rp.tSeatId, rp);
        }
    }
    #endregion
    #region 联盟BOSS Boss
    //基本数据表
    private void LoadBossHeroPro(string text)
    {
        // Loads base boss hero rows keyed by tBossHeroProId, skipping empty lines; a repeated id
        // makes Add throw.
        mBossHeroProDic.Clear();
        string[] proLineList = text.Split('\n');
        foreach (string proLine in proLineList)
        {
            if (string.IsNullOrEmpty(proLine))
            {
                Debuger.LogError(" LoadBossHeroPro Error str is empty !");
                continue;
            }
            BossHeroPro p = new BossHeroPro(proLine);
            mBossHeroProDic.Add(p.tBossHeroProId, p);
        }
    }
    //boss表
    private void LoadLeagueBossPro(string text)
    {
        // One table feeds all three boss collections, so they are cleared together before any row
        // is read.
        mLeagueBossProList.Clear();
        mLeagueBossProAllList.Clear();
        mPracticeTowerBossProDic.Clear();
        string[] proLineList = text.Split('\n');
        foreach (string proLine in proLineList)
        {
            if (string.IsNullOrEmpty(proLine))
            {
                Debuger.LogError(" LoadLeagueBossPro Error str is empty !");
                continue;
            }
            LeagueBossPro p = new LeagueBossPro(proLine);
            // Routes each row by tType. League bosses go to mLeagueBossProList, and practice tower
            // bosses go to mPracticeTowerBossProDic keyed by tLeagueBossProId. Any other type goes
            // to neither. The practice-tower Add throws on a repeated id.
            switch (p.tType)
            {
                case BossTypeEnum.BossTypeEnumLeagueBoss:
                    mLeagueBossProList.Add(p);
                    break;
                case BossTypeEnum.BossTypeEnumPracticeTowerBoss:
                    mPracticeTowerBossProDic.Add(p.tLeagueBossProId, p);
                    break;
            }
            // Every non-empty row that gets this far is appended here whatever its type, so
            // mLeagueBossProAllList is the full table in order.
            mLeagueBossProAllList.Add(p);
        }
    }

    #endregion
    #region 碎片兑换蓝魂
    /// <summary>
    /// Reads 0 tNum, 1 tCostChip and 2 tCostContribution, and keys the row by tNum; a later
    /// duplicate replaces the earlier one.
    /// </summary>
    private void LoadChipExchangeNumPro(string text)
    {
        mChipExchangeNumProDic.Clear();
        string[] proLineList = text.Split('\n');
        int columnCheckNum = 2;
        foreach (string proLine in proLineList)
        {
            string[] proSplit = proLine.Split('\t');
            if (proSplit.Length < columnCheckNum)
            {
                Debuger.LogError("LoadChipExchangeNumPro columnNumErr expect columnNum = " + columnCheckNum + " reality columnNum = " + proSplit.Length + " " + proLine);
                continue;
            }
            int localIndex = 0;
            ChipExchangeNumPro c = new ChipExchangeNumPro();
            c.tNum = int.Parse(proSplit[localIndex++].Trim());
            c.tCostChip = int.Parse(proSplit[localIndex++].Trim());
            c.tCostContribution = int.Parse(proSplit[localIndex++].Trim());
            mChipExchangeNumProDic[c.tNum] = c;
        }
        Debuger.Log("LoadChipExchangeNumPro finished ");
    }

    #endregion
    #region 联盟任务
    /// <summary>
    /// Only two values are taken from each line: the id from field 0 and the description text
    /// further along.
    /// </summary>
    private void LoadDateActionPro(string text)
    {
        mDateActionProDic.Clear();
        string[] proLineList = text.Split('\n');
        int columnCheckNum = 2;
        foreach (string proLine in proLineList)
        {
            string[] proSplit = proLine.Split('\t');
            if (proSplit.Length < columnCheckNum)
            {
                Debuger.LogError("LoadDateActionPro columnNumErr expect columnNum = " + columnCheckNum + " reality columnNum = " + proSplit.Length + " " + proLine);
                continue;
            }
            int localIndex = 0;
            DateActionPro proData = new DateActionPro();
            proData.tId = (DateActionProIdEnum)(int.Parse(proSplit[localIndex++].Trim()));
            // Jumps eight fields: localIndex goes from 1 to 9, so tUserSeeDesc comes from the
            // tenth field, at index 9.
            localIndex = localIndex + 8;
            proData.tUserSeeDesc = proSplit[localIndex++].Trim();
            // Keyed by the enum-cast id, so a later row with the same id wins. No finish message
            // is logged.
            mDateActionProDic[proData.tId]= proData;
        }
    }

    /// <summary>
    /// Field positions: 0 tId, 1 tType, 2 skipped, 3 tUserSeeDesc, 4 tTitle, 5 to 8 the four mValue
    /// entries, 9 the reward rule id, 10 tSort, 11 tIcon. A full row therefore has twelve fields.
    /// mRuleRewardProList must be loaded first.
    /// </summary>
    private void LoadLeagueTaskPro(string text)
    {
        mLeagueTaskProDic.Clear();
        string[] proLineList = text.Split('\n');
        int columnCheckNum = 2;
        foreach (string proLine in proLineList)
        {
            string[] proSplit = proLine.Split('\t');
            if (proSplit.Length < columnCheckNum)
            {
                Debuger.LogError("LoadLeagueTaskPro columnNumErr expect columnNum = " + columnCheckNum + " reality columnNum = " + proSplit.Length + " " + proLine);
                continue;
            }
            int localIndex = 0;
            LeagueTaskPro proData = new LeagueTaskPro();
            proData.tId = int.Parse(proSplit[localIndex++].Trim());
            proData.tType = (LeagueTaskTypeEnum)(int.Parse(proSplit[localIndex++].Trim()));
            localIndex++;
            proData.tUserSeeDesc = proSplit[localIndex++].Trim();
            proData.tTitle = proSplit[localIndex++].Trim();
            proData.mValue = new List<int>();
            // Exactly four values are read in field order, so mValue[0] is field 5 and mValue[3]
            // is field 8.
            for (int i=0; i<4; i++)
            {
                proData.mValue.Add(int.Parse(proSplit[localIndex++].Trim()));
            }
            int rewardId = int.Parse(proSplit[localIndex++].Trim());
            // A task whose reward rule is missing is dropped and never reaches mLeagueTaskProDic.
            // This path logs through UnityEngine.Debug instead of Debuger.
            if (!mRuleRewardProList.ContainsKey(rewardId))
            {
                UnityEngine.Debug.LogError("LoadLeagueTaskPro RewardPro not found, rewardId = " + rewardId);
                continue;
            }
            proData.mRuleRewardPro = mRuleRewardProList[rewardId];
            proData.tSort = int.Parse(proSplit[localIndex++].Trim());
            proData.tIcon = proSplit[localIndex++].Trim();
            mLeagueTaskProDic[proData.tId] = proData;
        }
    }

    #endregion
    #region 军团战等级差
    /// <summary>
    /// Keeps the level-gap rows in table order, skipping empty lines and keeping duplicates.
    /// </summary>
    private void LoadLeagueWarLvGap(string text)
    {
        mLeagueWarLvGapList.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadLeagueWarLvGap Error data was Empty! ");
                continue;
            }
            LeagueWarLvGap l = new LeagueWarLvGap(proLineList[i]);
            mLeagueWarLvGapList.Add(l);
        }
    }
    #endregion
    #region 城战 表格
    /// <summary>
    /// City-battle boss rows are keyed by tId and empty lines are skipped; a repeated id throws
    /// from Add.
    /// </summary>
    private void LoadTeamBattleBossPro(string text)
    {
        mTeamBattleBossProDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadTeamBattleBossPro Error data was Empty! ");
                continue;
            }
            TeamBattleBossPro l = new TeamBattleBossPro(proLineList[i]);
            mTeamBattleBossProDic.Add(l.tId, l);
        }
    }
    /// <summary>
    /// Same pattern for event rows. Its empty-line message carries the same text as
    /// LoadTeamBattleBossPro, so that log line can come from either method.
    /// </summary>
    private void LoadTeamBattleEventPro(string text)
    {
        mTeamBattleEventProDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadTeamBattleBossPro Error data was Empty! ");
                continue;
            }
            TeamBattleEventPro l = new TeamBattleEventPro(proLineList[i]);
            mTeamBattleEventProDic.Add(l.tId, l);
        }
    }
    #endregion
    #region 国家战 统帅地图距离
    /// <summary>
    /// Distance rows are keyed by tCityId with Add, which allows one row per city; empty lines are
    /// skipped.
    /// </summary>
    private void LoadCountryWarDistancePro(string text)
    {
        mCountryWarDistanceDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadCountryWarDistancePro Error data was Empty! ");
                continue;
            }
            CountryWarDistancePro l = new CountryWarDistancePro(proLineList[i]);
            mCountryWarDistanceDic.Add(l.tCityId, l);
        }
    }
    #endregion
    #region 军团精灵宝盒兑换 表格
    /// <summary>
    /// Exchange rows are keyed by tId and empty lines are skipped; a repeated id throws from Add.
    /// </summary>
    private void LoadScoreBoxExchangePro(string text)
    {
        mScoreBoxExchangeProDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadScoreBoxExchangePro Error data was Empty! ");
                continue;
            }
            ScoreBoxExchangePro s = new ScoreBoxExchangePro(proLineList[i]);
            mScoreBoxExchangeProDic.Add(s.tId, s);
        }
    }
    #endregion
    #region 羁绊 表格
    /// <summary>
    /// Keyed by mHeroColorTypeEnum with one row per colour type. A repeated colour is logged with
    /// its enum value, and the first row is kept. The empty-line message includes i, the zero-based
    /// line index.
    /// </summary>
    private void LoadSkillLinkRatePro(string text)
    {
        mSkillLinkRateProList.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadSkillLinkRatePro Error data was Empty! at line " + i);
                continue;
            }
            SkillLinkRatePro s = new SkillLinkRatePro(proLineList[i]);
            if (mSkillLinkRateProList.ContainsKey(s.mHeroColorTypeEnum))
            {
                Debuger.LogError("LoadSkillLinkRatePro Error already containsKey :" + s.mHeroColorTypeEnum);
                continue;
            }
            mSkillLinkRateProList.Add(s.mHeroColorTypeEnum, s);
        }
    }
    #endregion
    #region 钻石值 表格
   
    /// <summary>
    /// Rows go to a list and are found by matching tType and tNum together in GetNumPricePro.
    /// Repeated pairs are all kept, and that lookup returns the first.
    /// </summary>
    private void LoadNumPricePro(string text)
    {
        mNumPriceProList.Clear();
        string[] proLineList = text.Split('\n');
        int columnCheckNum = 2;
        foreach (string proLine in proLineList)
        {
            string[] proSplit = proLine.Split('\t');
            if (proSplit.Length < columnCheckNum)
            {
                Debuger.LogError("LoadNumPricePro columnNumErr expect columnNum = " + columnCheckNum + " reality columnNum = " + proSplit.Length + " " + proLine);
                continue;
            }
            int localIndex = 0;
            NumPricePro n = new NumPricePro();
            n.tType = (NumPriceProTypeEnum)(int.Parse(proSplit[localIndex++].Trim()));
            n.tNum = int.Parse(proSplit[localIndex++].Trim());
            n.tCostGold = int.Parse(proSplit[localIndex++].Trim());
            mNumPriceProList.Add(n);
        }
    }
    #endregion
    #region IntBase
    /// <summary>
    /// Here the field-count check matches the three fields read. The row is keyed by the enum-cast
    /// tId through the indexer, so a later duplicate wins. GetIntBaseProValue reads this table.
    /// </summary>
    private void LoadIntBasePro(string text)
    {
        mIntBaseProList.Clear();
        string[] proLineList = text.Split('\n');
        int columnCheckNum = 3;
        foreach (string proLine in proLineList)
        {
            string[] proSplit = proLine.Split('\t');
            if (proSplit.Length < columnCheckNum)
            {
                Debuger.LogError("LoadIntPro columnNumErr expect columnNum = " + columnCheckNum + " reality columnNum = " + proSplit.Length + " " + proLine);
                continue;
            }
            int localIndex = 0;
            IntBasePro n = new IntBasePro();
            n.tId =(IntBaseProEnum)( int.Parse(proSplit[localIndex++].Trim()));
            n.tValue = int.Parse(proSplit[localIndex++].Trim());
            // tDesc is stored without Trim, unlike the other fields, so it keeps any trailing
            // whitespace on the line.
            n.tDesc = proSplit[localIndex++];
            mIntBaseProList[n.tId] = n;
        }
    }
    #endregion
    #region fate
    /// <summary>
    /// Appends level rows in table order with duplicates kept: 0 tType, 1 tLv, 2 tExp, 3 tRewardId.
    /// Its skip message uses the LoadNumPricePro text.
    /// </summary>
    private void LoadFateLvPro(string text)
    {
        mFateLvProList.Clear();
        string[] proLineList = text.Split('\n');
        int columnCheckNum = 2;
        foreach (string proLine in proLineList)
        {
            string[] proSplit = proLine.Split('\t');
            if (proSplit.Length < columnCheckNum)
            {
                Debuger.LogError("LoadNumPricePro columnNumErr expect columnNum = " + columnCheckNum + " reality columnNum = " + proSplit.Length + " " + proLine);
                continue;
            }
            int localIndex = 0;
            FateLvPro n = new FateLvPro();
            n.tType = int.Parse(proSplit[localIndex++].Trim());
            n.tLv = int.Parse(proSplit[localIndex++].Trim());
            n.tExp = int.Parse(proSplit[localIndex++].Trim());
            n.tRewardId = int.Parse(proSplit[localIndex++].Trim());
            mFateLvProList.Add(n);
        }
    }
    /// <summary>
    /// Appends type rows in table order: 0 tHeroNamePro, 1 tFateType, 2 tLvSpecil, 3 tRewardId. The
    /// same two-field check applies while four fields are read.
    /// </summary>
    private void LoadFateTypePro(string text)
    {
        mFateTypeProList.Clear();
        string[] proLineList = text.Split('\n');
        int columnCheckNum = 2;
        foreach (string proLine in proLineList)
        {
            string[] proSplit = proLine.Split('\t');
            if (proSplit.Length < columnCheckNum)
            {
                Debuger.LogError("LoadNumPricePro columnNumErr expect columnNum = " + columnCheckNum + " reality columnNum = " + proSplit.Length + " " + proLine);
                continue;
            }
            int localIndex = 0;
            FateTypePro n = new FateTypePro();
            n.tHeroNamePro = int.Parse(proSplit[localIndex++].Trim());
            n.tFateType = int.Parse(proSplit[localIndex++].Trim());
            n.tLvSpecil = int.Parse(proSplit[localIndex++].Trim());
            n.tRewardId = int.Parse(proSplit[localIndex++].Trim());
            mFateTypeProList.Add(n);
        }
    }
    #endregion

    #region special
    /// <summary>
    /// Rule rows are keyed by tId through Add and empty lines are skipped. The empty-line message
    /// uses the score box loader's text.
    /// </summary>
    private void LoadRuleSpecialPro(string text)
    {
        mRuleSpecialProDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadScoreBoxExchangePro Error data was Empty! ");
                continue;
            }
            RuleSpecialPro s = new RuleSpecialPro(proLineList[i]);
            mRuleSpecialProDic.Add(s.tId, s);
        }
    }
    #endregion
    #region Vip
    /// <summary>
    /// A repeated tId is logged and the first row is kept, so duplicates do not throw here.
    /// </summary>
    private void LoadVipSignPro(string text)
    {
        mVipSignProDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadVipSignPro Error data was Empty! ");
                continue;
            }
            VipSignPro s = new VipSignPro(proLineList[i]);
            if (!mVipSignProDic.ContainsKey(s.tId))
            {
                mVipSignProDic.Add(s.tId, s);
            }
            else
            {
                Debuger.LogError(" Load VipSignPro Error id alread exists ,tid : " + s.tId);
            }
        }
        Debuger.Log("Load vipSignPro over");
    }
    #endregion
    #region 每日打折
    /// <summary>
    /// Same first-wins rule as the VIP loader, keyed by the row's tid field.
    /// </summary>
    private void LoadDailyGoodsDiscountPro(string text)
    {
        mDailyGoodsDiscountProDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadDailyGoodsDiscountPro Error data was Empty! ");
                continue;
            }
            DailyGoodsDiscountPro s = new DailyGoodsDiscountPro(proLineList[i]);
            if (!mDailyGoodsDiscountProDic.ContainsKey(s.tid))
            {
                mDailyGoodsDiscountProDic.Add(s.tid, s);
            }
            else
            {
                Debuger.LogError(" Load DailyGoodsDiscountPro Error id alread exists ,tid : " + s.tid);
            }
        }
        Debuger.Log("Load DailyGoodsDiscountPro over");
    }
    #endregion
    #region 爬塔
    /// <summary>
    /// Keys each row by tId and also groups rows by tLayerId into PracticeTowerLayerInfo objects,
    /// creating one the first time a layer id appears. mPracticeTowerLayerInfoDic is cleared here,
    /// and LoadPracticeTowerLayerPro adds to it without clearing. This loader must therefore run
    /// first, or the layer rows added there would be wiped.
    /// </summary>
    private void LoadPracticeTowerPro(string text)
    {
        mPracticeTowerProDic.Clear();
        mPracticeTowerLayerInfoDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadPracticeTowerPro Error data was Empty! ");
                continue;
            }
            PracticeTowerPro s = new PracticeTowerPro(proLineList[i]);
            if (!mPracticeTowerProDic.ContainsKey(s.tId))
            {
                mPracticeTowerProDic.Add(s.tId, s);
                if (!mPracticeTowerLayerInfoDic.ContainsKey(s.tLayerId))
                {
                    mPracticeTowerLayerInfoDic.Add(s.tLayerId, new PracticeTowerLayerInfo(s.tLayerId));
                }
                // Rows with a duplicate tId never reach the layer info, so each layer holds only
                // first-seen rows.
                mPracticeTowerLayerInfoDic[s.tLayerId].AddPraticeTowerPro(s);
            }
            else
            {
                Debuger.LogError(" Load PracticeTowerPro Error id alread exists ,tid : " + s.tId);
            }
        }
    }

    /// <summary>
    /// Adds to the layer info dictionary shared with LoadPracticeTowerPro without clearing it. It
    /// creates a layer entry when the tower table had none for that tLayerId.
    /// </summary>
    private void LoadPracticeTowerLayerPro(string text)
    {
        mPracticeTowerLayerProDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadPracticeTowerLayerPro Error data was Empty! ");
                continue;
            }
            PracticeTowerLayerPro s = new PracticeTowerLayerPro(proLineList[i]);
            if (!mPracticeTowerLayerProDic.ContainsKey(s.tId))
            {
                mPracticeTowerLayerProDic.Add(s.tId, s);
                if (!mPracticeTowerLayerInfoDic.ContainsKey(s.tLayerId))
                {
                    mPracticeTowerLayerInfoDic.Add(s.tLayerId, new PracticeTowerLayerInfo(s.tLayerId));
                }
                mPracticeTowerLayerInfoDic[s.tLayerId].mPracticeTowerLayerProList.Add(s);
            }
            else
            {
                Debuger.LogError(" LoadPracticeTowerLayerPro Error id alread exists ,tid : " + s.tId);
            }
        }
    }

    /// <summary>
    /// Shop rows are keyed by tId; on a repeated id the first row is kept and the others are only
    /// logged.
    /// </summary>
    private void LoadPracticeTowerShopPro(string text)
    {
        mPracticeTowerShopProDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadPracticeTowerShopPro Error data was Empty! ");
                continue;
            }
            PracticeTowerShopPro s = new PracticeTowerShopPro(proLineList[i]);
            if (!mPracticeTowerShopProDic.ContainsKey(s.tId))
            {
                mPracticeTowerShopProDic.Add(s.tId, s);
            }
            else
            {
                Debuger.LogError(" LoadPracticeTowerShopPro Error id alread exists ,tid : " + s.tId);
            }
        }
    }

    /// <summary>
    /// Condition rows are keyed by tId; a repeated id is only logged and the first row is kept.
    /// </summary>
    private void LoadPracticeTowerLayerConditionPro(string text)
    {
        mPracticeTowerLayerConditionProDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError(" LoadmPracticeTowerLayerConditionProDic Error data was Empty! ");
                continue;
            }
            PracticeTowerLayerConditionPro s = new PracticeTowerLayerConditionPro(proLineList[i]);
            if (!mPracticeTowerLayerConditionProDic.ContainsKey(s.tId))
            {
                mPracticeTowerLayerConditionProDic.Add(s.tId, s);
            }
            else
            {
                Debuger.LogError(" LoadmPracticeTowerLayerConditionProDic Error id alread exists ,tid : " + s.tId);
            }
        }
    }
    #endregion
    #region 945补充

    /// <summary>
    /// SDK info rows are keyed by tPlatSubEnum. A repeated platform value is logged as its integer,
    /// and the first row is kept.
    /// </summary>
    private void LoadSdkInfoPro(string text)
    {
        SdkInfoProDic.Clear();
        string[] proLineList = text.Split('\n');
        for( int i = 0; i< proLineList.Length; i++ )
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError("Load OneSdkPayCallBackPro Error data is empty!");
                continue;
            }
            SdkInfoPro p = new SdkInfoPro(proLineList[i]);
            if( SdkInfoProDic.ContainsKey( p.tPlatSubEnum ) )
            {
                Debuger.LogError("load OneSdkPayCallBackPro error data already exists :id "+(int)p.tPlatSubEnum);
            }
            else
            {
                SdkInfoProDic.Add( p.tPlatSubEnum, p );
            }
        }
    }

    /// <summary>
    /// Parses by position with no field-count check: 0 id cast to ShowRewardGoodsEnum, field 1
    /// skipped, 2 tTableType, 3 tGoodsId, 4 tName, 5 tImg, 6 tDesc. A line therefore needs seven
    /// fields. The indexer lets a later duplicate id replace an earlier one.
    /// </summary>
    void LoadShowRewardGoodsPro(string text)
    {
        mShowRewardGoodsProDic.Clear();
        string[] proLineList = text.Split('\n');
        for (int i = 0; i < proLineList.Length; i++)
        {
            if (string.IsNullOrEmpty(proLineList[i]))
            {
                Debuger.LogError("Load OneSdkPayCallBackPro Error data is empty!");
                continue;
            }
            int localIndex = 0;
            ShowRewardGoodsPro s = new ShowRewardGoodsPro();
            string[] splitDate = proLineList[i].Split('\t');
            s.tId = (ShowRewardGoodsEnum)(int.Parse(splitDate[localIndex++].Trim()));
            localIndex++;
            s.tTableType = (TableType)(int.Parse(splitDate[localIndex++].Trim()));
            s.tGoodsId = int.Parse(splitDate[localIndex++].Trim());
            s.tName = splitDate[localIndex++].Trim();
            s.tImg = splitDate[localIndex++].Trim();
            s.tDesc = splitDate[localIndex++].Trim();
            mShowRewardGoodsProDic[s.tId] = s;
        }
    }
    #region student

    /// <summary>
    /// True when some row has getRewardLv &lt; tLv &lt;= studentLv. For example, studentLv 10 with
    /// getRewardLv 5 accepts a row with tLv 8 but not one with tLv 5 or tLv 12. An empty table
    /// gives false.
    /// </summary>
    public bool IsCanGetStudentReward(int studentLv, int getRewardLv)
    {
        bool result = false;
        foreach (StudentRewardPro now in mStudentRewardProList.Values)
        {
            if (now.tLv > studentLv)
            {
                continue;
            }
            if(getRewardLv>= now.tLv)
            {
                continue;
            }
            result = true;
            break;
        }
        return result;
    }

    #endregion
    #region 小兵排序
    /// <summary>
    /// Returns the tLv of the first level row, in dictionary enumeration order, whose
    /// tUnLockTroopNum equals seatNum. It returns 0 when none matches, so 0 also means the seat
    /// count was not found.
    /// </summary>
    public int GetTroopOpenLv(int seatNum)
    {
        int result = 0;
        foreach (LevelInfoPro now in mLevelInfoProList.Values)
        {
            if (seatNum == now.tUnLockTroopNum)
            {
                result = now.tLv;
                break;
            }
        }
        return result;
    }
    #endregion
    #region heropro

    /// <summary>
    /// Returns null for an unknown id and logs nothing.
    /// </summary>
    public HeroPro GetHeroProNotErr(int heroProId)
    {
        if (heroProList.ContainsKey(heroProId))
        {
            return heroProList[heroProId];
        }
        return null;
    }

    /// <summary>
    /// For an unknown id it logs and returns the entry stored under 1101 instead of null. If 1101
    /// itself is absent, the indexer throws KeyNotFoundException.
    /// </summary>
    public HeroPro GetHeroPro(int heroProId)
    {
        if (heroProList.ContainsKey(heroProId))
        {
            return heroProList[heroProId];
        }
        Debuger.LogError("GetHeroPro heroProId not found, heroProId = " + heroProId);
        return heroProList[1101];
    }
    #endregion
    #region Gem

    /// <summary>
    /// Same fallback scheme using the entry under 1001, logged through UnityEngine.Debug.
    /// </summary>
    public GemPro GetGemPro(int gemProId)
    {
        if (mGemProList.ContainsKey(gemProId))
        {
            return mGemProList[gemProId];
        }
        UnityEngine.Debug.LogError("get gempro gemproId not found, gemProId = " + gemProId);
        return mGemProList[1001];
    }
    #endregion
    /// <summary>
    /// Same fallback scheme using chapter 5001; a missing 5001 makes the indexer throw.
    /// </summary>
    public GateChapterPro GetGateChapterPro(int id)
    {
        if (gateChapterProList.ContainsKey(id))
        {
            return gateChapterProList[id];
        }
        UnityEngine.Debug.LogError("GetGateChapterPro GateChapter not found, gateChapterId = " + id);
        return gateChapterProList[5001];
    }

    #region 取value系列
    /// <summary>
    /// Returns 0 for a missing enum after logging, so a stored 0 and a missing key give the same
    /// result.
    /// </summary>
    public int GetIntProValue(IntProEnum intProEnum)
    {
        if (!mIntProList.ContainsKey(intProEnum))
        {
            Debuger.LogError("GetIntProValue IntProEnum not found intProEnum = " + intProEnum);
            return 0;
        }
        return mIntProList[intProEnum].tValue;
    }


    /// <summary>
    /// Reads the table filled by LoadIntBasePro, with the same rule of returning 0 when the key is
    /// missing.
    /// </summary>
    public int GetIntBaseProValue(IntBaseProEnum intBaseProEnum)
    {
        if (!mIntBaseProList.ContainsKey(intBaseProEnum))
        {
            Debuger.LogError("GetIntBaseProValue IntBaseProEnum not found intProEnum = " + intBaseProEnum);
            return 0;
        }
        return mIntBaseProList[intBaseProEnum].tValue;
    }

    /// <summary>
    /// Returns string.Empty after logging when the enum has no entry.
    /// </summary>
    public string GetStrProValue(StrProEnum strProEnum)
    {
        if (!mStrProList.ContainsKey(strProEnum))
        {
            Debuger.LogError("GetStrProValue strPro not found, strProEnum = " + strProEnum);
            return string.Empty;
        }
        return mStrProList[strProEnum].tValue;
    }

    #endregion
    #region 取Name系列

    /// <summary>
    /// Returns the tName stored for num, or string.Empty without logging when there is none.
    /// </summary>
    public string GetNumStr(int num)
    {
        if (mNumProList.ContainsKey(num))
        {
            return mNumProList[num].tName;
        }
        return string.Empty;
    }
    #endregion
    #region Sudent
    /// <summary>
    /// Applies the same test as IsCanGetStudentReward, getRewardLv &lt; tLv &lt;= studentLv, but
    /// returns the first matching row, or null when none matches. When several rows match, the one
    /// returned follows the dictionary's enumeration order, not the lowest tLv.
    /// </summary>
    public StudentRewardPro GetStudentRewardPro(int studentLv, int getRewardLv)
    {
        StudentRewardPro result = null;
        foreach (StudentRewardPro now in mStudentRewardProList.Values)
        {
            if (now.tLv > studentLv)
            {
                continue;
            }
            if (getRewardLv >= now.tLv)
            {
                continue;
            }
            result = now;
            break;
        }
        return result;
    }
    #endregion
    #region 多语言系列
    /// <summary>
    /// Reads one field of a multilingual column group at index plus mLanguageTableIndex, then
    /// advances index by 8 fields. For example, index 3 with offset 2 reads strSplit[5] and leaves
    /// index at 11. A read past the array is caught: both errors are logged, an empty string is
    /// returned and index stays unchanged. The offset lookup runs before the try, so the catch does
    /// not cover it.
    /// </summary>
    public static string GetTableStr(string[] strSplit, ref int index)
    {
        int loacalIndex = index + GlobalModule.Instance.mLanguageControlManager.mLanguageTableIndex;
        string str = string.Empty;
        try
        {
            str = strSplit[loacalIndex].Trim();
            index = index + 8;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("loacalIndex = " + loacalIndex + " strSplit = " + strSplit + " strSplit.Length " + strSplit.Length);
            UnityEngine.Debug.LogError(e.ToString());
        }
        return str;
    }
    #endregion
    /// <summary>
    /// 通过Type 和Num查找 NumPrice
    /// </summary>
    public NumPricePro GetNumPricePro(NumPriceProTypeEnum type, int num)
    {
        // Returns the first row whose tType and tNum both match, or the default value for
        // NumPricePro when none does.
        return mNumPriceProList.Find(o => (o.tType == type && num == o.tNum));
    }
    #endregion
    #region 星魂
    /// <summary>
    /// Passes every line to the StarSoulPro constructor, empty ones included, and keys each row by
    /// tId with Add, so a repeated id throws ArgumentException.
    /// </summary>
    private void LoadStarSoulPro(string text)
    {
        mStarSoulProDic.Clear();
        string[] proLineList = text.Split('\n');
        foreach (string proLine in proLineList)
        {
            StarSoulPro s = new StarSoulPro(proLine);
            mStarSoulProDic.Add(s.tId, s);
           
        }
        Debuger.Log("LoadStarSoulProDic Success ");
    }



    #endregion
}
