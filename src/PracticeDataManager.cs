/*
 * Keeps the player's trial tower progress: towers passed overall, towers passed today, the current
 * layer, gate and stars, the ranking list and a pending layer reward. Each Init method clears its
 * collection and then calls the matching Change method. So Init replaces the data, while Change
 * merges entries by config id into what is already held. Each entry wraps a PracticeTowerPro from
 * the downloaded config, and ids missing from the config are logged and skipped. The query methods
 * combine these collections with tNowLayerId to report the current layer's stars, passed gates and
 * layer info.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class PracticeTower
{
    public PracticeTowerPro mPracticeTowerPro;
}


public class PracticeTowerToday
{
    public PracticeTowerPro mPracticeTowerPro;
}

public class PracticeTowerRankData
{
    /// <summary>
    /// 排行榜里排行值
    /// </summary>
    public int mRankId;
    /// <summary>
    /// 玩家唯一标识
    /// </summary>
    public int tUserId;
    /// <summary>
    /// 玩家名字
    /// </summary>
    public string tNickName;
    /// <summary>
    /// 总星级
    /// </summary>
    public int tStarNum;
}

public class PracticeDataManager
{
    /// <summary>
    /// Keyed by config id; filled by PracticeTowerInit and PracticeTowerChange, and read by
    /// GetHistoryTowerPro.
    /// </summary>
    public Dictionary<int, PracticeTower> mPracticeTowerDic = new Dictionary<int, PracticeTower>();
    /// <summary>
    /// Keyed by config id; holds today's records, which GetCurrentLayerStar and
    /// GetPassedPracticeTowerByGateId read.
    /// </summary>
    public Dictionary<int, PracticeTowerToday> mPracticeTowerTodayDic = new Dictionary<int, PracticeTowerToday>();
    /// <summary>
    /// 历史最高星数
    /// </summary>
    public int tHistoryHighestStar;
    /// <summary>
    /// 已刷新次数
    /// </summary>
    public int tRefreshNum;
    /// <summary>
    /// 当前星数
    /// </summary>
    public int tNowStar;
    /// <summary>
    /// 当前层数
    /// </summary>
    public int tNowLayerId;
    /// <summary>
    /// 当前关卡
    /// </summary>
    public int tNowTowerGateId;
    /// <summary>
    /// 试炼状态
    /// </summary>
    public PracticeTowerStatus mPracticeTowerStatus;
    /// <summary>
    /// 当天已刷新次数
    /// </summary>
    public int tTodayRefreshNum;
    /// <summary>
    /// 排行榜数据
    /// </summary>
    public List<PracticeTowerRankData> mPracticeTowerRankDataList = new List<PracticeTowerRankData>();
    /// <summary>
    /// 试炼层奖励
    /// </summary>
    public PracticeTowerLayerPro mLayerRewardPro;
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
    private int SortPracticeById(PracticeTower p1, PracticeTower p2)
    {
        if (p1.mPracticeTowerPro.tId < p2.mPracticeTowerPro.tId)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// 获取历史关卡
    /// </summary>
    /// <returns></returns>
    public PracticeTowerPro  GetHistoryTowerPro()
    {
        PracticeTowerPro tPro = null;
        List<PracticeTowerPro> tList = new List<PracticeTowerPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerProDic.Values);
        // Walks the config entries in the dictionary's enumeration order and skips those below
        // three stars. It keeps the last one the player has passed and stops at the first
        // three-star entry not yet passed, so the result is null if the first such entry is
        // unpassed.
        foreach (PracticeTowerPro tValue in tList)
        {
            if (tValue.tStarLv < 3)
            {
                continue;
            }
            if (mPracticeTowerDic.ContainsKey(tValue.tId))
            {
                tPro = tValue;
            }
            else
            {
                break;
            }
        }    
        return tPro;
    }

    /// <summary>
    /// 获取当前爬塔层
    /// </summary>
    /// <returns></returns>
    public PracticeTowerLayerInfo GetNowPracticeTowerLayerInfo()
    {
        // Returns null, after logging, when the current layer id has no entry in the config, so
        // callers must handle a null result.
        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerLayerInfoDic.ContainsKey(tNowLayerId))
        {
            Debug.LogError("GetNowPracticeTowerLayerInfo PracticeTowerLayerInfo not found PracticeTowerToday.tNowTowerGateId = " + tNowLayerId);
            return null;
        }
        return Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerLayerInfoDic[tNowLayerId];
    }


    /// <summary>
    /// 获取当前层的星级
    /// </summary>
    /// <returns></returns>
    public int GetCurrentLayerStar()
    {
        List<PracticeTowerToday> tPracticeTowerTodayList = new List<PracticeTowerToday>(mPracticeTowerTodayDic.Values);
        int tStar = 0;
        // Stars are summed from today's passed towers on the current layer: gates with 3, 2 and 1
        // stars give 6, and no matching gate gives 0.
        List<PracticeTowerToday> tList = tPracticeTowerTodayList.FindAll(o=>o.mPracticeTowerPro.tLayerId == tNowLayerId);
        foreach (PracticeTowerToday tPracticeTower in tList)
        {
            tStar += tPracticeTower.mPracticeTowerPro.tStarLv;
        }
        return tStar;
    }

    /// <summary>
    /// 获取通关了的试炼数据
    /// </summary>
    /// <param name="gateId"></param>
    /// <returns></returns>
    public PracticeTowerPro GetPassedPracticeTowerByGateId(int gateId)
    {
        foreach (PracticeTowerToday PracticeTower in mPracticeTowerTodayDic.Values)
        {
            // Only today's records on the current layer are searched, and the first match is
            // returned; null means that gate has not been passed today.
            if (PracticeTower.mPracticeTowerPro.tLayerId == tNowLayerId && PracticeTower.mPracticeTowerPro.tGateId == gateId)
            {
                return PracticeTower.mPracticeTowerPro;
            }
        }
        return null;
    }
    /// <summary>
    /// 试炼塔初始化，自动调用INIT
    /// </summary>
    /// <param name="br"></param>
    public void PracticeTowerInit(BinaryReader br)
    {
        // Clearing first makes this a full replacement; PracticeTowerChange on its own only adds
        // to the existing entries.
        mPracticeTowerDic.Clear();
        PracticeTowerChange(br);
    }
    /// <summary>
    /// 试炼塔变化，自动调用INIT
    /// </summary>
    /// <param name="br"></param>
    public void PracticeTowerChange(BinaryReader br)
    {
        int tCount = br.ReadInt32();
        for (int i = 0; i < tCount; ++i)
        {
            int tProId = br.ReadInt32();
            PracticeTower tPracticeTower = null;
            // An id already held reuses its entry unchanged, a new id gets an entry built from the
            // config, and an id missing from both is only logged.
            if (mPracticeTowerDic.ContainsKey(tProId))
            {
                tPracticeTower = mPracticeTowerDic[tProId];
            }
            else if (Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerProDic.ContainsKey(tProId))
            {
                tPracticeTower = new PracticeTower();
                tPracticeTower.mPracticeTowerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerProDic[tProId];
                mPracticeTowerDic[tProId] = tPracticeTower;
            }
            else
            {
                Debug.LogError("PracticeTowerChange PracticeTowerPro not found, proId = " + tProId);
            }
           
            // These three Int32 values are read and discarded for every entry, including unknown
            // ids, to keep the reader aligned with the next record.
            br.ReadInt32();
            br.ReadInt32();
            br.ReadInt32();
        }
    }
    /// <summary>
    /// 今日试炼塔初始化，自动调用INIT
    /// </summary>
    /// <param name="br"></param>
    public void PracticeTowerTodayInit(BinaryReader br)
    {
        // Clears today's records so that the incoming list replaces them instead of merging with
        // them.
        mPracticeTowerTodayDic.Clear();
        PracticeTowerTodayChange(br);
    }
    /// <summary>
    /// 今日试炼塔变化，自动调用INIT
    /// </summary>
    /// <param name="br"></param>
    public void PracticeTowerTodayChange(BinaryReader br)
    {
        int tCount = br.ReadInt32();
        for (int i = 0; i < tCount; ++i)
        {
            // In this record the three discarded Int32 values come directly after the id and
            // before the lookup, unlike PracticeTowerChange, where they follow it.
            int tProId = br.ReadInt32();
            br.ReadInt32();
            br.ReadInt32();
            br.ReadInt32();
            PracticeTowerToday tPracticeTower = null;
            if (mPracticeTowerTodayDic.ContainsKey(tProId))
            {
                tPracticeTower = mPracticeTowerTodayDic[tProId];
            }
            else if (Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerProDic.ContainsKey(tProId))
            {
                tPracticeTower = new PracticeTowerToday();
                tPracticeTower.mPracticeTowerPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerProDic[tProId];
                mPracticeTowerTodayDic[tProId] = tPracticeTower;
            }
            else
            {
                Debug.LogError("PracticeTowerTodayChange PracticeTowerPro not found, proId = " + tProId);
            }    
        }
    }

    public void PracticeTowerUserInfoInit(BinaryReader br)
    {
        // Eight Int32 values are read in a fixed order that matches the packet; the seventh is the
        // id of a pending layer reward.
        tHistoryHighestStar = br.ReadInt32();
        tRefreshNum = br.ReadInt32();
        tNowStar = br.ReadInt32();
        tNowLayerId = br.ReadInt32();
        tNowTowerGateId = br.ReadInt32();
        mPracticeTowerStatus = (PracticeTowerStatus)br.ReadInt32();
        int layerId = br.ReadInt32();
        tTodayRefreshNum = br.ReadInt32();
        // Reset first so that a layer id of 0 means no reward is pending. An unknown id is logged
        // and also leaves this null, with the other fields already assigned.
        mLayerRewardPro = null;
        if (layerId != 0)
        {
            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerLayerProDic.ContainsKey(layerId))
            {
                Debug.LogError("PracticeTowerUserInfoInit proId not found, proId = " + layerId);
                return;
            }
            mLayerRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerLayerProDic[layerId];
        }
    }
    /// <summary>
    /// 排行榜数据初始化
    /// </summary>
    /// <param name="br"></param>
    public void PracticeTowerRankDataInit(BinaryReader br)
    {
        mPracticeTowerRankDataList.Clear();

        int tCount = br.ReadInt32();
        for (int i = 0; i < tCount; ++i)
        {
            PracticeTowerRankData tPracticeTowerRankData = new PracticeTowerRankData();
            // Rank is the 1-based position in the packet, so the server's order defines the
            // ranking; the three trailing Int32 values in each row are discarded.
            tPracticeTowerRankData.mRankId = i + 1;
            tPracticeTowerRankData.tUserId = br.ReadInt32();
            tPracticeTowerRankData.tNickName = Singleton<PacketManager>.Instance.GetString(br);
            tPracticeTowerRankData.tStarNum = br.ReadInt32();
            br.ReadInt32();
            br.ReadInt32();
            br.ReadInt32();
            mPracticeTowerRankDataList.Add(tPracticeTowerRankData);
        }
    }
    /// <summary>
    /// 试炼塔层数奖励收获信息
    /// </summary>
    /// <param name="br"></param>
    public void LayerRewardProMsgInit(BinaryReader br)
    {
        int tProId = br.ReadInt32();
        // Unlike PracticeTowerUserInfoInit, an unknown id here leaves mLayerRewardPro holding its
        // previous value.
        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerLayerProDic.ContainsKey(tProId))
        {
            Debug.LogError("LayerRewardProMsgInit proId not found, proId = " + tProId);
            return;
        }
        mLayerRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerLayerProDic[tProId];
    }
}
