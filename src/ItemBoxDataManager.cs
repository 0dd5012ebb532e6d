/*
 * Shows random item boxes and a short per-box log of the rewards received. GetItemBoxShowDataList
 * wraps each box config, and Reset creates an empty log entry per box. SetItemBoxOpenMsg indexes
 * that entry directly, so Reset must run before any box opens. Each open reads a box id and a
 * 1-based reward index from the stream and appends a line for that reward.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class ItemBoxShowData
{
    public ItemBoxPro mItemBoxPro;

    public string GetHasGetItemStr()
    {
        // 显示已经投掷的结果
        string hasGetStr = string.Empty;
        ItemBoxDataManager itemBoxDataManager = Singleton<UserDataManager>.Instance.mItemBoxDataManager;
        // A box with no log entry shows an empty string rather than throwing.
        if (itemBoxDataManager.mHasGetRewardList.ContainsKey(mItemBoxPro.tId))
            hasGetStr = itemBoxDataManager.mHasGetRewardList[mItemBoxPro.tId];

        return hasGetStr;
    }

    public string GetRule()
    {
        string str = LabelDescManager.GetStr("ItemBoxDataManager_GetRule_RandomBox");
        string rule = string.Format(str, mItemBoxPro.mNeedKitPro.tName);
        return rule;
    }

    public string GetRemainKeyStr()
    {
        ItemData itemData = null;
        if (Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList.ContainsKey(mItemBoxPro.mNeedKitPro.tId))
        {
            itemData = Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList[mItemBoxPro.mNeedKitPro.tId];
        }
        int remainKeyNum = 0;
        // Counts only a held, non-temporary stack with a non-zero count; otherwise the label shows
        // 0.
        if (itemData != null && itemData.tNum != 0 && itemData.tIsTemp == 0) // 临时钥匙不显示
        {
            remainKeyNum = itemData.tNum;
        }

        string str = LabelDescManager.GetStr("ItemBoxDataManager_GetRemainKeyStr_remaider");
        string remainKeyStr = string.Format(str, mItemBoxPro.mNeedKitPro.tName, remainKeyNum);
        return remainKeyStr;
    }
}


public class ItemBoxOpenMsg
{
    public int mItemBoxId; // 打开的宝箱Id
    public int mBoxIndex; // 打开的宝箱索引
}

// 客户端宝箱数据管理器
public class ItemBoxDataManager
{
    public Dictionary<int, string> mHasGetRewardList = new Dictionary<int, string>();

    public ItemBoxOpenMsg mItemBoxOpenMsg = new ItemBoxOpenMsg();

    public string GetHasGetRewardStr(int itemBoxProId)
    {
        // Unlike GetHasGetItemStr, this indexes directly and throws for a box id that has no
        // entry.
        return mHasGetRewardList[itemBoxProId];
    }

    public void SetItemBoxOpenMsg(BinaryReader br)
    {
        mItemBoxOpenMsg.mItemBoxId = br.ReadInt32();
        mItemBoxOpenMsg.mBoxIndex = br.ReadInt32();
        Dictionary<int, ItemBoxPro> mItemBoxProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemBoxProList;

        ItemBoxPro itemBoxPro = mItemBoxProList[mItemBoxOpenMsg.mItemBoxId];
        // Produces the name, then X, then the decimal count, then a newline. The S specifier has
        // no effect on a string argument.
        string rewardStr = "{0:S}X{1:D}\n";
        // The reward index from the stream is 1-based, so index 1 reads element 0.
        string itemName = itemBoxPro.mItemBoxRewardPro[mItemBoxOpenMsg.mBoxIndex - 1].mRewardGoodPro.mCard.GetName();
        int hasReward = itemBoxPro.mItemBoxRewardPro[mItemBoxOpenMsg.mBoxIndex - 1].mRewardGoodPro.mRewardNum;
        string itemThisTime = string.Format(rewardStr, itemName, hasReward);

        string[] hasGetRewardList = mHasGetRewardList[mItemBoxOpenMsg.mItemBoxId].Split('\n');
        mHasGetRewardList[mItemBoxOpenMsg.mItemBoxId] = string.Empty;
        // Walks the split log from the end and prepends, keeping at most the seven newest
        // non-empty lines. The empty piece after the final newline is skipped. A log of nine lines
        // becomes its last seven plus the new line, eight in all.
        int gap = 0;
        for (int i = hasGetRewardList.Length - 1; i >= 0; --i)
        {
            if (hasGetRewardList[i] != string.Empty)
            {
                mHasGetRewardList[mItemBoxOpenMsg.mItemBoxId] = hasGetRewardList[i] + "\n" + mHasGetRewardList[mItemBoxOpenMsg.mItemBoxId];
                if ((++gap) >= 7)
                {
                    break;
                }
            }
        }
        mHasGetRewardList[mItemBoxOpenMsg.mItemBoxId] += itemThisTime;
    }

    public List<ItemBoxShowData> GetItemBoxShowDataList()
    {
        Dictionary<int, ItemBoxPro> mItemBoxProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemBoxProList;
        List<ItemBoxShowData> itemBoxShowDataList = new List<ItemBoxShowData> ();
        foreach (ItemBoxPro pro in mItemBoxProList.Values)
        {
            ItemBoxShowData itemBoxShowData = new ItemBoxShowData();
            itemBoxShowData.mItemBoxPro = pro;
            itemBoxShowDataList.Add(itemBoxShowData);
        }

        return itemBoxShowDataList;
    }

    public void Reset()
    {
        mHasGetRewardList.Clear();
        Dictionary<int, ItemBoxPro> mItemBoxProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemBoxProList;
        foreach (ItemBoxPro pro in mItemBoxProList.Values)
        {
            mHasGetRewardList[pro.tId] = string.Empty;
        }
    }
}
