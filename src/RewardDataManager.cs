/*
 * Holds reward results from server messages and shows tips for items used from the bag.
 * InitBattleOverRewardList and InitSweepData read (table type, id, count) triples and turn them
 * into reward entries through the downloaded data manager. ShowKitBagItemUseMsg reads
 * mKitBagUseItem and, for chip, gem and many-to-one items, the rewards in mBattleOverRewardList,
 * so both must be set before it is called.
 */
using System;
using System.IO;
using System.Collections.Generic;
/// <summary>
/// 奖励数据管理器
/// </summary>
public class RewardDataManager
{
    //使用空间的物品
    public RewardGoodPro mKitBagUseItem;
    //除了物品外的其他奖励项
    public List<RewardGoodPro> mBattleOverRewardList = new List<RewardGoodPro>();
    //使用背包里物品使用次数
    public int mUseNum = 0;
    /// <summary>
    /// 扫荡结果
    /// </summary>
    public List<SweepRewardData> mSweepRewardDataList = new List<SweepRewardData>();

    public RewardDataManager()
    { }
    /// <summary>
    /// 获得使用物品信息
    /// </summary>
    public void ShowKitBagItemUseMsg()
    {
        if (mKitBagUseItem == null)
        {
            Debuger.LogError("GetKitBagItemUseMsg mKitBagUseItem is null");
            return;
        }
        string tempStr = string.Empty;
        // Only normal items produce text; any other table type leaves the text empty, so nothing
        // is shown.
        if (mKitBagUseItem.mCard.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM)
        {
            ItemPro itemPro = mKitBagUseItem.mCard as ItemPro;
            tempStr = itemPro.tKitUseDesc;
            // For these rule types, the item's use text is a format string: {0} receives the
            // reward count and {1} the reward's name.
            if (itemPro.tRuleType == RuleTypeEnum.RULE_TYPE_CHIP || itemPro.tRuleType == RuleTypeEnum.RULE_TYPE_GEM || itemPro.tRuleType == RuleTypeEnum.RULE_MULI_TO_ONE)
            {
                if (mBattleOverRewardList.Count <= 0)
                {
                    Debuger.LogError("ShowKitBagItemUseMsg chip mBattleOverRewardList.Count <= 0 ");
                    return;
                }
                // Several rewards get one tip each, and the text is then cleared so the repeat
                // loop below shows nothing more.
                if (mBattleOverRewardList.Count > 1)//如果多个单个显示
                {
                    foreach (RewardGoodPro tempPro in mBattleOverRewardList)
                    {
                        string remplat = itemPro.tKitUseDesc;
                        tempStr = string.Format(remplat, tempPro.mRewardNum, tempPro.mCard.GetName());
                        GlobalModule.Instance.ShowTextTips(tempStr);
                    }
                    tempStr = string.Empty;
                }
                else//如果是一个
                {
                    RewardGoodPro tempPro = mBattleOverRewardList[0];
                    string remplat = itemPro.tKitUseDesc;
                    tempStr = string.Format(remplat, tempPro.mRewardNum, tempPro.mCard.GetName());
                }
            }
        }
        if (string.Empty != tempStr)
        {
            // The single tip is shown once per use, capped at 10, so using 25 items shows 10 tips.
            int tCount = mKitBagUseItem.mRewardNum;
            if (tCount > 10)
            {
                tCount = 10;
            }
            for (int i = 0; i < tCount; i++)
            {
                GlobalModule.Instance.ShowTextTips(tempStr);
            }
        }
    }
    /// <summary>
    /// 初始化战斗胜利的奖励物品
    /// </summary>
    public void InitBattleOverRewardList(BinaryReader br)
    {
        mBattleOverRewardList.Clear();
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            TableType tableType = (TableType)br.ReadInt32();
            int goodId = br.ReadInt32();
            int goodNum = br.ReadInt32();
            // Entries the data manager cannot create come back null and are dropped, so the list
            // can be shorter than count.
            RewardGoodPro proTemp = UserDataManager.Instance.downLoadDataManager.CreateRewardPro(tableType, goodId, goodNum, true);
            if (proTemp != null)
            {
                mBattleOverRewardList.Add(proTemp);
            }
        }
    }
    /// <summary>
    /// 初始化扫荡结果
    /// </summary>
    public void InitSweepData(BinaryReader br)
    {
        int tMsgNum = br.ReadInt32();
        mSweepRewardDataList.Clear();
        for (int i = 0; i < tMsgNum; i++)
        {
            int tMsgNum1 = br.ReadInt32();
            // Each sweep gets its own entry, even when all its rewards are dropped.
            SweepRewardData tSweepData = new SweepRewardData();
            for (int j = 0; j < tMsgNum1; j++)
            {
                TableType tableType = (TableType)br.ReadInt32();
                int goodId = br.ReadInt32();
                int goodNum = br.ReadInt32();
                RewardGoodPro proTemp = UserDataManager.Instance.downLoadDataManager.CreateRewardPro(tableType, goodId, goodNum, true);
                if (proTemp != null)
                {
                    tSweepData.mRewardGoodProList.Add(proTemp);
                }
            }
            mSweepRewardDataList.Add(tSweepData);
        }
    }
}
