/*
 * Turns tab-separated table text into lookup dictionaries of configuration objects: rank unlocks,
 * user attributes, mails, item boxes, exchanges, VIP levels, strings, payments, sign-in, reward
 * rules, gate heroes, levels, buildings, officers, error codes and countries. Every loader clears
 * its own dictionary, splits the text on '\n' and each line on '\t', skips and logs rows with too
 * few columns, then reads cells in order with a running column index. Several loaders link rows to
 * objects from other dictionaries of this class, so those tables must be loaded first or the link
 * is logged as missing. Rewards that name hero-or-later table items are parked in pending lists
 * while loading and are built afterwards by CheckData, once every table is in place. Any cell that
 * int.Parse rejects throws and stops the rest of that table, since nothing here catches it.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;


public partial class DownLoadDataManger:MonoBehaviour
{
    /// <summary>
    /// Builds a two-level index: rank type, then unlock level, to the row. For example, rows (1, 5,
    /// 30) and (1, 10, 31) end up under type 1 at keys 5 and 10. Needs rankerProList filled first.
    /// </summary>
    private void LoadRankerTypePro(string text)
    {
        // Only the outer dictionary is cleared; the inner per-level dictionaries are created fresh
        // below, so no entries from an earlier load remain.
        mRankerTypeProList.Clear();
        // A trailing newline gives a final empty string, which splits into one column and is
        // logged and skipped by the column check below.
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 3;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadRankerTypePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            RankerTypePro mRankerTypePro = new RankerTypePro();
            mRankerTypePro.tRankerType = (RankerTypeEnum)(int.Parse(s2[colIndex++].Trim()));
            mRankerTypePro.UnLockLevel = int.Parse(s2[colIndex++].Trim());
            mRankerTypePro.tRankerProId = int.Parse(s2[colIndex++].Trim());
            // A missing rank entry is logged, but the row is still stored with mRankerPro left at
            // its default.
            if (rankerProList.ContainsKey(mRankerTypePro.tRankerProId))
            {
                mRankerTypePro.mRankerPro = rankerProList[mRankerTypePro.tRankerProId];
            }
            else
            {
                Debuger.LogError("LoadRankerTypePro rankerPro not found, rankerProId =" + mRankerTypePro.tRankerProId);
            }
            // The first row of a type creates its per-level container; later rows of the same type
            // add to it, and a repeated unlock level replaces the earlier row.
            if (mRankerTypeProList.ContainsKey(mRankerTypePro.tRankerType) == false)
            {
                mRankerTypeProList[mRankerTypePro.tRankerType] = new RankerTypeByLvPro();
                mRankerTypeProList[mRankerTypePro.tRankerType].tRankerType = mRankerTypePro.tRankerType;
            }
            // The key is the unlock level, not the row order, so rows may come in any order.
            mRankerTypeProList[mRankerTypePro.tRankerType].mRankerTypeProList[mRankerTypePro.UnLockLevel] = mRankerTypePro;
        }
        Debuger.Log("LoadRankerTypePro success");
    }
    private void LoadUserAttrPro(string text)
    {
        mUserAttrProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadUserAttrPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            UserAttrPro tUserAttrPro = new UserAttrPro();
            // Cell 0 is the attribute id; cells 1 to 5 are stepped over, and name, image and
            // description come from cells 6, 7 and 8.
            tUserAttrPro.tId = (AttrType)(int.Parse(s2[colIndex++].Trim()));
            colIndex++;
            colIndex++;
            colIndex++;
            colIndex++;
            colIndex++;
            tUserAttrPro.tName = s2[colIndex++].Trim();
            tUserAttrPro.tImg = s2[colIndex++].Trim();
            tUserAttrPro.tDesc = s2[colIndex++].Trim();
            // Keyed by attribute type; a repeated type keeps the last row. LoadArenaExchangePro
            // looks rows up here, so this table must be loaded before it.
            mUserAttrProList[tUserAttrPro.tId] = tUserAttrPro;
        }
        Debuger.Log("LoadUserAttrPro success");
    }
    private void LoadSystemMailPro(string text)
    {
        mSystemMailProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadSystemMailPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            SystemMailPro tBasePro = new SystemMailPro();
            // Row layout by cell: 0 id, 1 title, 2 sender, 3 description, 4 time text, 5 and 6 the
            // image reward's type and id, 7 stepped over, 8 to 13 start date parts, 14 to 19 end
            // date parts, 20 to 37 six reward triples, 38 to 43 stepped over, 44 show flag, 45
            // activity image.
            tBasePro.tId = int.Parse(s2[colIndex++].Trim());
            tBasePro.tTitle = s2[colIndex++].Trim();
            tBasePro.tSendName = s2[colIndex++].Trim();
            // The description goes through SplitManager.GetSplitMsg untrimmed, unlike the cells
            // around it.
            tBasePro.tDesc = SplitManager.GetSplitMsg(s2[colIndex++]);
            tBasePro.tTimeStr = s2[colIndex++].Trim();
            TableType tType = (TableType)(int.Parse(s2[colIndex++].Trim()));
            int tGoodsId = int.Parse(s2[colIndex++].Trim());
            // This reward is built with a count of 0 and is kept as the mail's display image.
            tBasePro.mRewardImg = CreateRewardPro(tType, tGoodsId, 0, true);
            colIndex++;
            int year = int.Parse(s2[colIndex++].Trim());
            int month = int.Parse(s2[colIndex++].Trim());
            int day = int.Parse(s2[colIndex++].Trim());
            int hour = int.Parse(s2[colIndex++].Trim());
            int minute = int.Parse(s2[colIndex++].Trim());
            int second = int.Parse(s2[colIndex++].Trim());
            // Year, month, day, hour, minute and second are turned into epoch seconds by
            // TimeManager; the same six-cell pattern is read again for the end time.
            int startTime = TimeManager.GetEpochByDateTime(year, month, day, hour, minute, second);

            year = int.Parse(s2[colIndex++].Trim());
            month = int.Parse(s2[colIndex++].Trim());
            day = int.Parse(s2[colIndex++].Trim());
            hour = int.Parse(s2[colIndex++].Trim());
            minute = int.Parse(s2[colIndex++].Trim());
            second = int.Parse(s2[colIndex++].Trim());
            int endTime = TimeManager.GetEpochByDateTime(year, month, day, hour, minute, second);
            // Only the end time is stored on the row, as endEpoch.
            tBasePro.endEpoch = endTime;
            // Six reward slots of three cells each (type, id, count) fill cells 20 to 37;
            // AddRewardGoodPro decides what goes into the mail's list.
            for (int i = 0; i < 6; i++)
            {
                TableType itableType = (TableType)(int.Parse(s2[colIndex++].Trim()));
                int iGoodsId = int.Parse(s2[colIndex++].Trim());
                int iGoodsNum = int.Parse(s2[colIndex++].Trim());
                AddRewardGoodPro(tBasePro.mRewardGoodProList, itableType, iGoodsId, iGoodsNum);
            }
            // After the six slots colIndex is 38; adding 6 moves it to cell 44, where the show
            // flag lives.
            colIndex += 6;
            // Only the value 1 sets the flag; 0, 2 or any other number leaves it false.
            tBasePro.tIsNeedShowActivities = int.Parse(s2[colIndex++].Trim()) == 1 ? true : false;
            tBasePro.tActivityImgName = s2[colIndex++].Trim();
            mSystemMailProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadSystemMailPro success");
    }
    private void LoadItemBoxPro(string text)
    {
        mItemBoxProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadItemBoxPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            ItemBoxPro tBasePro = new ItemBoxPro();
            // Row layout by cell: 0 id, 1 name, 2 description, 3 icon text, 4 image, 5 open level,
            // 6 locked text, 7 key item id, then 16 reward slots of five cells each in cells 8 to
            // 87.
            tBasePro.tId = int.Parse(s2[colIndex++].Trim());
            tBasePro.tName = s2[colIndex++].Trim();
            tBasePro.tDesc = s2[colIndex++].Trim();
            tBasePro.tIconDesc = s2[colIndex++].Trim();
            tBasePro.tImg = s2[colIndex++].Trim();
            tBasePro.tOpenLv = int.Parse(s2[colIndex++].Trim());
            tBasePro.tUnOpenStr = s2[colIndex++].Trim();
            tBasePro.tNeedKeyId = int.Parse(s2[colIndex++].Trim());
            // The box's key must be an item in mItemProList, so the item table must be loaded
            // first; a box whose key is unknown is dropped whole.
            if (!mItemProList.ContainsKey(tBasePro.tNeedKeyId))
            {
                Debuger.LogError("LoadItemBoxPro keyProNotFound + " + tBasePro.tNeedKeyId);
                continue;
            }
            tBasePro.mNeedKitPro = mItemProList[tBasePro.tNeedKeyId];
            // Each slot is type, id, count, one stepped-over cell, then color; colIndex grows by 5
            // per slot whether or not the slot is kept.
            for (int i = 0; i < 16; i++)
            {
                TableType tType = (TableType)(int.Parse(s2[colIndex++].Trim()));
                int tGoodId = int.Parse(s2[colIndex++].Trim());
                int tNum = int.Parse(s2[colIndex++].Trim());
                colIndex++;
                ColorEnum tColor = (ColorEnum)(int.Parse(s2[colIndex++].Trim()));
                ItemBoxRewardPro mTempItemBoxRewardPro = new ItemBoxRewardPro();
                mTempItemBoxRewardPro.mRewardGoodPro = CreateRewardPro(tType, tGoodId, tNum, true);
                // A slot whose color is not in mColorProList is left out, which makes the box fail
                // the count check below.
                if (mColorProList.ContainsKey(tColor))
                {
                    mTempItemBoxRewardPro.mColorPro = mColorProList[tColor];
                }
                else
                {
                    Debuger.LogError("LoadItemBoxPro color not found, id = " + tBasePro.tId + " colorType = " + tColor);
                    continue;
                }
                tBasePro.mItemBoxRewardPro.Add(mTempItemBoxRewardPro);
            }
            // A box is stored only with all 16 slots. For example, if slot 9 names an unknown
            // color, the list holds 15 entries and the whole box is logged and skipped.
            if (tBasePro.mItemBoxRewardPro.Count != 16)
            {
                Debuger.LogError("LoadItemBoxPro rewardGoodProList err, id = " + tBasePro.tId + " count = " + tBasePro.mItemBoxRewardPro.Count);
                continue;
            }
            mItemBoxProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadItemBoxPro success");
    }
    private void LoadArenaExchangePro(string text)
    {
        mArenaExchangeProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadArenaExchangePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            ArenaExchangePro tBasePro = new ArenaExchangePro();
            // Row layout by cell: 0 id, 1 title, 2 image, 3 price text, 4 description, 5 cost
            // attribute type, 6 cost amount, 7 prestige gain.
            tBasePro.tId = int.Parse(s2[colIndex++].Trim());
            tBasePro.tTitle = s2[colIndex++].Trim();
            tBasePro.tImg = s2[colIndex++].Trim();
            tBasePro.tPriceStr = s2[colIndex++].Trim();
            tBasePro.tDesc = s2[colIndex++].Trim();
            AttrType tAttrType = (AttrType)(int.Parse(s2[colIndex++].Trim()));
            tBasePro.mUserAttrPro = null;
            // The cost attribute must already be in mUserAttrProList; otherwise the row is logged
            // and not stored, and the cells after it are not read.
            if (!mUserAttrProList.ContainsKey(tAttrType))
            {
                Debuger.LogError("LoadArenaExchangePro attrpro not found, attrProId = " + tAttrType);
                continue;
            }
            tBasePro.mUserAttrPro = mUserAttrProList[tAttrType];
            tBasePro.tCostNum = int.Parse(s2[colIndex++].Trim());
            tBasePro.tIncPrestigeScore = int.Parse(s2[colIndex++].Trim());
            mArenaExchangeProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadArenaExchangePro success");
    }
    private void LoadVipLvPro(string text)
    {
        mVipLvProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadVipLvPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            VipLvPro tBasePro = new VipLvPro();
            // Row layout by cell: 0 level, 1 gold needed, 2 description, 3 speed level, 4 muscle
            // buys, 5 copper box limit, 6 to 8 stepped over, 9 daily fate shop buys, 10 daily
            // practice refreshes.
            tBasePro.tLv = int.Parse(s2[colIndex++].Trim());
            tBasePro.tNeedGold = int.Parse(s2[colIndex++].Trim());
            tBasePro.tDesc = s2[colIndex++].Trim();
            tBasePro.tSpeedLv = int.Parse(s2[colIndex++].Trim());
            tBasePro.tBuyMuscleNum = int.Parse(s2[colIndex++].Trim());
            // '|' in the description marks line breaks. Every piece gets "\n" appended, the last
            // one too: "A|B" becomes "A\nB\n", and a description with no '|' just gains one
            // trailing "\n".
            string[] mSplitList = tBasePro.tDesc.Split(new char[1] { '|' });
            string mTempStr = string.Empty;
            foreach (string iStr in mSplitList)
            {
                mTempStr += iStr + "\n";
            }
            tBasePro.tDesc = mTempStr;
            tBasePro.tCopperBoxBuyLimit = int.Parse(s2[colIndex++].Trim());
            // Skips cells 6, 7 and 8, moving the index from 6 to 9.
            colIndex += 3;
            tBasePro.tDailyFateShopBuyNum = int.Parse(s2[colIndex++].Trim());
            tBasePro.tDailyCanRefreshPracticeNum = int.Parse(s2[colIndex++].Trim());
           

            // Keyed by VIP level; a repeated level keeps the last row.
            mVipLvProList[tBasePro.tLv] = tBasePro;
        }
        Debuger.Log("LoadVipLvPro success");
    }
    private void LoadStrPro(string text)
    {
        mStrProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadStrPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            StrPro tBasePro = new StrPro();
            tBasePro.tId = (StrProEnum)(int.Parse(s2[colIndex++].Trim()));
            tBasePro.tValue = s2[colIndex++].Trim();
            // Only the id and one text value are read; any further cells in the row are ignored.
            mStrProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadStrPro success");
    }
    private void LoadPaymentPro(string text)
    {
        mPaymentProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadPaymentPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            PaymentPro tBasePro = new PaymentPro();
            // Row layout by cell: 0 id, 1 image, 2 price, 3 gold, 4 extra gold, 5 buy limit, 6
            // limited gold, 7 sort, 8 show flag, 9 to 11 store product ids, 12 USD price in
            // thousandths.
            tBasePro.tId = int.Parse(s2[colIndex++].Trim());
            tBasePro.tImg = s2[colIndex++].Trim();
            tBasePro.tRmb = int.Parse(s2[colIndex++].Trim());
            tBasePro.tAddGold = int.Parse(s2[colIndex++].Trim());
            tBasePro.tExtraAddGold = int.Parse(s2[colIndex++].Trim());
            tBasePro.tLimitBuyNum = int.Parse(s2[colIndex++].Trim());
            tBasePro.tLimitAddGold = int.Parse(s2[colIndex++].Trim());
            tBasePro.tSort = int.Parse(s2[colIndex++].Trim());
            // Only 1 counts as shown; any other number hides the entry.
            tBasePro.tIsNeedShow = int.Parse(s2[colIndex++].Trim()) == 1 ? true : false;
            tBasePro.tTStoreId = s2[colIndex++].Trim();
            tBasePro.tGooglePlayId = s2[colIndex++].Trim();
            tBasePro.tIOSID = s2[colIndex++].Trim();
            // The cell holds the price times 1000 as an integer, so 990 becomes 0.99f and 4990
            // becomes 4.99f.
            tBasePro.tHGIOSUSDPrice = int.Parse(s2[colIndex++].Trim()) / 1000f;
            mPaymentProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadPaymentPro success");
    }
    private void LoadSignInPro(string text)
    {
        mSignInProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadSignInPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            SignInPro tBasePro = new SignInPro();
            // Each sign-in row is an id and a single reward of type, id and count.
            tBasePro.tId = int.Parse(s2[colIndex++].Trim());
            TableType tType = (TableType)(int.Parse(s2[colIndex++].Trim()));
            int tGoodsId = int.Parse(s2[colIndex++].Trim());
            int tNum = int.Parse(s2[colIndex++].Trim());
            // The result of CreateRewardPro is stored as it comes, with no null check, so callers
            // may find a null reward here.
            tBasePro.mRewardGoodPro = CreateRewardPro(tType, tGoodsId, tNum, true);
            mSignInProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadSignInPro success");
    }
    private void LoadRuleOneToOnePro(string text)
    {
        mRuleOneToOneProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadRuleOneToOnePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            RuleOneToOnePro tBasePro = new RuleOneToOnePro();
            // Row layout: cell 0 is the id, then 10 slots of four cells each, so a full row spans
            // 41 cells.
            tBasePro.tId = int.Parse(s2[colIndex++].Trim());
            for (int i = 0; i < 10; i++)
            {
                TableType iTableType = (TableType)(int.Parse(s2[colIndex++].Trim()));
                int iGoodsId = int.Parse(s2[colIndex++].Trim());
                int iNum = int.Parse(s2[colIndex++].Trim());
                int tRate = int.Parse(s2[colIndex++].Trim());
                RuleOneToOneReward tRuleOneToOneReward = new RuleOneToOneReward();
                // Slots typed TABLE_TYPE_NONE are empty and are skipped, so the list holds between 0
                // and 10 rewards. Each slot always takes four columns: type, id, count and rate.
                if (iTableType == TableType.TABLE_TYPE_NONE) continue;
                // Each filled slot ends up in one of three places: a reward CreateRewardPro builds
                // now goes to the live list; a null result whose type is hero or later goes to the
                // pending list for CheckData; a null result of a lower type is dropped.
                tRuleOneToOneReward.mRewardGoodPro = CreateRewardPro(iTableType, iGoodsId, iNum, true);
                tRuleOneToOneReward.tRate = tRate;
                if (tRuleOneToOneReward.mRewardGoodPro != null)//常规物品
                {
                    tBasePro.mRuleOneToOneRewardList.Add(tRuleOneToOneReward);
                }
                else if (iTableType >= TableType.TABLE_TYPE_HERO)//表格物品
                {
                    // Only type, id and count are kept for the deferred slot; the rate already
                    // sits on the shared RuleOneToOneReward object, which CheckData completes
                    // later.
                    RewardGoodsBasePro mTempRewardGoodsBasePro = new RewardGoodsBasePro(iTableType, iGoodsId, iNum);
                    tRuleOneToOneReward.mRewardGoodsBasePro = mTempRewardGoodsBasePro;
                    tBasePro.mTempRuleOneToOneRewardList.Add(tRuleOneToOneReward);
                }
                // Once a rule has any deferred slot it is queued for CheckData, which moves those
                // slots into mRuleOneToOneRewardList.
                if (tBasePro.mTempRuleOneToOneRewardList.Count > 0)//等待生成表格物品列表
                {
                    mNeedCreateRuleOneToOneProList.Add(tBasePro);
                }
            }
            // Keyed by id; a repeated id replaces the earlier rule without a log, unlike the multi
            // and reward rule loaders.
            mRuleOneToOneProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadRuleOneToOnePro success");
    }
    private void LoadRuleMuliToOnePro(string text)
    {
        mRuleMuliToOneProDic.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadRuleMuliToOnePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            RuleMuliToOnePro mTempRuleMuliToOnePro = new RuleMuliToOnePro();
            mTempRuleMuliToOnePro.tId = int.Parse(s2[colIndex++].Trim());
            // Twenty slots are read. CreateRewardPro advances colIndex past each reward's own
            // columns, and one rate column follows each reward. Empty slots give no reward and
            // are not kept.
            for (int i = 0; i < 20; i++)
            {
                RewardGoodPro mTempRewardGood = CreateRewardPro(s2, ref colIndex, false);
                // The rate cell is read to keep colIndex aligned with the next slot but is not
                // stored; this list holds rewards only.
                int mTempRate = int.Parse(s2[colIndex++].Trim());
                if (mTempRewardGood != null)
                {
                    mTempRuleMuliToOnePro.mRewardGoodProList.Add(mTempRewardGood);
                }
            }
            // A repeated id is logged through Unity's Debug, not Debuger, and then the later row
            // still replaces the earlier one.
            if (mRuleMuliToOneProDic.ContainsKey(mTempRuleMuliToOnePro.tId))
            {
                Debug.LogError("id repeat id = " + mTempRuleMuliToOnePro.tId);
            }
            mRuleMuliToOneProDic[mTempRuleMuliToOnePro.tId] = mTempRuleMuliToOnePro;
        }
        Debuger.Log("LoadRuleMuliToOnePro success");
    }
    /// <summary>
    /// Parks a reward that could not be built yet. Only hero-or-later types are kept, for CheckData
    /// to build; it returns 1 when something was parked and 0 when the entry was dropped, so
    /// callers can total what they deferred.
    /// </summary>
    private int BakRewardGoodsBasePro(List<RewardGoodsBasePro> rewardGoodsBaseProList, TableType tableType, int goodsId, int num)
    {
        if (tableType >= TableType.TABLE_TYPE_HERO)
        {
            rewardGoodsBaseProList.Add(new RewardGoodsBasePro(tableType, goodsId, num));
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// Runs once every table is loaded: builds the rewards that name table items (hero and later
    /// types), which the rule loaders set aside because those tables might not be loaded yet.
    /// </summary>
    private void CheckData()
    {
        // Rewards are built here without the trailing bool argument the loaders pass, so the
        // CreateRewardPro overload chosen differs from the load-time one.
        foreach (RuleRewardPro rulePro in mNeedCreateRewardProList)
        {
            foreach (RewardGoodsBasePro basePro in rulePro.mRewardGoodsBaseProList)
            {
                RewardGoodPro reward = CreateRewardPro(basePro.mTableType, basePro.mGoodsId, basePro.mNum);
                // A reward that still cannot be built is silently left out of the rule's list.
                if (reward != null)
                {
                    rulePro.mRewardGoodProList.Add(reward);
                }
            }
        }
        // Clearing the pending lists means a second call to CheckData does not build these rewards
        // again.
        mNeedCreateRewardProList.Clear();
        foreach (RuleOneToOnePro rulePro in mNeedCreateRuleOneToOneProList)
        {
            foreach (RuleOneToOneReward ruleReward in rulePro.mTempRuleOneToOneRewardList)
            {
                RewardGoodsBasePro basePro = ruleReward.mRewardGoodsBasePro;
                // The deferred slot keeps the rate it got at load time; only the reward itself is
                // filled in now.
                ruleReward.mRewardGoodPro = CreateRewardPro(basePro.mTableType, basePro.mGoodsId, basePro.mNum);
                // Slots that still fail stay out of mRuleOneToOneRewardList and are discarded when
                // the pending list is cleared below.
                if (ruleReward.mRewardGoodPro != null)
                {
                    rulePro.mRuleOneToOneRewardList.Add(ruleReward);
                }
            }
            rulePro.mTempRuleOneToOneRewardList.Clear();
        }
        mNeedCreateRuleOneToOneProList.Clear();
        // An equipment's evolve/forge materials get their cards once every table is loaded.
        foreach (EquipPro equipPro in mEquipProList.Values)
        {
            foreach (OfferPro offerPro in equipPro.mOfferProList)
            {
                RewardGoodPro reward = CreateRewardPro(offerPro.tTableType, offerPro.tGoodsId, offerPro.tNum);
                // When the offer cannot be built, mCard is set to null instead of keeping an older
                // value.
                offerPro.mCard = reward == null ? null : reward.mCard;
            }
        }
    }
    private void LoadRuleRewardPro(string text)
    {
        // The pending list is reset here, so this table must be loaded again before CheckData is
        // run again, or its deferred rewards are lost.
        mNeedCreateRewardProList.Clear();
        mRuleRewardProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadRuleRewardPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            RuleRewardPro tBasePro = new RuleRewardPro();
            // Row layout: cell 0 is the id, then 10 slots of four cells (type, id, count, star
            // level), 41 cells in all.
            tBasePro.tId = int.Parse(s2[colIndex++].Trim());
            int bakNum = 0;
            for (int i = 0; i < 10; i++)
            {
                TableType iTableType = (TableType)(int.Parse(s2[colIndex++].Trim()));
                int iGoodsId = int.Parse(s2[colIndex++].Trim());
                int iNum = int.Parse(s2[colIndex++].Trim());
                // Built with false as the last argument, where the one-to-one loader passes true.
                RewardGoodPro tReward = CreateRewardPro(iTableType, iGoodsId, iNum, false);
                // The star level is read even when the reward is deferred or dropped, keeping
                // colIndex on the next slot.
                int tStarLv = int.Parse(s2[colIndex++].Trim());
                if (tReward != null) //常规物品
                {
                    // The star level is set only on rewards built now; deferred entries carry only
                    // type, id and count, so CheckData builds them without a star level.
                    tReward.tStarLv = tStarLv;
                    tBasePro.mRewardGoodProList.Add(tReward);
                }
                else//表格物品
                {
                    // A null reward of a type below hero adds 0 here and is dropped.
                    bakNum += BakRewardGoodsBasePro(tBasePro.mRewardGoodsBaseProList, iTableType, iGoodsId, iNum);
                }
            }
            // Queued once per rule, after all 10 slots, and only if at least one slot was
            // deferred.
            if (bakNum > 0)//等待生成表格物品列表
            {
                mNeedCreateRewardProList.Add(tBasePro);
            }
            // A duplicate id is logged, but the later row still replaces the earlier one; a
            // pending-list entry queued for the earlier row remains in the list.
            if (mRuleRewardProList.ContainsKey(tBasePro.tId))
            {
                Debug.LogError("id repeat " + tBasePro.tId);
            }
            mRuleRewardProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadRuleRewardPro success");
    }
    private void LoadGateHeroPro(string text)
    {
        gateHeroProData.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 8;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadGateHeroData columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            HeroData tBasePro = new HeroData();
            // Row layout by cell: 0 hero id, 1 stepped over, 2 hero type id, 3 skill id, 4 rank
            // id, 5 to 16 leadership and combat stats, 17 to 22 three skill slots of id and rate,
            // 23 show flag, 24 boss id.
            tBasePro.mHeroDataType = HeroDataType.HERO_DATA_TYPE_GATE;
            tBasePro.tHeroId = int.Parse(s2[colIndex++].Trim());
            colIndex++;
            // These cells are parsed without Trim; int.Parse with its default number style already
            // accepts leading and trailing white space, including '\r'.
            tBasePro.tHeroProId = int.Parse(s2[colIndex++]);
            tBasePro.tSkillId = int.Parse(s2[colIndex++]);
            tBasePro.tRankerId = int.Parse(s2[colIndex++]);
            tBasePro.tLeader = int.Parse(s2[colIndex++]);
            tBasePro.tHp = int.Parse(s2[colIndex++]);
            tBasePro.tAtk = int.Parse(s2[colIndex++]);
            tBasePro.tDefend = int.Parse(s2[colIndex++]);
            tBasePro.tAtkSort = int.Parse(s2[colIndex++]);
            tBasePro.tHitRate = int.Parse(s2[colIndex++]);
            tBasePro.tCritRate = int.Parse(s2[colIndex++]);
            tBasePro.tAvoidRate = int.Parse(s2[colIndex++]);
            tBasePro.tSkillCritRate = int.Parse(s2[colIndex++]);
            tBasePro.tMinHurt = int.Parse(s2[colIndex++]);
            tBasePro.tBlockRateRate = int.Parse(s2[colIndex++]);
            tBasePro.tTurnAtkRate = int.Parse(s2[colIndex++]);

            // Gate heroes always start at level 1, since the table gives no level.
            tBasePro.tLv = 1;
            tBasePro.mHeroSkillDataManager = new HeroSkillDataManager();
            tBasePro.mHeroSkillDataManager.mHeroData = tBasePro;
            // An unknown main skill is only logged; tSkillId keeps its value and no SkillPro is
            // linked here.
            if (tBasePro.tSkillId != 0)
            {
                // Skills are looked up through the download manager held by the UserDataManager
                // singleton, so that skill table must be loaded before this one.
                if (!Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList.ContainsKey(tBasePro.tSkillId))
                {
                    Debuger.LogError("LoadGateHeroData mSkillPro error , skill not found ,skillId = " + tBasePro.tSkillId + " gateHeroid = "+tBasePro.tHeroId);
                }
            }
            // Three troop skill slots are stored under keys 1, 2 and 3, not 0 to 2; a slot with
            // skill id 0 stays empty, with mSkillPro null and its rate still kept.
            for (int i = 0; i < 3; i++ )
            {
                HeroSkillData tTroopSkillGrid = new HeroSkillData();
                int tSkillId = int.Parse(s2[colIndex++]);
                int tRate =int.Parse(s2[colIndex++]);
                tTroopSkillGrid.mHeroData = tBasePro;
                tTroopSkillGrid.mSkillPro = null;
                tTroopSkillGrid.mSlotSeatId = i + 1;
                tTroopSkillGrid.mRate = tRate;
                if (tSkillId != 0)
                {
                    if (Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList.ContainsKey(tSkillId))
                    {
                        tTroopSkillGrid.mSkillPro = Singleton<UserDataManager>.Instance.downLoadDataManager.skillProList[tSkillId];
                    }
                    else
                    {
                        Debuger.LogError("LoadGateHeroData mSkillPro error , skill not found ,skillId = " + tSkillId + " gateHeroid = " + tBasePro.tHeroId);
                    }
                }
                tBasePro.mHeroSkillDataManager.mHeroSkillDataList[i + 1] = tTroopSkillGrid;
            }
            // Only 1 marks the hero as shown.
            tBasePro.isShowFlag = int.Parse(s2[colIndex++]) == 1;
            // Needs heroProList and rankerProList loaded first; a missing hero type is stored as
            // null and the row is still kept.
            if (heroProList.ContainsKey(tBasePro.tHeroProId))
            {
                tBasePro.heroPro = heroProList[tBasePro.tHeroProId];
            }
            else
            {
                Debuger.LogError(" heropro is null, heroProId = " + tBasePro.tHeroProId + " heroId = " + tBasePro.tHeroId);
                tBasePro.heroPro = null;
            }
            if (rankerProList.ContainsKey(tBasePro.tRankerId))
            {
                tBasePro.mRankerPro = rankerProList[tBasePro.tRankerId];
            }
            else
            {
                Debuger.LogError("LoadGateHeroData rankerPro not found, rankerId = " + tBasePro.tRankerId);
            }
            tBasePro.tBossHeroProId = int.Parse(s2[colIndex++]);
            // A boss id of 0 means no boss; any other id must be in mBossHeroProDic or the link is
            // logged as missing and left unset.
            if (tBasePro.tBossHeroProId != 0)
            {
                if (mBossHeroProDic.ContainsKey(tBasePro.tBossHeroProId))
                {
                    tBasePro.mBossHeroPro = mBossHeroProDic[tBasePro.tBossHeroProId];
                }
                else
                {
                    Debuger.LogError("LoadGateHeroData rankerPro not found, BossHeroPro = " + tBasePro.tBossHeroProId + " GateHeroProId " + tBasePro.tHeroId);
                }
            }
            gateHeroProData[tBasePro.tHeroId] = tBasePro;
        }
        Debuger.Log("LoadGateHeroData Success");
    }
    private void LoadLevelInfoPro(string text)
    {
        // mUserMaxLv is reset and then incremented once per stored row, so it counts rows and not
        // the largest level value: levels 1 to 60 in order give 60, and a repeated level line adds
        // one more.
        mUserMaxLv = 0;
        mLevelInfoProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadLevelInfoPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            LevelInfoPro tBasePro = new LevelInfoPro();
            tBasePro.tLv = int.Parse(s2[colIndex++].Trim());
            // The exp cell is parsed without Trim; int.Parse still accepts surrounding white
            // space.
            tBasePro.tExp = int.Parse(s2[colIndex++]);
            tBasePro.tUnLockTroopNum = int.Parse(s2[colIndex++].Trim());
            tBasePro.tMuscleInit = int.Parse(s2[colIndex++].Trim());
            tBasePro.tMuscleArgs = int.Parse(s2[colIndex++].Trim());
            tBasePro.tHeroLvUpCostExploit = int.Parse(s2[colIndex++].Trim());
            tBasePro.tEquipLvUpCostSliver = int.Parse(s2[colIndex++].Trim());
            tBasePro.tSearchNumMax = int.Parse(s2[colIndex++].Trim());
            // Keyed by level; a repeated level keeps the last row but still adds to the count.
            mLevelInfoProList[tBasePro.tLv] = tBasePro;
            mUserMaxLv++;
        }
        Debuger.Log("LoadLevelInfoPro Success");
    }
    private void LoadBuildPro(string text)
    {
        mBuildProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 6;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadBuildPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            BuildPro tBasePro = new BuildPro();
            // Row layout: id, name, description, then growth, condition, cooldown, floor, exp and
            // production settings, the produced attribute and store limits, 18 cells in all.
            tBasePro.tId = (BuildProIdEnum)(int.Parse(s2[colIndex++].Trim()));
            // Name and description are stored untrimmed, so any white space in those cells is
            // kept.
            tBasePro.tName = s2[colIndex++];
            tBasePro.tDesc = s2[colIndex++];
            tBasePro.tLvUpArgs = int.Parse(s2[colIndex++].Trim());
            tBasePro.tLvUpCondition = (BuildConditionEnum)(int.Parse(s2[colIndex++].Trim()));
            tBasePro.tCdArgs = int.Parse(s2[colIndex++].Trim());
            tBasePro.tFloorId = int.Parse(s2[colIndex++].Trim());
            tBasePro.tLvUpExpIncArgs = int.Parse(s2[colIndex++].Trim());
            tBasePro.tLvUpExpIncInit = int.Parse(s2[colIndex++].Trim());
            tBasePro.tProductLimitArgs1 = int.Parse(s2[colIndex++].Trim());
            tBasePro.tProductLimitArgs2 = int.Parse(s2[colIndex++].Trim());
            tBasePro.tProductLimitInit = int.Parse(s2[colIndex++].Trim());
            tBasePro.tProductArgs = int.Parse(s2[colIndex++].Trim());
            tBasePro.tProductInit = int.Parse(s2[colIndex++].Trim());
            tBasePro.tProductGap = int.Parse(s2[colIndex++].Trim());
            tBasePro.tProductAttrId = (AttrType)(int.Parse(s2[colIndex++].Trim()));
            tBasePro.tStoreLimitArgs = int.Parse(s2[colIndex++].Trim());
            tBasePro.tStoreLimitInit = int.Parse(s2[colIndex++].Trim());
            mBuildProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadBuildPro Success");
    }
    private void LoadRoleSelectPro(string text)
    {
        mRoleSelectProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 3;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadRoleSelectPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            RoleSelectPro tBasePro = new RoleSelectPro();
            tBasePro.tId = int.Parse(s2[colIndex++].Trim());
            // Sex is read from cell 1 as a number cast to SexType; the name and image cells after
            // it are not trimmed.
            tBasePro.tSex = (SexType)(int.Parse(s2[colIndex++]));
            tBasePro.tName = s2[colIndex++];
            tBasePro.tImgName = s2[colIndex++];
            mRoleSelectProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadRoleSelectPro Success");
    }
    private void LoadOfficerPro(string text)
    {
        mOfficerProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadOfficerPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            OfficerPro tBasePro = new OfficerPro();
            tBasePro.tId = int.Parse(s2[colIndex++].Trim());
            // The officer name is stored untrimmed. LoadBanneretPro links to these rows, so this
            // table loads before it.
            tBasePro.tName = s2[colIndex++];
            mOfficerProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadOfficerPro Success");
    }
    private void LoadOfficerStarPro(string text)
    {
        mOfficerStarProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadOfficerStarPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            OfficerStarPro tBasePro = new OfficerStarPro();
            // Row layout by cell: 0 id, 1 to 3 attack, hp and defense raises, 4 exp needed, 5
            // color, 6 chips given on sale.
            tBasePro.tId = int.Parse(s2[colIndex++].Trim());
            tBasePro.tAtkIncRate = int.Parse(s2[colIndex++].Trim());
            tBasePro.tHpIncRate = int.Parse(s2[colIndex++].Trim());
            tBasePro.tDefendIncRate = int.Parse(s2[colIndex++].Trim());
            tBasePro.tUplvNeedExp = int.Parse(s2[colIndex++].Trim());
            CommonColorTypeEnum tColor = (CommonColorTypeEnum)(int.Parse(s2[colIndex++].Trim()));
            // Needs mCommonColorTypeList loaded first; an unknown color is logged and the row is
            // still stored without a color entry.
            if (mCommonColorTypeList.ContainsKey(tColor))
            {
                tBasePro.mCommonColorTypePro = mCommonColorTypeList[tColor];
            }
            else
            {
                Debuger.LogError("LoadOfficerStarPro CommonColorTypePro not found, color = " + tColor);
            }
            tBasePro.tSaleAddChip = int.Parse(s2[colIndex++].Trim());
            mOfficerStarProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadOfficerStarPro Success");
    }
    private void LoadBanneretPro(string text)
    {
        mBanneretProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 9;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadOfficerPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length);
                continue;
            }
            int colIndex = 0;
            BanneretPro tBasePro = new BanneretPro();
            // Row layout by cell: 0 id, 1 and 2 score range, 3 name, 4 to 8 officer ids, 9 unlock
            // star count.
            tBasePro.tId = int.Parse(s2[colIndex++].Trim());
            tBasePro.tMinScore = int.Parse(s2[colIndex++].Trim());
            tBasePro.tMaxScore = int.Parse(s2[colIndex++].Trim());
            tBasePro.tName = s2[colIndex++];
            // Five officer slots: id 0 marks an empty slot and an id not in mOfficerProList is
            // skipped without a log, so the list can hold 0 to 5 officers in table order.
            for (int i = 0; i < 5; i++)
            {
                int iId = int.Parse(s2[colIndex++].Trim());
                if (iId == 0) continue;
                if (mOfficerProList.ContainsKey(iId))
                {
                    tBasePro.mOfficerProList.Add(mOfficerProList[iId]);
                }
            }
            tBasePro.tUnlockStartNum = int.Parse(s2[colIndex++].Trim());
            mBanneretProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadBanneretPro Success");
    }
    private void LoadErrCodePro(string text)
    {
        mErrCodeProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                // The raw line is added to this log so a broken row can be found in the text.
                Debuger.LogError("LoadErrCodePro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length+" "+s1);
                continue;
            }
            int colIndex = 0;
            ErrCodePro tBasePro = new ErrCodePro();
            // The numeric code is cast to Errcode and used as the key; a repeated code keeps the
            // last message.
            tBasePro.mErrcodeId = (Errcode)(int.Parse(s2[colIndex++].Trim()));
            // GetTableStr gets the cells and the index by reference and produces the message text.
            tBasePro.mErrCodeStr = GetTableStr(s2, ref colIndex);
            mErrCodeProList[tBasePro.mErrcodeId] = tBasePro;
        }
        Debuger.Log("LoadErrCodePro Success");
    }

    private void LoadCountryPro(string text)
    {
        mCountryProList.Clear();
        string[] s0 = text.Split(new char[1] { '\n' });
        int columnNum = 2;
        foreach (string s1 in s0)
        {
            string[] s2 = s1.Split(new char[1] { '\t' });
            if (s2.Length < columnNum)
            {
                Debuger.LogError("LoadCountryPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + s2.Length + " " + s1);
                continue;
            }
            int colIndex = 0;
            CountryPro tBasePro = new CountryPro();
            // Row layout by cell: 0 country id, 1 name, 2 chat color text; the id is cast to
            // CountryTypeEnum and used as the key.
            tBasePro.tId = (CountryTypeEnum)(int.Parse(s2[colIndex++].Trim()));
            tBasePro.tName = s2[colIndex++].Trim();

            tBasePro.tChatColor = s2[colIndex++].Trim();
            mCountryProList[tBasePro.tId] = tBasePro;
        }
        Debuger.Log("LoadCountryPro Success");
    }
}
