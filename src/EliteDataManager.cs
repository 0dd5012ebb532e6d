using System.Collections.Generic;
using System.IO;

/// <summary>
/// Elite stages from the ELITE_* packets, keyed by elite stage id.
/// Stage record on the wire (ELITE_INIT, ELITE_CHANGE): count, then per stage eliteProId, atkNum,
/// goldAtkNum, isInGoldAtk, allAtkWinNum (int32 each).
/// </summary>
public class EliteDataManager
{
    public Dictionary<int, EliteData> mEliteDataList = new Dictionary<int, EliteData>();
    public RewardGoodMsg mRewardGoodMsg = new RewardGoodMsg();
    /// <summary>
    /// Time (server epoch seconds, as UserAttr.tMuscleCd) when the next elite attempt comes back
    /// (ELITE_ATK_CD).
    /// </summary>
    public int tEliteAtkCd;

    /// <summary>
    /// Full replace. Every normal elite stage of the table then has an entry, so the elite screen
    /// can show stages the server did not name, with nothing used.
    /// </summary>
    public void EliteInit(BinaryReader br)
    {
        mEliteDataList.Clear();
        EliteChange(br);
        foreach (ElitePro elitePro in Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteProList.Values)
        {
            if (!mEliteDataList.ContainsKey(elitePro.tId))
            {
                EliteData eliteData = new EliteData();
                eliteData.tEliteProId = elitePro.tId;
                eliteData.mElitePro = elitePro;
                mEliteDataList[elitePro.tId] = eliteData;
            }
        }
    }

    /// <summary>
    /// Updates the named stages in place and keeps the others. A stage id missing from the table
    /// is logged and skipped, its fields still read.
    /// </summary>
    public void EliteChange(BinaryReader br)
    {
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            int eliteProId = br.ReadInt32();
            int atkNum = br.ReadInt32();
            int goldAtkNum = br.ReadInt32();
            int isInGoldAtk = br.ReadInt32();
            int allAtkWinNum = br.ReadInt32();

            EliteData eliteData = null;
            if (mEliteDataList.ContainsKey(eliteProId))
            {
                eliteData = mEliteDataList[eliteProId];
            }
            else if (Singleton<UserDataManager>.Instance.downLoadDataManager.mAllEliteProList.ContainsKey(eliteProId))
            {
                eliteData = new EliteData();
                eliteData.tEliteProId = eliteProId;
                eliteData.mElitePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mAllEliteProList[eliteProId];
                mEliteDataList[eliteProId] = eliteData;
            }
            else
            {
                Debuger.LogError("EliteChange elitePro not found, eliteProId = " + eliteProId);
                continue;
            }
            eliteData.tAtkNum = atkNum;
            eliteData.tGoldAtkNum = goldAtkNum;
            eliteData.tIsInGoldAtk = isInGoldAtk;
            eliteData.tAllAtkWinNum = allAtkWinNum;
        }
    }

    /// <summary>
    /// Reply to ELITE_BATTLE_OVER: the stage id and win flag (1 = won) the request sent. The
    /// stage's new counts come in ELITE_CHANGE and the rewards in ELITE_REWARD_GOODS.
    /// </summary>
    public void EliteBattleOverMsgInit(BinaryReader br)
    {
        int eliteProId = br.ReadInt32();
        int isWin = br.ReadInt32();
        Debuger.Log("EliteBattleOverMsgInit eliteProId = " + eliteProId + " isWin = " + isWin);
    }

    public void EliteCdInit(BinaryReader br)
    {
        tEliteAtkCd = br.ReadInt32();
    }

    /// <summary>
    /// Rewards of the last elite battle or sweep, in the reward-list layout the lucky box packets
    /// use: count, then table type, id, number, rare (int32 each).
    /// </summary>
    public void InitRewardGoodMsg(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.InitRewardGoodProList(mRewardGoodMsg.mRewardGoodProList, br);
    }
}
