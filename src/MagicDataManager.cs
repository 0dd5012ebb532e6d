/*
 * Holds the player's owned magic items and chips, each in a dictionary refreshed from Int32
 * records on a BinaryReader, plus a list of arena opponents for display. Init methods clear their
 * dictionary and then run the matching change method, which inserts or updates entries by id;
 * delete methods remove or reduce entries. The read order in every parser must match the stream
 * layout exactly, since fields carry no tags. Troop magic updates write new item objects into seat
 * data held by the troop manager, not into this manager's dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class MagicDataManager
{
    public MagicEquipPro lastPlunderMagicEquipPro;
    
    public Dictionary<int, MagicData> mMagicDataList = new Dictionary<int, MagicData>();
    public Dictionary<int, MagicChipData> mMagicChipDataList = new Dictionary<int, MagicChipData>(); 

    public List<ArenaShowData> mArenaShowDataList = new List<ArenaShowData>();

    public MagicDataManager()
    {

    }

    /// <summary>
    /// Returns unworn items whose equip-table entry has the given type; items with no table entry
    /// are left out.
    /// </summary>
    public List<MagicData> GetUnUsedMagicDataList(MagicType mMagicType)
    {
        List<MagicData> mMagicDataList = new List<MagicData>();

        foreach (MagicData magicData in this.mMagicDataList.Values)
        {
            if (magicData.tIsWear == 0 && magicData.mMagicEquipPro != null &&
                magicData.mMagicEquipPro.tType == mMagicType)
            {
                mMagicDataList.Add(magicData);
            }
        }

        return mMagicDataList;
    } 

    /// <summary>
    /// Sorts a copy of the values, leaving the dictionary untouched. With positive set, higher
    /// color comes first, then higher level; otherwise the order is reversed.
    /// </summary>
    public List<MagicData> GetAllMagicDataList(bool positive)
    {
        List<MagicData> mMagicDataList = new List<MagicData>(this.mMagicDataList.Values);
        if (positive)
        {
            mMagicDataList.Sort(SortByColorAndLevel);
        }
        else
        {
            mMagicDataList.Sort(SortByColorAndLevelReversed);
        }
        
        return mMagicDataList;
    }

    private int SortByColorAndLevel(MagicData a, MagicData b)
    {
        int cmp = 0;

        // Entries with a zero id or no table entry sort after the other argument; two such
        // entries compare equal.
        bool aBad = a.tMagicId == 0 || a.tMagicProId == 0 || a.mMagicEquipPro == null;
        bool bBad = b.tMagicId == 0 || b.tMagicProId == 0 || b.mMagicEquipPro == null;
        if (aBad || bBad)
        {
            // Example: a bad and b good returns 1, so a sorts after b. The reversed comparer swaps
            // the arguments, so bad entries sort first there.
            return aBad == bBad ? 0 : (aBad ? 1 : -1);
        }

        // The arguments are swapped so that a higher color or level yields a negative result and
        // sorts earlier. For example, levels 5 and 3 compare as 3.CompareTo(5) = -1, which places
        // level 5 first.
        cmp = b.mMagicEquipPro.tCommonColorType.CompareTo(a.mMagicEquipPro.tCommonColorType);
        if (cmp == 0)
        {
            return b.tLv.CompareTo(a.tLv);
        }
        return cmp;
    }

    private int SortByColorAndLevelReversed(MagicData a, MagicData b)
    {
        return SortByColorAndLevel(b, a);
    }

    /// <summary>
    /// Each record is a hero id followed by two full item records, attack then defense. isSelf
    /// picks the player's or the enemy's seat map. The hero id must already be a key there, because
    /// the indexer is used without a check.
    /// </summary>
    public void TroopMagicDataChange(BinaryReader br, bool isSelf)
    {
        Dictionary<int, TroopSeatData> mTroopSeatDataList = null;
        if (isSelf)
        {
            mTroopSeatDataList = UserDataManager.Instance.troopDataManager.mTroopSeatDataList; 
        }
        else
        {
            mTroopSeatDataList = UserDataManager.Instance.troopDataManager.mEnemyTroopSeatDataList; 
        }

        int count = br.ReadInt32();
        for (int i = 0; i < count; i ++)
        {
            int heroId = br.ReadInt32();
            MagicData attackData = ReadMagicData(br);
            mTroopSeatDataList[heroId].mTroopMagicData[MagicType.MAGIC_ATTACK] = attackData;
         
            MagicData defenseData = ReadMagicData(br);
            mTroopSeatDataList[heroId].mTroopMagicData[MagicType.MAGIC_DEFENSE] = defenseData; 
        }
    }

    /// <summary>
    /// Reads five Int32 in the fixed order shown, the same layout the change method reads field by
    /// field.
    /// </summary>
    public MagicData ReadMagicData(BinaryReader br)
    {
        MagicData magicData  = new MagicData();
        magicData.tMagicProId = br.ReadInt32();
        magicData.tMagicId    = br.ReadInt32();
        magicData.tLv         = br.ReadInt32();
        magicData.tExp        = br.ReadInt32();
        magicData.tIsWear     = br.ReadInt32();
        return magicData;
    }

    public void MagicDataInit(BinaryReader br)
    {
        mMagicDataList.Clear();
        MagicDataChange(br);
    }

    /// <summary>
    /// Upserts by instance id. An existing object is reused, so references held elsewhere see the
    /// new values.
    /// </summary>
    public void MagicDataChange(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int tMagicProId = br.ReadInt32();
            int tMagicId    = br.ReadInt32();

            MagicData mMagicData;
            if (mMagicDataList.ContainsKey(tMagicId))
            {
                mMagicData = mMagicDataList[tMagicId];
            }
            else
            {
                mMagicData = new MagicData();
                mMagicDataList.Add(tMagicId, mMagicData);
            }

            mMagicData.tMagicProId = tMagicProId;
            mMagicData.tMagicId = tMagicId;
            mMagicData.tLv = br.ReadInt32();
            mMagicData.tExp = br.ReadInt32();
            mMagicData.tIsWear = br.ReadInt32();
        }
    }

    /// <summary>
    /// Each record is a single Int32; ids not present are skipped.
    /// </summary>
    public void MagicDateDel(BinaryReader br)
    {
        int count = br.ReadInt32();
        for(int i = 0; i < count; i++)
        {
            int tId = br.ReadInt32();
            if (mMagicDataList.ContainsKey(tId))
            {
                mMagicDataList.Remove(tId);
            }
            else
            {
                continue;
            }
        }
    }

    public void MagicChipDataInit(BinaryReader br)
    {
        mMagicChipDataList.Clear();
        MagicChipDataChange(br);
    }

    /// <summary>
    /// Records are chip id and count. The count replaces any held amount rather than adding to it.
    /// </summary>
    public void MagicChipDataChange(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int tMagicChipProId = br.ReadInt32();

            MagicChipData mMagicChipData;
            if (mMagicChipDataList.ContainsKey(tMagicChipProId))
            {
                mMagicChipData = mMagicChipDataList[tMagicChipProId];
            }
            else
            {
                mMagicChipData = new MagicChipData();
                mMagicChipDataList.Add(tMagicChipProId, mMagicChipData);
            }

            mMagicChipData.tMagicChipProId = tMagicChipProId;
            mMagicChipData.tNum = br.ReadInt32();
        }
    }

    public void MagicChipDateDel(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            // The count Int32 is read for every record; unknown chip ids are skipped.
            int tMagicChipProId = br.ReadInt32();
            int tNum = br.ReadInt32(); 
            if (mMagicChipDataList.ContainsKey(tMagicChipProId))
            {
                // A removal larger than the held amount leaves the count unchanged: holding 5,
                // removing 3 leaves 2, but removing 7 leaves 5.
                if (mMagicChipDataList[tMagicChipProId].tNum >= tNum)
                {
                    mMagicChipDataList[tMagicChipProId].tNum -= tNum;
                }
            }
            else
            {
                continue;
            }
        }
    }

    /// <summary>
    /// Rebuilds the list from scratch. Each opponent record holds id, name string, level, battle
    /// value, role type, plunder rate, one chip id and three further Int32 that are read but not
    /// stored, then a counted list of hero records.
    /// </summary>
    public void InitArenaShowData(BinaryReader br)
    {
        mArenaShowDataList.Clear();
        int mArenaShowDataListCount = br.ReadInt32();
        for (int i = 0; i < mArenaShowDataListCount; i++)
        {
            ArenaShowData mArenaShowData = new ArenaShowData();
            mArenaShowDataList.Add(mArenaShowData); 
            mArenaShowData.tUserId = br.ReadInt32();
            mArenaShowData.tNickName = Singleton<PacketManager>.Instance.GetString(br);
            mArenaShowData.tLv = br.ReadInt32();
            mArenaShowData.tBattleEffect = br.ReadInt32();
            mArenaShowData.tRoleType = br.ReadInt32();
            mArenaShowData.mChipPlunserRateEnum = (ChipPlunserRateEnum)br.ReadInt32();

            int needProId = br.ReadInt32();
            // The chip reward is one unit of the given chip id; it is left out if it cannot be
            // built.
            RewardGoodPro rewardGoodPro = UserDataManager.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_MAGIC_CHIP, needProId, 1, true);
            if (rewardGoodPro != null)
            {
                mArenaShowData.mRewardGoodList.Add(rewardGoodPro);
            }

            //夺宝奖励，战役包含的英雄是否已满，重复英雄ID
            int plunderReward = br.ReadInt32(); //夺宝奖励
            int isFullHero    = br.ReadInt32(); //战役包含的英雄是否已满
            int repeatHeroProId = br.ReadInt32(); //重复英雄ID

            // Each hero record is six Int32. The last two are read only to advance the stream and
            // are not kept on the hero.
            int      battleNum = br.ReadInt32();
            for (int j = 0; j < battleNum; j ++)
            {
                ArenaHero mArenaHero = new ArenaHero();
                mArenaShowData.mArenaHeroList.Add(mArenaHero);

                mArenaHero.mSeatId = br.ReadInt32();
                mArenaHero.mHeroPro = UserDataManager.Instance.downLoadDataManager.GetHeroPro(br.ReadInt32());
                mArenaHero.mHeroLv = br.ReadInt32();
                mArenaHero.mStarLv = br.ReadInt32();
                int isDead      = br.ReadInt32(); //是否已死亡
                int hpChangeNum = br.ReadInt32();//扣除血量。士气为正
            }
        }
    }

    /// <summary>
    /// Counts how many items can be made from held chips, as the minimum held count across the
    /// item's chip list. Holding 5 and 3 of its two chips gives 3. Lacking any chip returns 0 at
    /// once, and an empty chip list returns int.MaxValue.
    /// </summary>
    public int GetMagicEquipCompoundNum(MagicEquipPro mMagicEquipPro)
    {
        int tCompoundNum = int.MaxValue;
        for (int i = 0; i < mMagicEquipPro.tMagicChipProList.Count; i++)
        {
            MagicChipData mMagicChipData = null;
            if (mMagicChipDataList.TryGetValue(mMagicEquipPro.tMagicChipProList[i].tId, out mMagicChipData))
            {
                tCompoundNum = tCompoundNum < mMagicChipData.tNum ? tCompoundNum : mMagicChipData.tNum;                   
            }
            else
            {
                tCompoundNum = 0;
                return tCompoundNum;
            }
        }
        return tCompoundNum;
    }
}
