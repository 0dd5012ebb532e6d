/// <summary>
/// Each class wraps one sign-in or VIP sign-in table row and works out its state by comparing the
/// row id with the user's current id. Earlier rows count as claimed and later ones as locked. The
/// current row is claimed or available depending on the claim attribute for daily rows, or on
/// mVipSignStatusEnum for VIP rows.
/// </summary>
public class SignInShowData 
{ //签到数据
    public SignInPro mSignInPro;//签到领取的物品数据表

	//获取签到物品的状态
    public SignInStatusEnum GetSignInStatusEnum()
    {
        int  signInProId = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SIGN_IN_ID);
        if (mSignInPro.tId < signInProId)//已经完成
        {
            return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
        }
        else if (mSignInPro.tId > signInProId)//未开始
        { 
            return SignInStatusEnum.SIGN_IN_STATUS_CAN_NOT_GET; 
        }
        // Only a flag of exactly 1 marks the current row as claimed; any other value leaves it
        // available.
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_GET_SIGN_IN_REWARD) == 1)//已经完成
        {
            return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
        }
        return SignInStatusEnum.SIGN_IN_STATUS_NOW;
    }
}


public class VipSignInShowData
{ //vip签到数据
    public VipSignPro mVipSignInPro;

	//vip签到状态
    public SignInStatusEnum GetVipSignInStatusEnum()
    {
        int vipSignInProId = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_SIGN_IN_ID);
        if (mVipSignInPro.tId < vipSignInProId)
        {
            //已经完成
            return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
        }
        else if (mVipSignInPro.tId > vipSignInProId)
        {
            return SignInStatusEnum.SIGN_IN_STATUS_CAN_NOT_GET;
        }
        // For the current VIP row only HasGetReward counts as claimed; every other status value
        // makes it available.
        if (Singleton<UserDataManager>.Instance.mSignInDataManager.mVipSignStatusEnum == VipSignStatusEnum.VipSignStatusEnumHasGetReward)
        {
            //已经完成
            return SignInStatusEnum.SIGN_IN_STATUS_HAS_GET;
        }
        return SignInStatusEnum.SIGN_IN_STATUS_NOW;
    }
}
public class SignInGetRewardMsg
{ //签到奖励信息
    public int mSignInProId;
    public SignInPro mSignInPro;
}
