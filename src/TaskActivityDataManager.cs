/*
 * Holds the player's activity-task rows and counts how many are ready to claim.
 * TaskActivityDataInit clears the list and then reuses TaskActivityDataChange. That method updates
 * rows by their pro id, adds new ones, and links each to its config from mTaskActivityProDic.
 * TaskActivity decides display and claim state from its finish counts and claimed flag.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class TaskActivity
{
    public int tTaskActivityProId;
    public TaskActivityPro mTaskActivityPro;
    public int tFinishNum;	// 完成数目
    public int tStartTime;
    public int tEndTime;
    public int tNeedFinishNum;
    public int tIsGetReward;

    /// <summary>
    /// A row stays visible until tIsGetReward is 1.
    /// </summary>
    public bool IsNeedShow()
    {
        if (1 == tIsGetReward)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 表现红色
    /// </summary>
    public bool IsCanGetReward()
    {
        // Claimable when the row is still shown and tFinishNum reaches tNeedFinishNum: 5 of 5 is
        // claimable and 4 of 5 is not. A claimed row never is.
        if (false == IsNeedShow())
        {
            return false;

        }
        if (tFinishNum >= tNeedFinishNum)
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
        if (false == IsNeedShow())
        {
            return 0;

        }
        if (tFinishNum >= tNeedFinishNum)
        {
            return 1;
        }

        return 0;
    }
}

public class TaskActivityDataManager
{
    public List<TaskActivity> mTaskActivityList = new List<TaskActivity>();

    public int GetTaskActivityWaitRewardNum()
    {
        int num = 0;
        foreach (TaskActivity db in mTaskActivityList)
        {
            if (db.IsCanGetReward())
            {
                ++num;
            }
        }
        return num;
    }
    #region 活动任务更新数据
    public void TaskActivityDataInit(BinaryReader br)
    {
        mTaskActivityList.Clear();
        TaskActivityDataChange(br);
    }
    /// <summary>
    /// 任务活动更新数据
    /// </summary>
    /// <param name="br"></param>
    public void TaskActivityDataChange(BinaryReader br)
    {
        // Each row is six ints in fixed order. Rows absent from the packet are left as they were,
        // so this call merges rather than replaces.
        int tTaskActivityCount = br.ReadInt32();

        for (int i = 0; i < tTaskActivityCount; i++)
        {
            int proId = br.ReadInt32();
            int tFinishNum = br.ReadInt32();
            int tStartTime = br.ReadInt32();
            int tEndTime = br.ReadInt32();
            int tNeedFinishNum = br.ReadInt32();
            int tIsGetReward = br.ReadInt32(); 
            
            // Rows are matched by pro id, so a repeated id updates the existing row instead of
            // adding a second one.
            TaskActivity tTaskActivity = mTaskActivityList.Find(o => o.tTaskActivityProId == proId);
            if (null == tTaskActivity)
            {
                tTaskActivity = new TaskActivity();
                mTaskActivityList.Add(tTaskActivity);
            }
            
            tTaskActivity.tTaskActivityProId = proId;
            tTaskActivity.tFinishNum = tFinishNum;
            tTaskActivity.tStartTime = tStartTime;
            tTaskActivity.tEndTime = tEndTime;
            tTaskActivity.tNeedFinishNum = tNeedFinishNum;
            tTaskActivity.tIsGetReward = tIsGetReward;

            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mTaskActivityProDic.ContainsKey(tTaskActivity.tTaskActivityProId))
            {
                tTaskActivity.mTaskActivityPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mTaskActivityProDic[tTaskActivity.tTaskActivityProId];
            }
            else
            {
                Debug.LogError("TaskActivityDataChange taskActvitypro not found, proId = " + tTaskActivity.tTaskActivityProId);
                // A row with an unknown pro id is removed, whether it was just added or was
                // already in the list.
                mTaskActivityList.Remove(tTaskActivity);
            }
        }
    }

    #endregion
}
