/*
 * Keeps the player's gate progress: per-gate win flag, attack count and star level, a copy of the
 * highest gate reached, and per-chapter star reward state. InitGateData resets everything, and
 * ChangeGateData merges gate records from the stream, creating a chapter reward object the first
 * time a gate of that chapter appears. InitGateChapterReward then fills the three claimed flags
 * per chapter. GateChapterReward counts stars by looking up gate records through the
 * UserDataManager singleton, so its totals depend on this manager's dictionary being current.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GateData
{
    public int tGateId;
    public int tIsWin;
    public int tAtkGateNum;
    public int tCd;
    public int[] mGateHeroHp;
    public int tStarLv;
    public GatePro mGatePro;

    public GateData()
    {
        mGateHeroHp = new int[9];
    }
}

public class GateChapterStarInfo
{
    public int tStarId;
    public int tIsGetReward;
    public GateChapterReward mGateChapterReward;
    public GateChapterStarRewardPro mReardPro;

    public GateChapterStarInfo()
    {

    }

    //关卡星级奖励状态
    public GateChapterStarInfoStatusEnum GetStatus()
    {
        // The claimed flag is checked before the star count; otherwise the chapter's current stars
        // are compared with the tier's required stars, so 20 stars against a need of 18 gives
        // CAN_GET_REWARD.
        if(tIsGetReward == 1)
        {
            return GateChapterStarInfoStatusEnum.HAS_GET_REWARD;
        }
        else
        {
            if(mGateChapterReward.GetNowStar() >= mReardPro.tNeedStar)
            {
                return GateChapterStarInfoStatusEnum.CAN_GET_REWARD;
            }
            else
            {
                return GateChapterStarInfoStatusEnum.CAN_NOT_GET_REWARD;
            }
        }
    }
}

public class GateChapterReward
{
    public GateChapterPro mGateChapterPro;
    public GateChapterStarInfo[] mGateChapterStarInfoArrr;

    public GateChapterReward()
    {
        // Always three tiers, matching the three flags read per chapter in InitGateChapterReward
        // and the three mStarRewardArr slots.
        mGateChapterStarInfoArrr = new GateChapterStarInfo[3];
        for(int i = 0; i < 3; i++)
        {
            mGateChapterStarInfoArrr[i] = new GateChapterStarInfo();
        }
    }

    /// <summary>
    /// 获取章节总星星数目
    /// </summary>
    /// <returns>The sum star.</returns>
    public int GetSumStar()
    {
        // Each gate gives at most three stars, so a chapter of 10 gates totals 30.
        return mGateChapterPro.gateProPool.Count * 3;
    }

    /// <summary> 
    /// 获取章节现在星星数目
    /// </summary>
    /// <returns>The now star.</returns>
    public int GetNowStar()
    {
        int sumStar = GetSumStar();
        int nowStar = 0;
        foreach(GatePro gatePro in mGateChapterPro.gateProPool.Values)
        {
            // Gates with no record yet add nothing to the total.
            if(Singleton<UserDataManager>.Instance.mGateDataManager.mGateDataDic.ContainsKey(gatePro.tId))
            {
                GateData gateData = Singleton<UserDataManager>.Instance.mGateDataManager.mGateDataDic[gatePro.tId];
                nowStar += gateData.tStarLv;
            }
        }

        // The sum is clamped to the chapter maximum and logged if it goes over.
        if(nowStar > sumStar)
        {
            Debuger.LogError("GetNowStar err, nowNum = " + nowStar + " maxNum = " + sumStar);
            nowStar = sumStar;
        }

        return nowStar;
    } 
}

public class GateDataManager
{
    /// <summary>
    /// Mirrors the record with the highest gate id seen; IsGateCanSweep uses its id as the progress
    /// frontier.
    /// </summary>
    public GateData mGateData = new GateData();


    public Dictionary<int, GateData> mGateDataDic = new Dictionary<int, GateData>();
    public Dictionary<int, GateChapterReward> mGateChapterRewardDic = new Dictionary<int, GateChapterReward>();

    public GateDataManager()
    {
    }


    public void InitGateData(BinaryReader br)
    {
        mGateDataDic.Clear();
        // Resetting the id to 0 lets the first record in the stream become the frontier in
        // ChangeGateData.
        mGateData.tGateId = 0;
        mGateChapterRewardDic.Clear();
        ChangeGateData(br);
    }

    public void ChangeGateData(BinaryReader br)
    {
        int gateNum = br.ReadInt32();
        for (int i = 0; i < gateNum; i++)
        {
            GateData gateData = null;
            int gateId = br.ReadInt32();
            int tIsWin = br.ReadInt32();
            int tAtkGateNum = br.ReadInt32();
            int tStarLv = br.ReadInt32();

            //服务器只返回最新的关卡信息
            if (mGateDataDic.ContainsKey(gateId))
            {
                // Known gates are updated in place and keep their existing GatePro link; new gates
                // get their config looked up once.
                gateData = mGateDataDic[gateId];
            }
            else
            {
                gateData = new GateData();
                gateData.tGateId = gateId;
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList.ContainsKey(gateId))
                {
                    gateData.mGatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[gateId];
                }
                else
                {
                    Debuger.LogError("ChangeGateData gatePro not found, gateproId = " + gateId);
                }

                mGateDataDic[gateId] = gateData;

            }

            gateData.tIsWin = tIsWin;
            gateData.tAtkGateNum = tAtkGateNum;
            gateData.tStarLv = tStarLv;

            // The <= comparison lets a new record for the current frontier gate refresh its win,
            // attack and star values, so frontier 1005 receiving another 1005 record is copied
            // again.
            if(mGateData.tGateId <= gateData.tGateId)
            {
                mGateData.tGateId = gateData.tGateId;
                mGateData.tIsWin = gateData.tIsWin;
                mGateData.tAtkGateNum = gateData.tAtkGateNum;
                mGateData.tStarLv = gateData.tStarLv;
                mGateData.mGatePro = gateData.mGatePro;
            }

            //init gateChapterReward
            GateChapterReward gateChapterReward = null;
            // A chapter's reward object is built only once; its claimed flags stay at 0 here until
            // InitGateChapterReward reads them.
            if (gateData.mGatePro != null && !mGateChapterRewardDic.ContainsKey(gateData.mGatePro.tChapterId))
            {
                gateChapterReward = new GateChapterReward();
                gateChapterReward.mGateChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[gateData.mGatePro.tChapterId];
                for(int j = 0; j < 3; j++)
                {
                    gateChapterReward.mGateChapterStarInfoArrr[j].tStarId = j + 1;
                    gateChapterReward.mGateChapterStarInfoArrr[j].mGateChapterReward = gateChapterReward;
                    gateChapterReward.mGateChapterStarInfoArrr[j].mReardPro = gateChapterReward.mGateChapterPro.mStarRewardArr[j];
                }

                mGateChapterRewardDic[gateData.mGatePro.tChapterId] = gateChapterReward;
            }

        }
    }

    public void InitGateWinMsg(BinaryReader br)
    {
        int gateId = br.ReadInt32();
        int isWin = br.ReadInt32();
        int srcMaxGateID = br.ReadInt32();
        // All four values are read to consume the message, then passed unchanged to the guide
        // manager, which decides whether a first clear starts a guide.
        int srcMaxGateIsWin = br.ReadInt32();

        //引导用于判定是否会触发引导
        Singleton<UserDataManager>.Instance.mGuideDataManager.GuideTriggerGate(gateId, isWin, srcMaxGateID, srcMaxGateIsWin);
    }

    public void InitGateChapterReward(BinaryReader br)
    {
        int chapterNum = br.ReadInt32();
        for(int i = 0; i < chapterNum; i++)
        {
            GateChapterReward gateChapterReward = null;
            int chapterId = br.ReadInt32();
            // Reuses the object created by ChangeGateData when the chapter is already known, so
            // the flags update the same star info objects.
            if(mGateChapterRewardDic.ContainsKey(chapterId))
            {
                gateChapterReward = mGateChapterRewardDic[chapterId];
            }
            else
            {
                gateChapterReward = new GateChapterReward();
                gateChapterReward.mGateChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[chapterId];
                mGateChapterRewardDic[chapterId] = gateChapterReward;
            }

            for (int j = 0; j < 3; j++)
            {
                gateChapterReward.mGateChapterStarInfoArrr[j].tStarId = j + 1;
                // Three flags are read per chapter in tier order, and tStarId numbers the tiers 1
                // to 3.
                gateChapterReward.mGateChapterStarInfoArrr[j].tIsGetReward = br.ReadInt32();
                gateChapterReward.mGateChapterStarInfoArrr[j].mGateChapterReward = gateChapterReward;
                gateChapterReward.mGateChapterStarInfoArrr[j].mReardPro = gateChapterReward.mGateChapterPro.mStarRewardArr[j];
            }
        }
    }

    public enum GateSweepState
    {
        CanSweep,
        NotOpen,
        NotThreeStar,
    }

    /// <summary>
    /// 判断当前是否可以扫荡
    /// </summary>
    public GateSweepState IsGateCanSweep(int gateId)
    {
        // Gates below the frontier are sweepable without a star check, and gates above it are not
        // open: with frontier 1005, gate 1003 returns CanSweep and gate 1007 returns NotOpen.
        if (mGateData.tGateId > gateId)
        {
            return GateSweepState.CanSweep;
        }
        else if (mGateData.tGateId < gateId)
        {
            return GateSweepState.NotOpen;
        }
        else
        {
            GatePro gatePro = null;
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList.ContainsKey(gateId))
            {
                gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[gateId];
            }
            else
            {
                Debug.LogError("IsGateCanSweep gatePro not found,gateId = " + gateId);
                return GateSweepState.NotOpen;
            }

            GateData gateData = null;
            if (Singleton<UserDataManager>.Instance.mGateDataManager.mGateDataDic.ContainsKey(gatePro.tId))
            {
                gateData = Singleton<UserDataManager>.Instance.mGateDataManager.mGateDataDic[gatePro.tId];
                int starData = gateData.tStarLv;
                // Only the frontier gate itself needs three stars to be swept.
                if (starData < 3)
                {
                    return GateSweepState.NotThreeStar;
                }
                else
                {
                    return GateSweepState.CanSweep;
                }
            }
            else
            {
                // A frontier gate with no record is treated as not open.
                return GateSweepState.NotOpen;
            }
        }
    }
}
