/*
 * Tracks timed online rewards keyed by table id. Each has a claimed flag and an unlock time in
 * epoch seconds, compared against the synced clock. The init method clears the map and then runs
 * the change method, which updates known entries in place and links new ones to their downloaded
 * table entry.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;

public class OnlineRewardData
{
    public int tOnlineRewardProId;
    public int tIsGetReward;
    public int tGetRewardTime;

    public OnlineRewardPro mOnlineRewardPro;

    public OnlineRewardData()
    {

    }

    /// <summary>
    /// Claimable only when unclaimed and the clock is strictly past the unlock time; at the exact
    /// unlock second the result is still false.
    /// </summary>
    public bool IsCanGetReward()
    {
        if (tIsGetReward == 1)
        {
            return false;
        }

        int tNowTime = TimeManager.GetEpochSyn();
        if (tNowTime <= tGetRewardTime)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Seconds until unlock, clamped to 0 once the time has passed.
    /// </summary>
    public int GetCountDown()
    {
        int tNowTime = TimeManager.GetEpochSyn();
        int countDown = tGetRewardTime - tNowTime;
        if (countDown < 0)
        {
            countDown = 0;
        }
        return countDown;
    }
}

public class OnlineRewardDataManager
{
    public Dictionary<int, OnlineRewardData> mOnlineRewardDataDic = new Dictionary<int, OnlineRewardData>();

    public OnlineRewardDataManager()
    {

    }

    /// <summary>
    /// Counts entries that can be claimed right now, so the result changes as the clock advances,
    /// even without new data.
    /// </summary>
    public int GetRewardNum()
    {
        int num = 0;
        foreach(KeyValuePair<int, OnlineRewardData> mKvp in mOnlineRewardDataDic)
        {
            if (!mKvp.Value.IsCanGetReward())
            {
                continue;
            }

            if (mKvp.Value.tIsGetReward == 1)
            {
                continue;
            }

            ++num;
        }
        return num;
    }

    public void InitOnlineRewardData(BinaryReader br)
    {
        mOnlineRewardDataDic.Clear();
        ChangeOnlineRewardData(br);
    }

    public void ChangeOnlineRewardData(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            // All three values are read before the table check, so skipping an unknown id still
            // leaves the stream at the next record.
            int onlineRewardProId = br.ReadInt32();
            int tIsGetReward = br.ReadInt32();
            int tGetRewardTime = br.ReadInt32();   

            if(!UserDataManager.Instance.downLoadDataManager.mOnlineRewardProDic.ContainsKey(onlineRewardProId))
            {
                Debuger.LogError("ChangeOnlineRewardPro onlineRewardPro not found, proId = " + onlineRewardProId);
                continue;
            }
            OnlineRewardData mOnlineRewardData = null;

            if (mOnlineRewardDataDic.ContainsKey(onlineRewardProId))
            {
                mOnlineRewardData = mOnlineRewardDataDic[onlineRewardProId];
            }
            else
            {
                mOnlineRewardData = new OnlineRewardData();
                mOnlineRewardData.tOnlineRewardProId = onlineRewardProId;
                mOnlineRewardData.mOnlineRewardPro = UserDataManager.Instance.downLoadDataManager.mOnlineRewardProDic[mOnlineRewardData.tOnlineRewardProId];
                mOnlineRewardDataDic[mOnlineRewardData.tOnlineRewardProId] = mOnlineRewardData;
            }

            // Values from the stream overwrite both fields every time, for new and existing
            // entries alike.
            mOnlineRewardData.tIsGetReward = tIsGetReward;
            mOnlineRewardData.tGetRewardTime = tGetRewardTime;
        }
    }  
}
