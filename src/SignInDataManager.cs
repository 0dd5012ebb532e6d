/*
 * Derives daily and VIP sign-in progress from user attributes and a VIP sign status read from the
 * server, and builds the row lists for both sign-in screens. ATTR_SIGN_IN_ID holds the current
 * sign-in table id, and ATTR_IS_GET_SIGN_IN_REWARD holds whether it was claimed. The VIP side uses
 * ATTR_VIP_SIGN_IN_ID together with mVipSignStatusEnum, set by InitVipSignStatus. Both list
 * builders run the daily refresh before reading the tables.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class SignInDataManager
{
    public VipSignStatusEnum mVipSignStatusEnum;

    public SignInGetRewardMsg mSignInGetRewardMsg = new SignInGetRewardMsg();

    /// <summary>
    /// 得到已经领取的奖励
    /// </summary>
    public int GetHasGetRewardNum()
    {
        int signInId = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SIGN_IN_ID);
        int signInStatus = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD);
        // Claimed count example: with current id 3, a claimed flag of 1 gives 3 and any other flag
        // gives 2.
        if (1 == signInStatus)
        {
            return signInId;
        }
        return signInId - 1;
    }



    /// <summary>
    /// 得到已经领取的Vip奖励
    /// </summary>
    public int GetHasGetVipRewardNum()
    {
        int signInId = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_SIGN_IN_ID);
        // A pending VIP reward means the current VIP id is not yet claimed, so one is subtracted.
        if (0 == Singleton<UserDataManager>.Instance.mSignInDataManager.GetVipWaitOpenNum())
        {
            return signInId;
        }
        return signInId - 1;
    }

    public void SetSignInGetRewardMsg(BinaryReader br)
    {
        mSignInGetRewardMsg.mSignInProId = br.ReadInt32();
        DownLoadDataManger dataManager = Singleton<UserDataManager>.Instance.downLoadDataManager;
        if (!dataManager.mSignInProList.ContainsKey(mSignInGetRewardMsg.mSignInProId))
        {
            Debuger.LogError("SetSignInGetRewardMsg signinproid err, id = " + mSignInGetRewardMsg.mSignInProId);
            // An unknown id returns early. mSignInProId already holds the new id, while mSignInPro
            // keeps its previous value.
            return;
        }
        mSignInGetRewardMsg.mSignInPro = dataManager.mSignInProList[mSignInGetRewardMsg.mSignInProId];
    }
    /// <summary>
    /// 得到每日签到表现的列表
    /// </summary>
    public List<SignInShowData> GetSignInShowDataList()
    {
        Singleton<UserDataManager>.Instance.mDailyRefreshManager.DaiyRefresh();
        List<SignInShowData> signInShowDataList = new List<SignInShowData>();
        Dictionary<int, SignInPro> dic = Singleton<UserDataManager>.Instance.downLoadDataManager.mSignInProList;
        // Rows only wrap table entries. Each row's state is computed on request by SignInShowData.
        foreach (SignInPro signIn in dic.Values)
        {
            SignInShowData signIndata = new SignInShowData();
            signIndata.mSignInPro = signIn;
            signInShowDataList.Add(signIndata);
        }
        return signInShowDataList;
    }
    /// <summary>
    /// 得到Vip每日签到表现的列表
    /// </summary>
    public List<VipSignInShowData> GetVipSignInShowDataList()
    {
        Singleton<UserDataManager>.Instance.mDailyRefreshManager.DaiyRefresh();
        List<VipSignInShowData> signInShowDataList = new List<VipSignInShowData>();
        Dictionary<int, VipSignPro> dic = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipSignProDic;
        foreach (VipSignPro signIn in dic.Values)
        {
            VipSignInShowData vipsignIndata = new VipSignInShowData();
            vipsignIndata.mVipSignInPro = signIn;
            signInShowDataList.Add(vipsignIndata);
        }
        return signInShowDataList;
    }




    /// <summary>
    /// 得到签到状态
    /// </summary>
    public SignInStatusEnum GetSignInStatusEnum()
    {
        int signInId = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SIGN_IN_ID);
        // The indexer requires the current id to exist in mSignInProList, otherwise
        // KeyNotFoundException is thrown.
        SignInPro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mSignInProList[signInId];
        if (pro.tId < signInId)
        {
            return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
        }
        if (pro.tId > signInId)
        {
            return SignInStatusEnum.SIGN_IN_STATUS_CAN_NOT_GET;
        }

        int signInStatus = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD);
        if (1 == signInStatus)
        {
            return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
        }

        return SignInStatusEnum.SIGN_IN_STATUS_NOW;
    }
    /// <summary>
    /// 得到签到 领取的奖励
    /// </summary>
    public int GetWaitOpenNum()
    {
        // Returns 1 only while the current reward is available and unclaimed, so the result can
        // serve as a pending count.
        if (SignInStatusEnum.SIGN_IN_STATUS_NOW == GetSignInStatusEnum())
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 得到Vip签到 领取的奖励
    /// </summary>
    public int GetVipWaitOpenNum()
    {
        // VIP level 0 or below never has a pending VIP reward, whatever status is stored.
        if (0 >= Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV))
        {
            return 0;
        }
        if (VipSignStatusEnum.VipSignStatusEnumWaitGetReward == mVipSignStatusEnum)
        {
            return 1;
        }
        return 0;
    }

    public void InitVipSignStatus(BinaryReader br)
    {
        // The Int32 is cast straight to the enum, with no range check.
        mVipSignStatusEnum = (VipSignStatusEnum)br.ReadInt32();
    }
}
