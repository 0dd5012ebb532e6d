/*
 * Tracks how many times each prestige shop item has been bought, keyed by config id, along with
 * the id of the last purchase. InitPrestigeShopData clears the dictionary and then reuses
 * ChangePrestigeShopData. ChangePrestigeShopData reads a count followed by that many pairs of item
 * id and buy count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class PrestigeShopData
{
    public PrestigeShopPro mPrestigeShopPro;
    public int tBuyNum;
}

/// <summary>
/// 声望商城管理
/// </summary>
public class PrestigeShopManager
{
    public Dictionary<int, PrestigeShopData> mPrestigeShopDataDic = new Dictionary<int, PrestigeShopData>();
    /// <summary>
    /// 购买的商品
    /// </summary>
    public int mBuyPrestigeShopProId;
    public void InitPrestigeShopData(BinaryReader br)
    {
        mPrestigeShopDataDic.Clear();
        ChangePrestigeShopData(br);
    }

    public void InitPrestigeShopBuyMsg(BinaryReader br)
    {
        // Overwritten by each buy message.
        mBuyPrestigeShopProId = br.ReadInt32();
    }

    public void ChangePrestigeShopData(BinaryReader br)
    {
        int tCount = br.ReadInt32();
        for (int i = 0; i < tCount; ++i)
        {
            int tProId = br.ReadInt32();
            int tBuyNum = br.ReadInt32();
            PrestigeShopData tPrestigeShopData = null;
            // Known ids get their buy count overwritten, and new ids get an entry built from
            // config and keyed by the config's tId. Unknown ids are logged, and their pair has
            // still been consumed from the reader.
            if (mPrestigeShopDataDic.ContainsKey(tProId))
            {
                tPrestigeShopData = mPrestigeShopDataDic[tProId];
            }
            else if(Singleton<UserDataManager>.Instance.downLoadDataManager.mPrestigeShopProDic.ContainsKey(tProId))
            {
                tPrestigeShopData = new PrestigeShopData();
                tPrestigeShopData.mPrestigeShopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPrestigeShopProDic[tProId];
                mPrestigeShopDataDic[tPrestigeShopData.mPrestigeShopPro.tId] = tPrestigeShopData;
            }
            else
            {
                Debuger.LogError("ChangePrestigeShopData pro not found, proId = " + tProId);
            }
            
            if (tPrestigeShopData != null)
            {
                tPrestigeShopData.tBuyNum = tBuyNum;
            }
        }
    }
}
