/*
 * Holds the client-side state of a plunder match and its battle result, and checks whether the
 * player may look for a new opponent. InitPlunderData and PlunderBattleOverMsgInit fill the fields
 * from server packets read with a BinaryReader, in a fixed order that must match the packet
 * layout. IsCanRefreshEnemy and the cost helpers read the player's attributes and downloaded
 * config values through the UserDataManager singleton. When a check fails, IsCanRefreshEnemy opens
 * its own prompt, and the prompt's confirm action sends a buy or clear-cooldown packet.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


/// <summary>
/// 战斗结算
/// </summary>
public class PlunderBattleOverMsg
{
    /// <summary>
    /// 是否胜利, 1：胜利 2：失败
    /// </summary>
    public int mIsWin;
    /// <summary>
    /// 增加铜钱
    /// </summary>
    public int mIncSliver;
    /// <summary>
    /// 增加军粮
    /// </summary>
    public int mIncForage;
    /// <summary>
    /// 增加军功
    /// </summary>
    public int mIncScore;
    /// <summary>
    /// 增加功勋
    /// </summary>
    public int mIncExploit;
}



public class PlunderDataManager
{
    public PlunderBattleOverMsg mPlunderBattleOverMsg = new PlunderBattleOverMsg();
    public string mEnemyNickName;
    public int mEnemyUserLv;
    public int mEnemyScore;
    /// <summary>
    /// Looked up by id in InitPlunderData; if the id is missing from the config, this keeps
    /// whatever value it held before.
    /// </summary>
    public BanneretPro mBanneretPro;
    /// <summary>
    /// 可掠夺的铜钱
    /// </summary>
    public int mRobSliver;
    /// <summary>
    /// 战斗胜利可获得的铜钱
    /// </summary>
    public int mRewardSliver;
    /// <summary>
    /// 可掠夺的军粮
    /// </summary>
    public int mRobForage;
    /// <summary>
    /// 战斗胜利可获得的军粮
    /// </summary>
    public int mRewardForage;
    /// <summary>
    /// 可掠夺的功勋
    /// </summary>
    public int mRobExploit;
    /// <summary>
    /// 战斗胜利可获得的功勋
    /// </summary>
    public int mRewardExploit;
    /// <summary>
    /// 战斗结算初始化
    /// </summary>
    /// <param name="br"></param>
    public void PlunderBattleOverMsgInit(BinaryReader br)
    {
        // Reads four Int32 values in this order: win flag, silver, score, exploit; mIncForage is
        // not assigned here.
        mPlunderBattleOverMsg.mIsWin = br.ReadInt32();
        mPlunderBattleOverMsg.mIncSliver = br.ReadInt32();
        mPlunderBattleOverMsg.mIncScore = br.ReadInt32();
        mPlunderBattleOverMsg.mIncExploit = br.ReadInt32();
    }

    public List<HeroData> EnemyHeroList()
    {
        List<HeroData> tList = new List<HeroData>();
        // Seats without a hero are skipped, so the result can be shorter than the seat list, and
        // its order follows the dictionary's value enumeration.
        foreach (TroopSeatData tTroopSeatData in Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList.Values)
        {
            if (tTroopSeatData.mHeroData != null)
            {
                tList.Add(tTroopSeatData.mHeroData);
            }
        }
        return tList;
    }

    /// <summary>
    /// 掠夺匹配信息
    /// </summary>
    /// <param name="br"></param>
    public void InitPlunderData(BinaryReader br)
    {
        mEnemyNickName = Singleton<PacketManager>.Instance.GetString(br);
        mEnemyUserLv = br.ReadInt32();
        mEnemyScore = br.ReadInt32();
        // The remaining fields are read even when the id lookup fails, so the reader stays at the
        // right position for the rest of the packet.
        int tProId = br.ReadInt32();
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList.ContainsKey(tProId))
        {
            mBanneretPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList[tProId];
        }
        else
        {
            Debuger.LogError("InitPlunderData banneretPro not found, proId = " + tProId);
        }
        mRobSliver = br.ReadInt32();
        mRewardSliver = br.ReadInt32();
        mRobExploit = br.ReadInt32();
        mRewardExploit = br.ReadInt32();
    }
    /// <summary>
    /// 是否可以刷新对手
    /// </summary>
    /// <returns></returns>
    public Errcode IsCanRefreshEnemy(ref bool isNeedShowErr)
    {
        // The checks run in a fixed order (attack count, then silver, then cooldown), and only the
        // first one that fails is reported. isNeedShowErr is set to false on every failure because
        // each branch shows its own prompt; on success it is left as the caller passed it.
        Errcode tError = Errcode.PROC_CLIENT_SUCCESS;
        UserAttr tUserAttr = Singleton<UserDataManager>.Instance.mUserAttr;
        if (tUserAttr.GetAttr(AttrType.ATTR_PLUNDER_ATK_NUM) <= 0)
        {
            isNeedShowErr = false;
            int tCost = GetBuyAtkNumCostGold();
            string tStr = LabelDescManager.GetStr("PlunderDataManager_IsCanRefreshEnemy_buytimes");
            tStr = string.Format(tStr, tCost);
            GlobalModule.Instance.ShowTips(tStr, delegate ()
            {
                Singleton<SendPacket>.Instance.PLUNDER_BUY_ATK_NUM();
            }
            );
            return Errcode.ERR_PLUNDER_ATK_NUM_NOT_ENOUGH;
        }
        int tPlunderCostSliver = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_MATCH_COST_SLIVER);
        // The match cost scales with level: at level 25 with a config value of 8, the player needs
        // 200 silver.
        int tCostSilver = tUserAttr.GetAttr(AttrType.ATTR_LV) * tPlunderCostSliver;
        if (tUserAttr.GetAttr(AttrType.ATTR_SILVER) < tCostSilver)
        {
            isNeedShowErr = false;
            UserAttrPro tUserAttrPro = new UserAttrPro();
            tUserAttrPro.tId = AttrType.ATTR_SILVER;
            GlobalModule.Instance.IsRequestEnough(tUserAttrPro, tCostSilver);
            return Errcode.ERR_USER_SLIVER_NOT_ENOUGH;
        }
        int tNowSecond = TimeManager.GetEpochSyn();
        int tLastOverAtkTime = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PLUNDER_ATK_CD);
        // ATTR_PLUNDER_ATK_CD holds the epoch second at which the cooldown ends; while the synced
        // clock is earlier than that, the attack is blocked.
        if (tNowSecond < tLastOverAtkTime)
        {
            isNeedShowErr = false;
            int tClearCdCost = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_ATK_CLEAR_COST_GOLD);
            string tStr = LabelDescManager.GetStr("PlunderDataManager_IsCanRefreshEnemy_removecd");
            tStr = string.Format(tStr, tClearCdCost);
            GlobalModule.Instance.ShowTips(tStr, delegate () { Singleton<SendPacket>.Instance.PLUNDER_CLEAR_ATK_CD(); });
            // Besides showing the prompt, this branch sends BUY_ACTION_TRACT_CLICK with a count of
            // 1 each time it is reached, whether or not the player confirms.
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumPlunserCdCleard, 1);
            return Errcode.ERR_PLUNDER_ATK_CD_NOT_REACH;
        }
        return tError;
    }

    /// <summary>
    /// 获取购买攻打次数金额
    /// </summary>
    /// <returns></returns>
    public int GetBuyAtkNumCostGold()
    {
        UserAttr tUserAttr = Singleton<UserDataManager>.Instance.mUserAttr;
        int tHasBuyTimes = tUserAttr.GetAttr(AttrType.ATTR_PLUNDER_HAS_ATK_NUM);
        // The price rises linearly with purchases already made: with 2 bought and a unit price of
        // 20, the next one costs (2+1)*20 = 60 gold.
        int tCost = (tHasBuyTimes + 1) * Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_ATK_NUM_PRICE);
        return tCost;
    }
    /// <summary>
    /// 刷新对手的金额
    /// </summary>
    /// <returns></returns>
    public int GetRefreshEnemyCost()
    {
        int tUserLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        // For example, level 40 with a PLUNDER_MATCH_COST_SLIVER of 10 costs 400.
        return tUserLv * Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_MATCH_COST_SLIVER);
    }
}
