/*
 * Keeps the client's main-task, daily-task and item-use-count state, filled from binary server
 * messages and queried for reward badge counts. Each Init method clears its dictionary and then
 * runs the matching Change method. A Change method reads an Int32 count followed by that many
 * records, and it updates existing entries in place or creates new ones, so calling Change alone
 * merges a partial update. Daily-task entries are bound to their definition records from the
 * download data manager when first created. Daily counts are gated by an opening level read from
 * that same configuration.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class TaskDataManager
{
    /// <summary>
    /// Keyed by main-task type, so there is at most one entry per type.
    /// </summary>
    public Dictionary<TaskMainTypeEnum, TaskMainData> mTaskMainDataList = new Dictionary<TaskMainTypeEnum, TaskMainData>();

    /// <summary>
    /// Keyed by daily-task definition id.
    /// </summary>
    public Dictionary<int, TaskDailyData> mTaskDailyDataList = new Dictionary<int, TaskDailyData>();

    /// <summary>
    /// Keyed by action type; TaskDailyData reads tNum from here for item-use progress.
    /// </summary>
    public Dictionary<int, ItemUseNumData> mItemUseNumDataList = new Dictionary<int, ItemUseNumData>();

	/// <summary>
	/// Counts daily tasks whose reward is not yet taken, skipping the time-reward type, and returns
	/// "0" below the opening level. For example, three tasks with one claimed and none of the
	/// skipped type give "2".
	/// </summary>
	public string DailyStringTip
	{
		get
		{
			int showLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TASK_DAILY_OPEN_LV);
			int playerLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
			if (playerLv < showLv) return "0";

			int notComplateCount = 0;
			foreach (KeyValuePair<int,TaskDailyData> kv in mTaskDailyDataList)
			{
				if (kv.Value.mTaskDailyPro.mTaskDailyTypePro.tId == TaskDailyTypeEnum.TASK_DAILY_DAILY_TIME_REWARD)
				{
					continue;
				}

				if (kv.Value.tIsGetReward == 0)
				{
					notComplateCount++;
				}
			}

			string tStr = notComplateCount.ToString();

			return tStr;
		}
	}

    public void InitTaskMainData(BinaryReader br)
    {
        mTaskMainDataList.Clear();

        ChangeTaskMainData(br);
    }

    public void ChangeTaskMainData(BinaryReader br)
    {
        // Each record is four Int32s: type, definition id, can-get flag, got flag.
        int tLen = br.ReadInt32();
        for (int i = 0; i < tLen; i++)
        {
            TaskMainTypeEnum tTaskMainType = (TaskMainTypeEnum)br.ReadInt32();

            TaskMainData tTaskMainData = null;
            if (mTaskMainDataList.ContainsKey(tTaskMainType))
            {
                tTaskMainData = mTaskMainDataList[tTaskMainType];
            }
            else
            {
                tTaskMainData = new TaskMainData();
                tTaskMainData.tType = tTaskMainType;
                mTaskMainDataList[tTaskMainData.tType] = tTaskMainData;
            }

            tTaskMainData.tTaskMainProId = br.ReadInt32();

            tTaskMainData.tIsCanGetReward = br.ReadInt32();
            tTaskMainData.tIsGetReward = br.ReadInt32();
        }
    }

    public void InitTaskDailyData(BinaryReader br)
    {
        mTaskDailyDataList.Clear();

        ChangeTaskDailyData(br);
    }

    public void ChangeTaskDailyData(BinaryReader br)
    {
        int tLen = br.ReadInt32();
        for (int i = 0; i < tLen; i++)
        {
            TaskDailyData tTaskDailyData = null;
            // Record layout: definition id, can-get flag, got flag.
            int tTaskDailyProId = br.ReadInt32();
            if (mTaskDailyDataList.ContainsKey(tTaskDailyProId))
            {
                tTaskDailyData = mTaskDailyDataList[tTaskDailyProId];
            }
            else
            {
                tTaskDailyData = new TaskDailyData();

                // An id with no definition is logged and is not added to the dictionary.
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mTaskDailyProList.ContainsKey(tTaskDailyProId))
                {
                    tTaskDailyData.mTaskDailyPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mTaskDailyProList[tTaskDailyProId];

                    mTaskDailyDataList[tTaskDailyData.mTaskDailyPro.tId] = tTaskDailyData;
                }
                else
                {
                    Debuger.LogError("ChangeTaskDailyData TaskDailyPro not found, taskMainProId = " + tTaskDailyProId);
                }
            }

            tTaskDailyData.tIsCanGetReward = br.ReadInt32();
            tTaskDailyData.tIsGetReward = br.ReadInt32();
        }
    }

    public void InitItemUseNumData(BinaryReader br)
    {
        mItemUseNumDataList.Clear();

        ChangeItemUseNumData(br);
    }

    public void ChangeItemUseNumData(BinaryReader br)
    {
        int tLen = br.ReadInt32();
        for (int i = 0; i < tLen; i++)
        {
            // Record layout: action type, then count; the count replaces the stored value rather
            // than adding to it.
            int tActionType = br.ReadInt32();
            int tNum = br.ReadInt32();

            ItemUseNumData tItemUseNumData = null;
            if (mItemUseNumDataList.ContainsKey(tActionType))
            {
                tItemUseNumData = mItemUseNumDataList[tActionType];
            }
            else
            {
                tItemUseNumData = new ItemUseNumData();
                tItemUseNumData.tActionType = tActionType;
                mItemUseNumDataList[tItemUseNumData.tActionType] = tItemUseNumData;
            }

            tItemUseNumData.tNum = tNum;
        }
    }

    public int GetMainTaskWaitRewardNum()
    {
        int num = 0;
        foreach (TaskMainData tMainTask in mTaskMainDataList.Values)
        {
            if (tMainTask.IsCanGetReward()) { num++; }
        }
        return num;
    }

    /// <summary>
    /// Unlike DailyStringTip, this counts only claimable tasks and includes the time-reward type;
    /// it returns 0 below the opening level.
    /// </summary>
    public int GetDailyTaskWaitRewardNum()
    {
        int num = 0;

        int showLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TASK_DAILY_OPEN_LV);
        int playerLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        if (playerLv < showLv) return 0;

        foreach (TaskDailyData tTaskDaily in mTaskDailyDataList.Values)
        {
            if (tTaskDaily.IsCanGetReward()) { num++; }
        }
        return num;
    }

    /// <summary>
    /// Reads one main-task id and passes it to the guide manager; no task state changes here.
    /// </summary>
    public void InitTaskMainGetRewardMsg(BinaryReader br)
    {
        int taskMainId = br.ReadInt32();

        Singleton<UserDataManager>.Instance.mGuideDataManager.GuideTriggerTaskMain(taskMainId);
    }
}
