using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Loaders of the tables whose rows parse themselves (a row class's string constructor reads the
/// columns in its own order), and of CostOfferPro and GoodsExchangePro, whose column order is given
/// on the row class. Each loader empties its store first; a later row with a repeated id replaces
/// the earlier one.
/// </summary>
public partial class DownLoadDataManger : MonoBehaviour
{
    /// <summary>
    /// The lines of text (split on '\n') that hold at least columnNum tab-separated columns; a
    /// shorter or empty line is logged and skipped.
    /// </summary>
    private List<string> Rows(string tableName, string text, int columnNum)
    {
        List<string> rows = new List<string>();
        foreach (string line in text.Split('\n'))
        {
            int length = line.Split('\t').Length;
            if (length < columnNum)
            {
                Debuger.LogError("Load" + tableName + " columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + length);
                continue;
            }
            rows.Add(line);
        }
        return rows;
    }

    /// <summary>
    /// Keyed by tSkillId. Loaded before SkillPro, whose rows link to these timings.
    /// </summary>
    private void LoadSkillTimePro(string text)
    {
        mSkillTimePro.Clear();
        foreach (string row in Rows("SkillTimePro", text, 18))
        {
            SkillTimePro pro = new SkillTimePro(row);
            mSkillTimePro[pro.tSkillId] = pro;
        }
        Debuger.Log("LoadSkillTimePro Success");
    }

    /// <summary>
    /// In file order. Speakers link to heroProList, so this loads after HeroPro.
    /// </summary>
    private void LoadFightDialoguePro(string text)
    {
        mFightDialogueProList.Clear();
        foreach (string row in Rows("FightDialoguePro", text, 8))
        {
            mFightDialogueProList.Add(new FightDialoguePro(row));
        }
        Debuger.Log("LoadFightDialoguePro Success");
    }

    /// <summary>
    /// In file order; several rows may name the same goods id.
    /// </summary>
    private void LoadPropsLootPro(string text)
    {
        LootList.Clear();
        foreach (string row in Rows("PropsLootPro", text, 3))
        {
            LootList.Add(new PropsLootPro(row));
        }
        Debuger.Log("LoadPropsLootPro Success");
    }

    /// <summary>
    /// Kept both in file order and by tId. Effects link to mGemEffectProList.
    /// </summary>
    private void LoadStarSoulLinePro(string text)
    {
        mStarSoulLineProList.Clear();
        mStarSoulLineProDic.Clear();
        foreach (string row in Rows("StarSoulLinePro", text, 11))
        {
            StarSoulLinePro pro = new StarSoulLinePro(row);
            mStarSoulLineProList.Add(pro);
            mStarSoulLineProDic[pro.tId] = pro;
        }
        Debuger.Log("LoadStarSoulLinePro Success");
    }

    /// <summary>
    /// Keyed by layer id. Loads after StarSoulPro and StarSoulLinePro: every soul and line id of a
    /// row must be there.
    /// </summary>
    private void LoadStarSoulLayerPro(string text)
    {
        mStarSoulLayerProDic.Clear();
        foreach (string row in Rows("StarSoulLayerPro", text, 19))
        {
            StarSoulLayerPro pro = new StarSoulLayerPro(row);
            mStarSoulLayerProDic[pro.tId] = pro;
        }
        Debuger.Log("LoadStarSoulLayerPro Success");
    }

    private void LoadOnlineRewardPro(string text)
    {
        mOnlineRewardProDic.Clear();
        foreach (string row in Rows("OnlineRewardPro", text, 6))
        {
            OnlineRewardPro pro = new OnlineRewardPro(row);
            mOnlineRewardProDic[pro.tId] = pro;
        }
        Debuger.Log("LoadOnlineRewardPro Success");
    }

    private void LoadNewRewardPro(string text)
    {
        mNewRewardProDic.Clear();
        foreach (string row in Rows("NewRewardPro", text, 4))
        {
            NewRewardPro pro = new NewRewardPro(row);
            mNewRewardProDic[pro.tId] = pro;
        }
        Debuger.Log("LoadNewRewardPro Success");
    }

    private void LoadAnnouncementPro(string text)
    {
        mAnnouncementProDic.Clear();
        foreach (string row in Rows("AnnouncementPro", text, 4))
        {
            AnnouncementPro pro = new AnnouncementPro(row);
            mAnnouncementProDic[pro.tId] = pro;
        }
        Debuger.Log("LoadAnnouncementPro Success");
    }

    private void LoadRaidersPro(string text)
    {
        mRaidersProDic.Clear();
        foreach (string row in Rows("RaidersPro", text, 3))
        {
            RaidersPro pro = new RaidersPro(row);
            mRaidersProDic[pro.tId] = pro;
        }
        Debuger.Log("LoadRaidersPro Success");
    }

    private void LoadExplanationPro(string text)
    {
        mExplanationProDic.Clear();
        foreach (string row in Rows("ExplanationPro", text, 3))
        {
            ExplanationPro pro = new ExplanationPro(row);
            mExplanationProDic[pro.tId] = pro;
        }
        Debuger.Log("LoadExplanationPro Success");
    }

    /// <summary>
    /// Each row also adds itself to its HeroNamePro's mFriendChipProList.
    /// </summary>
    private void LoadFriendChipPro(string text)
    {
        mFriendChipProDic.Clear();
        foreach (string row in Rows("FriendChipPro", text, 34))
        {
            FriendChipPro pro = new FriendChipPro(row);
            mFriendChipProDic[pro.tId] = pro;
        }
        Debuger.Log("LoadFriendChipPro Success");
    }

    private void LoadTaskActivityPro(string text)
    {
        mTaskActivityProDic.Clear();
        foreach (string row in Rows("TaskActivityPro", text, 33))
        {
            TaskActivityPro pro = new TaskActivityPro(row);
            mTaskActivityProDic[pro.tId] = pro;
        }
        Debuger.Log("LoadTaskActivityPro Success");
    }

    /// <summary>
    /// In file order (FairArenaDataManager finds the rows of a reward id).
    /// </summary>
    private void LoadFairArenaRankRewardPro(string text)
    {
        mFairArenaRankRewardPro.Clear();
        foreach (string row in Rows("FairArenaRankRewardPro", text, 7))
        {
            mFairArenaRankRewardPro.Add(new FairArenaRankRewardPro(row));
        }
        Debuger.Log("LoadFairArenaRankRewardPro Success");
    }

    private void LoadFairShopPro(string text)
    {
        mFairShopProList.Clear();
        foreach (string row in Rows("FairShopPro", text, 8))
        {
            mFairShopProList.Add(new FairShopPro(row));
        }
        Debuger.Log("LoadFairShopPro Success");
    }

    /// <summary>
    /// Columns as CostOfferPro documents them; a triple whose goods are not found is left out.
    /// </summary>
    private void LoadCostOfferPro(string text)
    {
        mCostOfferProDic.Clear();
        foreach (string row in Rows("CostOfferPro", text, 4))
        {
            string[] columns = row.Split('\t');
            CostOfferPro pro = new CostOfferPro();
            pro.tId = int.Parse(columns[0].Trim());
            for (int index = 1; index + 2 < columns.Length; )
            {
                RewardGoodPro cost = CreateRewardPro(columns, ref index);
                if (cost != null)
                {
                    pro.rewardGoodProList.Add(cost);
                }
            }
            mCostOfferProDic[pro.tId] = pro;
        }
        Debuger.Log("LoadCostOfferPro Success");
    }

    /// <summary>
    /// Columns as GoodsExchangePro documents them. Loads after CostOfferPro; a row whose cost or
    /// rule reward is not found is logged and left out.
    /// </summary>
    private void LoadGoodsExchangePro(string text)
    {
        mGoodsExchangeProDic.Clear();
        foreach (string row in Rows("GoodsExchangePro", text, 5))
        {
            string[] columns = row.Split('\t');
            GoodsExchangePro pro = new GoodsExchangePro();
            pro.tId = int.Parse(columns[0].Trim());
            int costOfferId = int.Parse(columns[1].Trim());
            int ruleRewardId = int.Parse(columns[2].Trim());
            pro.texchangeLimit = int.Parse(columns[3].Trim());
            pro.tIsNeedShow = int.Parse(columns[4].Trim());
            if (!mCostOfferProDic.TryGetValue(costOfferId, out pro.mCostOfferPro) || !mRuleRewardProList.TryGetValue(ruleRewardId, out pro.mRuleRewardPro))
            {
                Debuger.LogError("LoadGoodsExchangePro costOfferPro or ruleRewardPro not found, costOfferId = " + costOfferId + " ruleRewardId = " + ruleRewardId + " id = " + pro.tId);
                continue;
            }
            mGoodsExchangeProDic[pro.tId] = pro;
        }
        Debuger.Log("LoadGoodsExchangePro Success");
    }
}
