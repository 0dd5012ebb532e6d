/*
 * Holds the player's fief buildings and build cooldown slots as read from packets, plus one
 * reusable object per event message, filled in by the latest packet of that kind. Floor records
 * are keyed by tFloorProId and cooldown slots by tCdId; Init methods clear and refill, while
 * Change methods insert or overwrite single entries. Finishing an upgrade of the floor whose build
 * id is 102 runs a ranker level check and remaps heroes' ranker ids. GetUsedCdCount counts slots
 * that are still running.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class FloorData
{
    public int tFloorProId;
    public int tBuildProId;
    public int tLv;
    public int tGainCd;
    public int tNum;
}

public class FloorCd
{
    public int tCdId;
    public int tFloorProId;
    public int tCdTime;
}

public class FloorFinishUpLvMsg
{
    public int floorProId;
    public int cdId;
}

public class FloorUpLvMsg
{
    public int cdId;
}

public class FloorBuildCreatMsg
{
    public int tFloorProId;
}

public class FloorBuildDeleteMsg 
{
    public int tFloorProId;
}
public class FloorMainCityGainMsg
{
    public int mIncSliver;
    public int mIncForage;
}
public class FieldGain 
{
    public int tFloorProId;
    public int mGainNum;
}

public class FloorBuildGoldSpeedMsg
{
    public int mCdId;
}

public class FloorBuildGainMsg
{
    public FloorData mFloorData;
    public int gainNum;
}

public class FloorOpenMsg
{
    public FloorData mFloorData;
}

public class FloorDataManager
{

    /// <summary>
    /// Keyed by tFloorProId. ChangeFloorData updates existing records in place, which keeps
    /// references held by message objects such as mFloorOpenMsg pointing at current data.
    /// </summary>
    public Dictionary<int, FloorData> mFloorDataList = new Dictionary<int, FloorData>();
    /// <summary>
    /// Keyed by tCdId; a slot with tFloorProId 0 is not counted by GetUsedCdCount.
    /// </summary>
    public Dictionary<int, FloorCd> mFloorCdDataList = new Dictionary<int, FloorCd>();
    public FloorFinishUpLvMsg mFloorFinishUpLvMsg = new FloorFinishUpLvMsg();
    public FloorBuildCreatMsg mFloorBuildCreatMsg = new FloorBuildCreatMsg();
    public FloorUpLvMsg mFloorUpLvMsg = new FloorUpLvMsg();
    public FloorBuildDeleteMsg mFloorBuildDeleteMsg = new FloorBuildDeleteMsg();
    public FloorMainCityGainMsg mFloorMainCityGainMsg = new FloorMainCityGainMsg();
    public FloorBuildGoldSpeedMsg mFloorBuildGoldSpeedMsg = new FloorBuildGoldSpeedMsg();
    public FloorBuildGainMsg mFloorBuildGainMsg = new FloorBuildGainMsg();
    public FloorOpenMsg mFloorOpenMsg = new FloorOpenMsg();
    public FieldGain mFieldGain = new FieldGain();
    public int mEnemyRankerBuildLv = 1;
    //通过建筑id 获取封地类型
    public FloorData GetFloorDataByBuildProId(BuildProIdEnum buildProId) 
    {
        // Linear scan over all floors; the first match is returned, and null with a log when no
        // floor has that build id.
        foreach (var item in mFloorDataList.Values)
        {
            if (item.tBuildProId == (int)buildProId)
            {
                return item;
            }
        }
        Debuger.LogError("GetFloorDataByBuildProId but floorProId not found");
        return null;
    }

    //初始化封地数据列表
    public void InitFloorDataList(BinaryReader br)
    {
        mFloorDataList.Clear(); 
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            FloorData mFloorData = new FloorData();
            mFloorData.tFloorProId = br.ReadInt32();
            mFloorData.tBuildProId = br.ReadInt32();
            mFloorData.tLv = br.ReadInt32();
            mFloorData.tGainCd = br.ReadInt32();
            mFloorData.tNum = br.ReadInt32();
            // Indexer assignment lets a later duplicate tFloorProId replace the earlier record
            // instead of throwing.
            mFloorDataList[mFloorData.tFloorProId] = mFloorData;
        }
    }

    //改变
    //建造消息 不更改
    //拆解消息 
    //升级消息 
    //产出消息 时时出现
    //开启消息 
    public void ChangeFloorData(BinaryReader br, Opcodes opCode)
    {
        // All five fields are read before the lookup so the stream stays aligned whichever branch
        // runs; both branches leave one record per floorProId.
        int floorProId = br.ReadInt32();
        int buildProId = br.ReadInt32();
        int tLv = br.ReadInt32();
        int tGainCd = br.ReadInt32();
        int tNum = br.ReadInt32();
        if (mFloorDataList.ContainsKey(floorProId))
        {

            FloorData mFloorData = mFloorDataList[floorProId];
            mFloorData.tBuildProId = buildProId;
            mFloorData.tLv = tLv;
            mFloorData.tGainCd = tGainCd;
            mFloorData.tNum = tNum;
        }
        else
        {
            FloorData mFloorData = new FloorData();
            mFloorData.tFloorProId = floorProId;
            mFloorData.tBuildProId = buildProId;
            mFloorData.tLv = tLv;
            mFloorData.tGainCd = tGainCd;
            mFloorData.tNum = tNum;
            mFloorDataList[mFloorData.tFloorProId] = mFloorData;
        }

        if (opCode == Opcodes.FLOOR_OPEN) 
        {
            // Only the open opcode records the touched floor in mFloorOpenMsg; other opcodes
            // update the map alone.
            mFloorOpenMsg.mFloorData = mFloorDataList[floorProId];
        }
    }


	#region Cd Init Change
	public void FloorCdInit(BinaryReader br)
	{
        mFloorCdDataList.Clear();
		// Reads a count and then that many slots, while FloorCdChange reads a single slot with no
		// count prefix.
		int num = br.ReadInt32();
		for (int i = 0; i < num; i++)
		{
			InitFloorCd(br);
        }
    }

    public void FloorCdChange(BinaryReader br)
    {
        InitFloorCd(br);
	}

    public void InitFloorFinishUpLvMsg(BinaryReader br)
    {
        mFloorFinishUpLvMsg.floorProId = br.ReadInt32();
        mFloorFinishUpLvMsg.cdId = br.ReadInt32();

        //玩家城池升级判定是否升级武将
        FloorData floorData = null;

        if (mFloorDataList.ContainsKey(mFloorFinishUpLvMsg.floorProId))
        {
            floorData = mFloorDataList[mFloorFinishUpLvMsg.floorProId];
        }
        // Only the floor whose build id is 102 runs the ranker step; a floor id missing from the
        // map skips it. The level passed is the tLv stored in the map.
        if (floorData != null && floorData.tBuildProId == 102)
        {
            Singleton<UserDataManager>.Instance.mRankerDataManager.RankerUpLvCheck(floorData.tLv);

            Dictionary<int, RankerData> mRankeDataList2 = Singleton<UserDataManager>.Instance.mRankerDataManager.mRankeDataList;
            Dictionary<int, HeroData> mHeroDataList2 = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList;
            Dictionary<int, RankerPro> rankerProList = Singleton<UserDataManager>.Instance.downLoadDataManager.rankerProList;

            foreach (var item in mHeroDataList2.Values)
            {
                //如果自己身上已经池子里的官职，则判定为自己身上的官职
                if (!mRankeDataList2.ContainsKey(item.tRankerId))
                {
                    // For each hero whose ranker id is not in the ranker data map, a ranker of the
                    // same tRankerType is assigned, and if several match, the last one iterated
                    // wins. The hero's current ranker id must exist in rankerProList.
                    foreach (var item2 in mRankeDataList2.Values)
                    {
                        if (item2.mRankerPro.tRankerType == rankerProList[item.tRankerId].tRankerType)
                        {
                            item.tRankerId = item2.mRankerPro.tId;
                        }
                    }
                }
            }
        }
    }

    void InitFloorCd(BinaryReader br)
    {
        FloorCd mFloorCd = new FloorCd();
        mFloorCd.tCdId = br.ReadInt32();
		mFloorCd.tFloorProId = br.ReadInt32();
		mFloorCd.tCdTime = br.ReadInt32();

        // Indexer assignment overwrites any existing slot with the same tCdId.
        mFloorCdDataList[mFloorCd.tCdId] = mFloorCd;
	}

	#endregion

	//建筑产出
	public void InitFloorBuildGainMsg(BinaryReader br)
	{
		int floorProId = br.ReadInt32();
		if (mFloorDataList.ContainsKey(floorProId))
		{
			mFloorBuildGainMsg.mFloorData = mFloorDataList[floorProId];
		}
		else
		{
			Debuger.LogError("InitFloorBuildGainMsg floorData not found, floorId = " + floorProId);
		}
        // gainNum is read even when the floor is unknown, which keeps the stream aligned;
        // mFloorData then keeps its previous value.
        mFloorBuildGainMsg.gainNum = br.ReadInt32();
	}
	//建筑开启
    public void InitFloorOpenMsg(BinaryReader br)
    {
        ChangeFloorData(br, Opcodes.FLOOR_OPEN);
    }

    //获取正在使用的cd的数量
    public int GetUsedCdCount()
    {
        int num = 0;

        foreach (FloorCd item in mFloorCdDataList.Values)
        {
            // A slot counts when it is bound to a floor and its time is still ahead. Example: of
            // three slots, one with tFloorProId 0 and two bound, one of them expired, the count is
            // 1.
            if (item.tFloorProId != 0 && TimeManager.GetFitureSyn(item.tCdTime) > 0)
            {
                num++;
            }
        }
        return num;
    }

}

//解锁的碎片
public class OpenFriendChipData
{
    public FriendChipPro mFriendChipPro;
}

//可分享的英雄
public class FriendChipData
{
    public HeroData mHeroData;
    public Dictionary<int, OpenFriendChipData> mFriendChipProDic = new Dictionary<int, OpenFriendChipData>();
}
