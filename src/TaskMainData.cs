/// <summary>
/// 主线任务数据
/// </summary>
public class TaskMainData
{
    public TaskMainTypeEnum tType;	
    public int tTaskMainProId;	
    public int tIsCanGetReward;
    /// <summary>
    /// 改活动是否已经领取
    /// </summary>
    public int tIsGetReward;

    /// <summary>
    /// Looks the id up in mTaskMainProList; on a miss it logs and returns null, so callers must
    /// check the result.
    /// </summary>
    public TaskMainPro GetTaskMainPro()
    {
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mTaskMainProList.ContainsKey(tTaskMainProId))
        {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.mTaskMainProList[tTaskMainProId];
        }
        Debuger.LogError("GetTaskMainPro TaskMainPro not found, TaskMainProId = " + tTaskMainProId);
        return null;
    }

    /// <summary>
    /// A claimed flag of 1 wins over the ready flag; otherwise the task is claimable only when
    /// tIsCanGetReward is 1.
    /// </summary>
    public bool IsCanGetReward()
    {
        if (1 == tIsGetReward)
        {
            return false;
        }

        if (1 == tIsCanGetReward)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same rule as IsCanGetReward, returned as 1 or 0.
    /// </summary>
    public int GetIsCanGetRewardInt()
    {
        if (1 == tIsGetReward)
        {
            return 0;
        }

        if (1 == tIsCanGetReward)
        {
            return 1;
        }
        return 0;
    }
}
