/*
 * Decides whether the five-star review prompt and its reward apply, using one cooldown value plus
 * downloaded config. GetFiveStarRewardStatus maps tFiveStarGetRewardCd to a status. CanGetReward
 * allows a claim only in the countdown status, once GetCount reaches zero or below.
 * GetRuleRewardPro and GetOpenUrl read the reward id and the store link from the config tables,
 * and the link is chosen by publishing channel and, for one channel, by the device platform.
 */
using UnityEngine;
public class FiveStarRewardDataManager
{
    /// <summary>
    /// A value of 0 means not yet triggered, a positive value is a time passed to
    /// TimeManager.GetFitureSyn, and a negative value falls into the already-claimed status.
    /// </summary>
    public int tFiveStarGetRewardCd;


    public int GetCount()
    {
        // Returns TimeManager.GetFitureSyn of the stored cooldown; CanGetReward treats a result of
        // zero or less as elapsed.
        return TimeManager.GetFitureSyn(tFiveStarGetRewardCd);
    }

    //判定是否需要显示前去好评
    public bool IsNeedShowFiveStar()
    {
        int isNeedShow = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_FIVE_STAR_IS_NEED_SHOW);
        // Only the config value 1 enables the prompt; any other value hides it.
        return isNeedShow == 1 ? true : false;
    }

    //判定是否可以领取奖励
    public bool CanGetReward()
    {
        FiveStarRewardStatus fiveStarRewardStatus = GetFiveStarRewardStatus();
        switch (fiveStarRewardStatus)
        {
            // The claimed and not-triggered states never allow a claim. The countdown state allows
            // it only once GetCount is zero or less.
            case FiveStarRewardStatus.FiveStarRewardStatusHasGetReward: return false;
            case FiveStarRewardStatus.FiveStarRewardStatusNotKick: return false;
            case FiveStarRewardStatus.FiveStarRewardStatusCountDown: if (GetCount() <= 0)  return true; break;
        }
        return false;
    }

    //获取当前的状态
    public FiveStarRewardStatus GetFiveStarRewardStatus()
    {
        // Starts as HasGetReward so that any negative cooldown reports as already claimed.
        // Example: a cooldown of 0 gives NotKick, 500 gives CountDown, and -1 gives HasGetReward.
        FiveStarRewardStatus fiveStarRewardStatus = FiveStarRewardStatus.FiveStarRewardStatusHasGetReward;
        if (tFiveStarGetRewardCd == 0)
        {
            fiveStarRewardStatus = FiveStarRewardStatus.FiveStarRewardStatusNotKick;
        }
        else if (tFiveStarGetRewardCd > 0)
        {
            fiveStarRewardStatus = FiveStarRewardStatus.FiveStarRewardStatusCountDown;
        }
        return fiveStarRewardStatus;
    }

    //获取奖励
    public RuleRewardPro GetRuleRewardPro()
    {
        int id = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_FIVE_STAR_REWARD_ID);
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(id))
			return Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[id];
        Debug.LogError("GetRuleRewardPro rewardId not found, rewardId = " + id);
        return Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[id];
    }

    //去应用市场网址
    public string GetOpenUrl()
    {
		// The iOS link is the default, kept by channels whose case leaves url unchanged, such as
		// PlatEnumBase and unlisted channels (which also log).
		string url = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_IOS);
		PlatEnum platEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
		switch (platEnum)
		{
            case PlatEnum.PlatEnumBase: break;
            case PlatEnum.PlatEnumTStore: 
                if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumTStore)
                {
                    url = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_TSTORE);
                }
                break;
			case PlatEnum.PlatEnumHGGooglePlay:
			url = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_HG);
			break;
			case PlatEnum.PlatEnumHGIOS:
			url = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_IOS);
			break;
			case PlatEnum.PlatEnumPelranex:
                // For the Pelranex channel the link depends on the device. Android picks a Google
                // Play link by the mMyRuntimePlatform subtype, iPhone uses the iOS link, and other
                // platforms log and keep the default. An Android subtype not listed also keeps the
                // default.
                switch (Application.platform)
                {
		   		    case RuntimePlatform.Android:{
                       if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumPelranex)
					   {
						   switch (GlobalModule.Instance.mPlatDataManager.mMyRuntimePlatform)
						   {
       						case MyRuntimePlatform.RuntimePlatformAndroidYzzg: 
		   		    	 		url = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER);
								break;
           		 			case MyRuntimePlatform.RuntimePlatformAndroidZgxc:
		   		    	 		url = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZHAN_GUO_XIN_CHANG);
			       		    	break;
							case MyRuntimePlatform.RuntimePlatformAndroidZgxcTgjq:
				   				url = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZGXC_TGJQ);
								break;
							case MyRuntimePlatform.RuntimePlatformAndroidZgfy:
								url = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_GOOGLE_PLAYER_ZGFY);
								break;
						 }
					   }
                       break;
                      }
                      case RuntimePlatform.IPhonePlayer:
                              url = Singleton<UserDataManager>.Instance.downLoadDataManager.GetStrProValue(StrProEnum.STR_PRO_FIVE_STAR_URL_IOS);
                      break;    
                      default: Debug.LogError("GetOpenUrl platform err, platform = " + Application.platform); break;
                }
                break;    
            default: Debug.LogError("GetOpenUrl platerr, plat = " + platEnum); break;
		}
        Debuger.Log(url);
		return url;
    }


}
