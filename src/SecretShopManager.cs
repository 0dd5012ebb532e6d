/*
 * Tracks the secret shop's goods and the purchase count of each, keyed by table id, along with the
 * next refresh entry used to build the refresh text. InitSecretShopDataList clears the goods and
 * delegates to ChangeSecretShopDataList, which reads id and count pairs. InitSecretShopEnterMsg
 * sets the refresh entry and day flag that GetRefreshMsg reads, so it has to run before
 * GetRefreshMsg. InitSecretShopBuyMsg raises a count locally and records the bought entry.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SecretShopData
{	//秘密集市

    public SecretShopPro mSecretShopPro;//提需的表
    public int tBuyNum;//买的次数
}

public class SecretShopBuyMsg
{	//所购买物体的配置表
    public SecretShopData mSecretShopData;
}

public class SecretShopManager
{	// 神秘商店管理
    /// <summary>
    /// Keyed by SecretShopPro.tId of the entry looked up from the packet id.
    /// </summary>
    public Dictionary<int, SecretShopData> mSecretShopDataList = new Dictionary<int, SecretShopData>();
    private SecretShopRefreshPro mNextSecretShopRefreshPro;
    private int mIstomorrow;//是否为明天的数据
    public SecretShopBuyMsg mSecretShopBuyMsg = new SecretShopBuyMsg();//购买的物体配置

    //获取刷新信息
    public string GetRefreshMsg()
    {
        // A flag of 1 wraps the refresh time in the localized tomorrow format string; any other
        // value returns the bare time string.
        if (mIstomorrow == 1)
        {
            return string.Format(LabelDescManager.GetStr("SecretShopManager_GetRefreshMsg_tomorrow"), mNextSecretShopRefreshPro.tRefreshTimeStr);
        }
        else
        {
            return mNextSecretShopRefreshPro.tRefreshTimeStr;
        }
    }
	
	//初始化秘密商店信息
    public void InitSecretShopDataList(BinaryReader br)
    {
        mSecretShopDataList.Clear();
        ChangeSecretShopDataList(br);
    }
	
	//改变秘密商店信息
    public void ChangeSecretShopDataList(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int proId = br.ReadInt32();
            SecretShopData secretShopData = null;
            // Each record is an Int32 id followed by an Int32 buy count. Known ids are updated in
            // place.
            if (mSecretShopDataList.ContainsKey(proId))
            {
                secretShopData = mSecretShopDataList[proId];
            }
            else
            {
                secretShopData = new SecretShopData();
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mSecretShopProList.ContainsKey(proId))
                {
                    secretShopData.mSecretShopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mSecretShopProList[proId];
                }
                else
                {
                    Debug.LogError("ChangeSecretShopDataList SecretShopPro mot found, proId = " + proId);
                    // Consumes the rejected record's buy count so the next id is read from the
                    // right offset.
                    br.ReadInt32();
                    continue;
                }
                mSecretShopDataList[secretShopData.mSecretShopPro.tId] = secretShopData;
            }
            secretShopData.tBuyNum = br.ReadInt32();
        }
    }
	
	//进入秘密商店
    public void InitSecretShopEnterMsg(BinaryReader br)
    {
        int scretShopRefreshProId = br.ReadInt32();
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mSecretShopRefreshPro.ContainsKey(scretShopRefreshProId))
        {
            mNextSecretShopRefreshPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mSecretShopRefreshPro[scretShopRefreshProId];
        }
        else
        {
            Debug.LogError("InitSecretShopEnterMsg SecretShopRefreshPro not found, proId = " + scretShopRefreshProId);
        }
        // Read even when the refresh id was unknown. In that case mNextSecretShopRefreshPro keeps
        // its previous value.
        mIstomorrow = br.ReadInt32();
    }
	
	//购买秘密商店中的物体
    public void InitSecretShopBuyMsg(BinaryReader br)
    {
        int proid = br.ReadInt32();
        if (!mSecretShopDataList.ContainsKey(proid))
        {
            Debug.LogError("InitSecretShopBuyMsg ecretShopData not found, proId = " + proid);
            return;
        }
        // Adds one locally instead of reading a count from the packet. An unknown id returns
        // early, leaving mSecretShopBuyMsg pointing at the previous purchase.
        mSecretShopDataList[proid].tBuyNum = mSecretShopDataList[proid].tBuyNum + 1;
        mSecretShopBuyMsg.mSecretShopData = mSecretShopDataList[proid];
    }
}
