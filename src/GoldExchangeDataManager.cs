/*
 * Tracks how many times each gold exchange entry has been bought, and the list of reward items for
 * a gold reward. ChangeGoldExchangeData merges buy counts from the stream and then adds a
 * zero-count entry for every configured exchange the server left out, so each configured exchange
 * has an entry afterwards. InitGoldExchangeData clears the dictionary first, which turns the merge
 * into a full rebuild.
 */
using System.Collections.Generic;
using System.IO;

public class GoldExchangeData
{
    ///金币兑换表Id
    public int tGoldExchangeProId;
    //购买次数
    public int tBuyNum;

    public GoldExchangeData()
    {

    }
}

public class GoldRewardData
{
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();

    public GoldRewardData()
    {

    }
}

public class GoldExchangeDataManager
{
    public Dictionary<int, GoldExchangeData> mGoldExchangeDataDic = new Dictionary<int, GoldExchangeData>();
    public GoldRewardData mGoldRewardData = new GoldRewardData();

    public GoldExchangeDataManager()
    {

    }

    public void InitGoldExchangeData(BinaryReader br)
    {
        mGoldExchangeDataDic.Clear();
      
        ChangeGoldExchangeData(br);
    }

    public void ChangeGoldExchangeData(BinaryReader br)
    {
        ///金币兑换表Id用户兑换次数信息
        int goldExchangeDataNum= br.ReadInt32();
        for (int j = 0; j < goldExchangeDataNum; j++)
        {
            int goldExchangeProId = br.ReadInt32();
            //购买次数
            int buyNum = br.ReadInt32();

            GoldExchangeData goldExchangeData = null;
            // An existing entry keeps its object and only its count changes; if one message
            // repeats an id, the last count stays.
            if(!mGoldExchangeDataDic.ContainsKey(goldExchangeProId))
            {
                goldExchangeData = new GoldExchangeData();
                goldExchangeData.tGoldExchangeProId = goldExchangeProId;
                mGoldExchangeDataDic[goldExchangeData.tGoldExchangeProId] = goldExchangeData;
            }
            else
            {
                goldExchangeData = mGoldExchangeDataDic[goldExchangeProId];
            }
            goldExchangeData.tBuyNum = buyNum;
        }

        //对不发送为0 的兑换信息进行赋值
        foreach(GoldExchangePro goldExchangePro in Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeProDic.Values)
        {
            //索引不存在则代表不发送该条数据
            if(!mGoldExchangeDataDic.ContainsKey(goldExchangePro.tUserAttrId))
            {
                GoldExchangeData goldExchangeData = new GoldExchangeData();
                goldExchangeData.tGoldExchangeProId = goldExchangePro.tUserAttrId;
                goldExchangeData.tBuyNum = 0;
                mGoldExchangeDataDic[goldExchangePro.tUserAttrId] = goldExchangeData;
            }
        }
    }

	public void InitGoldRewardData(BinaryReader br)
	{
        // The list is replaced on each call, and the cost type read first applies to every reward
        // id that follows.
        mGoldRewardData.mRewardGoodProList.Clear();
        //消耗用户属性归属类型
        AttrType tCostType = (AttrType)br.ReadInt32();

        int rewardGoodProNum = br.ReadInt32();
		for (int i = 0; i < rewardGoodProNum; i++) 
		{
		    int RewardGoodProId = br.ReadInt32();
            // Each id is passed with the attribute table type and the cost type to
            // CreateRewardPro, and the results are appended in stream order.
            RewardGoodPro rewardGoodPro = Singleton<UserDataManager>.Instance.downLoadDataManager.
                CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)tCostType, RewardGoodProId, true);
            mGoldRewardData.mRewardGoodProList.Add(rewardGoodPro);
        }
	}
}
