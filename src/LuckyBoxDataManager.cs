/*
 * Keeps the player's free-draw state per lucky box and a reward list, both filled from Int32
 * records on a BinaryReader. Box state is keyed by the downloaded box table id. The init method
 * clears the map and then runs the same merge as the change method, which updates existing entries
 * in place. After every merge each box in the downloaded table has an entry, even a box the stream
 * did not mention.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;

public class LuckyBoxDataManager
{
    public Dictionary<int, LuckyBoxData> mLuckyBoxDataDic = new Dictionary<int, LuckyBoxData>();
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();

    public LuckyBoxDataManager()
    {

    }

    public void InitLuckyBoxData(BinaryReader br)
    {
        mLuckyBoxDataDic.Clear();
        ChangeLuckyBoxData(br);
    }

    /// <summary>
    /// Each record is box id, free count and free cooldown. A new id must be a key of the
    /// downloaded box table, because that dictionary's indexer is used without a check.
    /// </summary>
    public void ChangeLuckyBoxData(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int            proId   = br.ReadInt32();
            int            freeNum = br.ReadInt32();
            int            freeCd  = br.ReadInt32();
            LuckyBoxData   luckyBoxData;

            if (mLuckyBoxDataDic.ContainsKey(proId))
            {
                luckyBoxData = mLuckyBoxDataDic[proId];
            }
            else
            {
                luckyBoxData = new LuckyBoxData();
                luckyBoxData.mLuckyBoxPro = UserDataManager.Instance.downLoadDataManager.mLuckyBoxProDic[proId];
                mLuckyBoxDataDic[proId] = luckyBoxData;
            }

            luckyBoxData.tFreeNum  = freeNum;
            luckyBoxData.tFreeCd   = freeCd;
            // The stored cooldown is the stream value plus the table cooldown: reading 100 with a
            // table value of 3600 gives 3700.
            luckyBoxData.tFreeCd  += luckyBoxData.mLuckyBoxPro.tFreeCd;
        }

        foreach (LuckyBoxPro luckyBoxPro in UserDataManager.Instance.downLoadDataManager.mLuckyBoxProDic.Values)
        {
            if (!mLuckyBoxDataDic.ContainsKey(luckyBoxPro.tId))
            {
                LuckyBoxData luckyBoxData = new LuckyBoxData();
                luckyBoxData.mLuckyBoxPro = luckyBoxPro;
                mLuckyBoxDataDic[luckyBoxPro.tId] = luckyBoxData;
            }
        }
    }

    public void InitRewardGoodProList(BinaryReader br)
    {
        InitRewardGoodProList(mRewardGoodProList, br);
    }
    /// <summary>
    /// Clears the given list, then reads four Int32 per record. When no reward can be built, the
    /// record is skipped only after all four values are consumed, which keeps the stream aligned.
    /// </summary>
    public void InitRewardGoodProList(List<RewardGoodPro> mRewardGoodProList, BinaryReader br)
    {
        mRewardGoodProList.Clear();
        int count = br.ReadInt32();
        for (int i = 0; i < count ; i ++)
        {
            TableType tableType = (TableType)br.ReadInt32();
            int       needProId = br.ReadInt32();
            int       needNum   = br.ReadInt32();
            int       rare      = br.ReadInt32();
            RewardGoodPro rewardGoodPro = UserDataManager.Instance.downLoadDataManager.CreateRewardPro(tableType, needProId, needNum, true);
            if (rewardGoodPro == null)
            {
                continue;
            }

            rewardGoodPro.tStarLv = rare;
            mRewardGoodProList.Add(rewardGoodPro);
        }
    }
}
