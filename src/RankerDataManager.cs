/*
 * Keeps the player's rankers and an opponent's rankers, each keyed by ranker table id, and builds
 * the lists the ranker screens display. ChangeRankerData fills both dictionaries from binary
 * messages, and the Init methods call it after clearing. RankerUpLvCheck swaps a ranker to a
 * stronger row of its type once the building level unlocks it, then re-keys it. The list builders
 * match table rows to owned rankers by ranker type.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class RankerDataManager
{
    /// <summary>
    /// 名将HP、ATK、DEFENT
    /// RankeId, RankerData
    /// </summary>
    public Dictionary<int, RankerData> mRankeDataList = new Dictionary<int, RankerData>();
    /// <summary>
    /// 敌人名将HP、ATK、DEFENT
    /// RankeId, RankerData
    /// </summary>
    public Dictionary<int, RankerData> mEnemyRankerDataList = new Dictionary<int, RankerData>();
    public RankerDataManager()
    { }
    /// <summary>
    /// 获得选中的名将显示List,方便订制显示
    /// </summary>
    private int SortTelect(RankeTelectShowData r1, RankeTelectShowData r2)
    {
        if ((int)r1.mRankerTelentTypePro.mRankerTypeEnum < (int)r2.mRankerTelentTypePro.mRankerTypeEnum)
        {
            return -1;
        }

        return 0;
    }
    /// <summary>
    /// 获得选中的名将显示List,方便订制显示
    /// </summary>
    public List<RankeTelectShowData> GetRankeTelectShowDataList()
    {
        // Builds one entry for each talent type row of every ranker type, paired with the first
        // owned ranker of that type. Rows with no owned ranker are logged and left out, and the
        // list is returned unsorted.
        Dictionary<RankerTypeEnum, RankerTelentTypeList> mRankerTelentTypeList = UserDataManager.Instance.downLoadDataManager.mRankerTelentTypeProList;
        List<RankeTelectShowData> sortList = new List<RankeTelectShowData>();
        foreach (RankerTelentTypeList tempPro in mRankerTelentTypeList.Values)
        {
            foreach (RankerTelentTypePro proTemp in tempPro.mRankerTelentTypeProList.Values)
            {
                RankeTelectShowData tempData = new RankeTelectShowData();
                tempData.mRankerTelentTypePro = proTemp;
                foreach (RankerData tempData2 in mRankeDataList.Values)
                {
                    if (tempData2.mRankerPro.tRankerType == tempData.mRankerTelentTypePro.mRankerTypeEnum)
                    {
                        tempData.mRankerData = tempData2;
                        break;
                    }
                }
                if (tempData.mRankerData == null)
                {
                    Debuger.LogError("GetRankeTelectShowDataList rankerData is null");
                    continue;
                }
                sortList.Add(tempData);
            }
        }
        return sortList;
    }
    /// <summary>
    /// 改变名将数据
    /// </summary>
    public void ChangeRankerData(BinaryReader br, bool isSelf)
    {
        // isSelf picks which dictionary the message updates: the player's or the opponent's.
        Dictionary<int, RankerData> tempDic;
        if (isSelf)
        {
            tempDic = mRankeDataList;
        }
        else
        {
            tempDic = mEnemyRankerDataList;
        }
        Dictionary<int, RankerPro> tempRankers = UserDataManager.Instance.downLoadDataManager.rankerProList;
        // The message is an int32 count followed, for each ranker, by four int32 values: table id,
        // attack level, HP level and defence level.
        int tLen = br.ReadInt32();
        for (int i = 0; i < tLen; i++)
        {
            int tRankProId = br.ReadInt32();
            int tAtkLv = br.ReadInt32();
            int tHpLv = br.ReadInt32();
            int tDefendLv = br.ReadInt32();
            RankerData tData;
            // An existing entry is updated in place, so any object holding it sees the new levels.
            if (tempDic.ContainsKey(tRankProId))
            {
                tData = tempDic[tRankProId];
            }
            else
            {
                tData = new RankerData();
            }
            tData.tRankProId = tRankProId;
            tData.tAtkLv = tAtkLv;
            tData.tHpLv = tHpLv;
            tData.tDefendLv = tDefendLv;
            // The level fields are written before this check, so an existing entry is still
            // changed even when its id is missing from the ranker table; a new entry is dropped.
            if (!tempRankers.ContainsKey(tData.tRankProId))
            {
                Debuger.LogError("ChangeRankerData rankProId not found, rankerProId = " + tRankProId);
                continue;
            }
            tData.mRankerPro = tempRankers[tData.tRankProId];
            // Keyed by table id, so when an id repeats within one message, the later values win.
            tempDic[tData.tRankProId] = tData;
        }
    }
    /// <summary>
    /// 初始化敌人名将数据
    /// </summary>
    public void InitEnemyRankerData(BinaryReader br)
    {
        // Clearing first makes the message the full list rather than a set of changes.
        mEnemyRankerDataList.Clear();
        ChangeRankerData(br, false);
    }
    /// <summary>
    /// 初始化名将信息
    /// </summary>
    public void InitRankerData(BinaryReader br)
    {
        mRankeDataList.Clear();
        ChangeRankerData(br, true);
    }
    /// <summary>
    /// 获得根据类型排序后的List,方便订制显示
    /// </summary>
    private int SortByType(RankerShowData r1, RankerShowData r2)
    {
        // Sorts by ranker type, then by table id, both ascending: (type 1, id 5) comes before
        // (type 1, id 7), which comes before (type 2, id 3).
        if ((int)r1.mRankerPro.tRankerType < (int)r2.mRankerPro.tRankerType)
        {
            return -1;
        }
        else if (r1.mRankerPro.tRankerType == r2.mRankerPro.tRankerType && r1.mRankerPro.tId < r2.mRankerPro.tId)
        {
            return -1;
        }

        return (r1.mRankerPro.tRankerType == r2.mRankerPro.tRankerType && r1.mRankerPro.tId == r2.mRankerPro.tId) ? 0 : 1;
    }
    /// <summary>
    /// 获得根据类型排序后的List,方便订制显示
    /// </summary>
    public List<RankerShowData> GetGetRankerShowDataList()
    {
        // Lists every ranker table row, owned or not. mRankerData is the owned ranker of the same
        // type, or null when there is none, so rows of one type share that object.
        List<RankerShowData> tempList = new List<RankerShowData>();
        Dictionary<int, RankerPro> tempDic = UserDataManager.Instance.downLoadDataManager.rankerProList;
        foreach (RankerPro tempData in tempDic.Values)
        {
            RankerShowData showData = new RankerShowData();
            showData.mRankerPro = tempData;
            foreach (RankerData tempData2 in mRankeDataList.Values)
            {
                if (tempData2.mRankerPro.tRankerType == tempData.tRankerType)
                {
                    showData.mRankerData = tempData2;
                    break;
                }
            }
            tempList.Add(showData);
        }
        tempList.Sort(SortByType);
        return tempList;
    }
    /// <summary>
    /// 通过类型获得RankerData
    /// </summary>
    /// <param name="rankerType"></param>
    /// <returns></returns>
    public RankerData GetByType(RankerTypeEnum rankerType)
    {
        // Returns the first owned ranker of the type; if there is none, it logs and returns null.
        foreach (RankerData tempData in mRankeDataList.Values)
        {
            if (tempData.mRankerPro.tRankerType == rankerType)
            {
                return tempData;
            }
        }
        Debuger.LogError("GetByType rankerType not fonud, rankeType = " + rankerType);
        return null;
    }
    /// <summary>
    /// 名将升级的时候，检查名将类型是否升级了
    /// </summary>
    public void RankerUpLvCheck(int rankerBuildLv)
    {
        //升级的名将
        List<int> upRankerList = new List<int>();
        //升级的名将数据
        List<RankerData> upRankerDataList = new List<RankerData>();
        foreach (RankerData tempData in mRankeDataList.Values)
        {
            int tRankProId = tempData.mRankerPro.tId;
            int newRankProId = 0;
            int newRankLv = 0;
            RankerTypeByLvPro tByLvPro = UserDataManager.Instance.downLoadDataManager.mRankerTypeProList[tempData.mRankerPro.tRankerType];
            foreach (RankerTypePro tempPro in tByLvPro.mRankerTypeProList.Values)
            {
                // Keeps the row with the highest unlock level not above the building level. With
                // unlock levels 1, 5 and 10 and building level 7, the level 5 row is picked. When
                // unlock levels are equal, the later row wins.
                if (rankerBuildLv >= tempPro.UnLockLevel && tempPro.UnLockLevel >= newRankLv)
                {
                    newRankLv = tempPro.UnLockLevel;
                    newRankProId = tempPro.mRankerPro.tId;
                }
            }
            //如果名将改变了
            if (newRankProId != tRankProId)
            {
                // Changes are collected here and applied after the loop, because a Dictionary
                // cannot be modified while it is being enumerated.
                tempData.tRankProId = newRankProId;
                tempData.mRankerPro = UserDataManager.Instance.downLoadDataManager.rankerProList[newRankProId];
                upRankerDataList.Add(tempData);
                upRankerList.Add(tRankProId);
            }
        }
        // All old keys are removed before any new key is added, so a ranker that moves onto
        // another ranker's old id is not deleted by that removal.
        foreach (int tRankProIdfor in upRankerList)
        {
            mRankeDataList.Remove(tRankProIdfor);
        }
        foreach (RankerData newRankerData in upRankerDataList)
        {
            mRankeDataList[newRankerData.tRankProId] = newRankerData;
        }
    }
}
