/*
 * Keeps the player's runes, the enemy commander's runes and several reward lists, filling them
 * from binary packets read in a fixed field order. Each loader reads an Int32 count and then that
 * many records. Rune records all go through RunesDataPack. RunesDataPack resolves the definition
 * from mRunesProDic, then either appends a fresh entry for rewards or updates the entry with the
 * same instance id in the own or enemy list. ChangeRunesTroopData points the troop manager's seat
 * slots at entries of these lists, so the lists must be loaded before seat packets are read.
 * GetBagRunes then takes the seated runes out of a copy of the owned list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class RunesDataManager 
{
    /// <summary>
    /// Definitions of items gained from breaking down runes, refilled by
    /// InitRewardRunesBaseProList. Ids missing from mRunesBaseProDic are left out.
    /// </summary>
    public List<RunesBasePro> mRewardRunesBaseProList = new List<RunesBasePro>();
	
	//当前战斗与结算界面显示符文获得情况
    public List<RunesData> mRewardRunesDataoList = new List<RunesData>();
	
	//统帅分解获得经验
    public int mRunesExp;
	
	//快速兑换奖励表
    public List<RunesPro> mQuickExchangeRewardList = new List<RunesPro>();
	
	//分解类型
    public CommonColorTypeEnum tRuneDecomposeType;
	
	//统帅拥有的符文
    public List<RunesData> mRunesDataList = new List<RunesData>();
	
	//敌方统帅拥有的符文
    public List<RunesData> mEnemyRunesDataList = new List<RunesData>();

	public RunesDataManager()
	{
		
	}

	//获取符文数量
	public int GetRunesNum(int runesId)
	{
		// Compares against the definition's tRunesId rather than the instance's tRunesId. Every
		// owned instance of the same rune kind therefore counts once.
		return  mRunesDataList.FindAll(o=>o.mRunesPro.tRunesId == runesId).Count;
	}
	
	//获取背包符文列表
	public List<RunesData> GetBagRunes()
    {
        List<RunesData> runesDataList = new List<RunesData>();//符文列表
        // Works on a copy, so removing seated runes never changes mRunesDataList.
        runesDataList.AddRange(mRunesDataList);
        TroopBattleManager troopDataManager = Singleton<UserDataManager>.Instance.troopDataManager;
        List<RunesTroopData> seatRunesDataList = troopDataManager.GetSeatRunesList();
        foreach (RunesTroopData seatRunesData in seatRunesDataList)
        {
            // Slots holding null and seated runes not found in the copy remove nothing, because
            // Remove just returns false.
            runesDataList.Remove(seatRunesData.mRunesData);
        }
        return runesDataList;
    }
	
	//符文数据字典
	public Dictionary<int, RunesData> GetRunesDataDictionary()
    {
        Dictionary<int, RunesData> runesDataDictionary = new Dictionary<int, RunesData>();
        foreach (RunesData runesData in mRunesDataList)
        {
            // Keyed by instance id. The indexer assignment means a duplicate id keeps the later
            // entry instead of throwing as Add would.
            runesDataDictionary[runesData.tRunesId] = runesData;
        }
        return runesDataDictionary;
    }
	
	//初始化分解符文得到物品列表
    public void InitRewardRunesBaseProList(BinaryReader br)
    {
        mRewardRunesBaseProList.Clear();
        // Layout: an Int32 count, then count Int32 definition ids, then one trailing Int32 for the
        // experience gained.
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int runesBaseProId = br.ReadInt32();
            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesBaseProDic.ContainsKey(runesBaseProId))
            {
                Debug.LogError("InitRewardRunesBaseProList unesBasePro not found, proId = " + runesBaseProId);
                // A skipped id has already consumed its four bytes, so the following reads stay
                // aligned.
                continue;
            }
            mRewardRunesBaseProList.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesBaseProDic[runesBaseProId]);
        }
        // Read only after the whole id list, so it depends on the count matching the ids actually
        // written.
        mRunesExp = br.ReadInt32();
    }

	//初始化符文数据
	public void InitRewardRunesDataoList(BinaryReader br)
    {
        // Each reward record is appended as a new object even when its rune id repeats, since the
        // isReward path skips the lookup.
        mRewardRunesDataoList.Clear();
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            RunesDataPack(br, true, true);
        }
    }
	
	//初始化符文数据，完整信息
    public void InitRunesDataList(BinaryReader br)
    {
        // Clearing first turns the shared change routine into a full load in which every record
        // creates a new entry.
        mRunesDataList.Clear();
        ChanteRunesDataList(br);
    }
	
	//符文数据改变，部分变化
    public void ChanteRunesDataList(BinaryReader br)
    {
        // Records merge by instance id. An existing entry is overwritten in place, so seat slots
        // that reference it see the new level and experience, and unknown ids are appended.
        // Nothing is removed here; removal goes through DeleteRunesData.
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            RunesDataPack(br);
        }
    }
	
	//初始化敌方统帅符文数据
    public void InitEnemyRunesDataList(BinaryReader br)
    {
        mEnemyRunesDataList.Clear();
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            RunesDataPack(br, false, false);
        }
    }
	
	//解包符文数据
    private void RunesDataPack(BinaryReader br, bool isReward = false, bool isSelf = true)
    {
        // Every record is four Int32 values: instance id, definition id, level and experience. All
        // four are read before validation, so a rejected record still leaves the reader at the
        // next record.
        int runesId = br.ReadInt32();
        int runesProId = br.ReadInt32();
        int lv = br.ReadInt32();
        int exp = br.ReadInt32();
        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesProDic.ContainsKey(runesProId))
        {
            Debug.LogError("RunesDataPack runesProId not found proID = " + runesProId);
            // An unknown definition drops the record without creating or changing any entry.
            return;
        }
        RunesData runesData = null;
        if (isReward)
        {
            runesData = new RunesData();
            mRewardRunesDataoList.Add(runesData);
        }
        else
        {
            List<RunesData> list = null;
            if (isSelf)
            {
                list = mRunesDataList;
            }
            else
            {
                list = mEnemyRunesDataList;
            }
            // Example: a record with instance id 42 while the list already holds 42 updates that
            // object; otherwise a new object is added.
            runesData = list.Find(o => o.tRunesId == runesId);
            if (runesData == null)
            {
                runesData = new RunesData();
                list.Add(runesData);
            }
        }
        // Fields are assigned after the object is placed in its list, so new and existing entries
        // get the same update.
        runesData.tRunesId = runesId;
        runesData.mRunesPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesProDic[runesProId];
        runesData.tLv = lv;
        runesData.tExp = exp;
    }

	//删除符文数据
    public void DeleteRunesData(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int runesId = br.ReadInt32();
            // An id not in the list is logged and skipped, and the remaining ids are still
            // processed.
            RunesData runesData = mRunesDataList.Find(o => o.tRunesId == runesId);
            if (runesData == null)
            {
                Debug.LogError("DeleteRunesData runesData not found, runesId = " + runesId);
                continue;
            }
            mRunesDataList.Remove(runesData);
        }
    }
	
	//改变符文上阵数据
    public void ChangeRunesTroopData(BinaryReader br, bool isSelf = true)
    {
        Dictionary<int, TroopSeatData> troopSeatDataList = null;
        List<RunesData> runesDataList = null;
        // isSelf chooses between the own and enemy pairs of seat dictionary and rune list.
        if (isSelf)
        {
            troopSeatDataList = Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList;
            runesDataList = Singleton<UserDataManager>.Instance.mRunesDataManager.mRunesDataList;
        }
        else
        {
            troopSeatDataList = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
            runesDataList = Singleton<UserDataManager>.Instance.mRunesDataManager.mEnemyRunesDataList;
        }
        // Layout: an Int32 seat count, then for each seat an Int32 seat id followed by exactly 8
        // Int32 rune ids, one per slot.
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int troopSeatId = br.ReadInt32();
            if (!troopSeatDataList.ContainsKey(troopSeatId))
            {
                Debug.LogError("InitRunesTroopData troopSeat not found, seatId = " + troopSeatId);
                // An unknown seat id stops processing of all remaining seats in this packet.
                break;
            }
            TroopSeatData troopSeatData = troopSeatDataList[troopSeatId];
            for (int j = 0; j < 8; j++)
            {
                int runesId = br.ReadInt32();
                RunesData runesData = null;
                // A rune id of zero or less marks an empty slot and leaves runesData null. A
                // positive id that is not found also ends up null after logging.
                if (runesId > 0)
                {
                    runesData = runesDataList.Find(o => o.tRunesId == runesId);
                    if (runesData == null)
                    {
                        Debug.LogError("InitRunesTroopData RunesData not found, runesId = " + runesId);
                    }
                }
                // Slot objects are created on first need and numbered j + 1, giving seat ids 1 to
                // 8. Existing slot objects are reused, and only their rune reference is replaced.
                if (troopSeatData.mRunesTroopDataList.Count <= j)
                {
                    RunesTroopData runesTroopData = new RunesTroopData();
                    runesTroopData.mSeatId = j + 1;
                    troopSeatData.mRunesTroopDataList.Add(runesTroopData);
                }
                troopSeatData.mRunesTroopDataList[j].mRunesData = runesData;
            }
        }
    }

	//初始化符文快速兑换列表
    public void InitRunesQuickRewardData(BinaryReader br)
    {
        // Same count-then-ids layout as the decompose rewards, but resolved against mRunesProDic
        // and with no trailing value.
        mQuickExchangeRewardList.Clear();
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int runesProId = br.ReadInt32();
            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesProDic.ContainsKey(runesProId))
            {
                Debug.LogError("RunesInitQuickRewardData RunesPro not found, runesProId = " + runesProId);
                continue;
            }
            mQuickExchangeRewardList.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesProDic[runesProId]);
        }
    }
	
}
