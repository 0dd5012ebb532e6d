/*
 * Tracks one daily task's reward flags against its definition record. It answers whether the task
 * is still shown and whether its reward can be claimed, and formats progress as a current/target
 * string. Progress is read at call time, chosen by task type, from the user's attribute counters
 * or from the task and gold-exchange managers. A claim goes out as a packet carrying the
 * definition id.
 */
using UnityEngine;

public class TaskDailyData
{
    /// <summary>
    /// Definition record; its tId and task type drive the packet sent and the progress lookup.
    /// </summary>
    public TaskDailyPro mTaskDailyPro;

    /// <summary>
    /// Flags where 1 means true and any other value counts as false.
    /// </summary>
    public int tIsCanGetReward;
    public int tIsGetReward;

    private int mMaxNum;
    private int mNowNum;

    public TaskDailyData()
    {
    }

	public bool IsNeedShow()
	{
		if (tIsGetReward == 1) return false;
		return true;
	}

	public bool IsCanGetReward()
	{
		if (!IsNeedShow()) return false;
		if (tIsCanGetReward == 1)	return true;
		return false;
	}

	/// <summary>
	/// Integer form of IsCanGetReward: 1 only when the reward is unclaimed and claimable, otherwise
	/// 0.
	/// </summary>
	public int GetIsCanGetRewardInt()
	{
		if (!IsNeedShow()) return 0;
		if (tIsCanGetReward == 1)	return 1;
		return 0;
	}


    public void SendGetRewardPack()
    {
        Singleton<SendPacket>.Instance.TASK_DAILY_GET_REWARD(mTaskDailyPro.tId);
    }

    /// <summary>
    /// Sets the target and current counts by task type, then formats them; an unmatched type yields
    /// (0/0).
    /// </summary>
    public string GetProcessStr()
    {
        mMaxNum = 0;
        mNowNum = 0;

        UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;

        switch (mTaskDailyPro.mTaskDailyTypePro.tId)
        {
            case TaskDailyTypeEnum.TASK_DAILY_ELITE_WIN:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_ELITE_WIN_NUM);
                break;
            case TaskDailyTypeEnum.TASK_DAILY_ARENA_ATK:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_ARENA_ATK_NUM);           
                break;
            case TaskDailyTypeEnum.TASK_DAILY_PLUNDER_ATK:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_PLUNDER_ATK_NUM); 
                break;
            case TaskDailyTypeEnum.TASK_DAILY_EQUIP_LV_UP:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_EQUIP_LV_UP_NUM); 
                break;

			case TaskDailyTypeEnum.TASK_DAILY_BUILD_LV_UP:
				mMaxNum = mTaskDailyPro.tValue[0];
				mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_BUILD_LV_UP_NUM); 
				break;

            case TaskDailyTypeEnum.TASK_DAILY_ACTIVITY_JOIN:
                mMaxNum = mTaskDailyPro.tValue[0];
                mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_ACTIVITY_JOIN_NUM); 
                break;
            case TaskDailyTypeEnum.TASK_DAILY_KIT_BAG_ITEM_USE:
                // Here tValue[0] is an item-use action key and tValue[1] is the target; a key with
                // no entry leaves the count at 0.
                mMaxNum = mTaskDailyPro.tValue[1];
                int kitBagItemUseNum = mTaskDailyPro.tValue[0];
                if (Singleton<UserDataManager>.Instance.mTaskDataManager.mItemUseNumDataList.ContainsKey(kitBagItemUseNum))
                {
                    mNowNum = Singleton<UserDataManager>.Instance.mTaskDataManager.mItemUseNumDataList[kitBagItemUseNum].tNum;
                }
                break;

			case TaskDailyTypeEnum.TASK_DAILY_ITEM_BOX_USE_NUM:
				mMaxNum = mTaskDailyPro.tValue[0];
				mNowNum = userAttr.GetAttr(AttrType.ATTR_DAILY_ITEM_BOX_USE_NUM); 
				break;

			case TaskDailyTypeEnum.TASK_DAILY_DAILY_TIME_REWARD:
				mMaxNum = 1;
				mNowNum = 0; 
				break;
			case TaskDailyTypeEnum.TASK_DAILY_GATE_WIN_NUM:
				mMaxNum = mTaskDailyPro.tValue[0];
				mNowNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_DAILY_GATE_WIN_NUM); 
				break;
            case TaskDailyTypeEnum.TASK_DAILY_GOLD_EXCHANGE:
                // tValue[0] is a key into the gold exchange records, and that record's buy count
                // is the progress.
                mMaxNum = mTaskDailyPro.tValue[1];
                int dropId = mTaskDailyPro.tValue[0];

                mNowNum = Singleton<UserDataManager>.Instance.mGoldExchangeDataManager.mGoldExchangeDataDic[dropId].tBuyNum; 
               
                break;
        }

        // D format prints plain integers, so 3 of 5 becomes (3/5).
        string tStr = "({0:D}/{1:D})";
        tStr = string.Format(tStr, mNowNum, mMaxNum);

        return tStr;
    }


}
