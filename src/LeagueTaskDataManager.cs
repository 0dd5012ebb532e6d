using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds the league tasks, filled from LEAGUE_TASK_INIT (whole list) and LEAGUE_TASK_CHANGE
/// (changed entries only).
/// </summary>
public class LeagueTaskDataManager
{
    public List<LeagueTaskData> mLeagueTaskDataList = new List<LeagueTaskData>();

    public void InitLeagueTaskData(BinaryReader br)
    {
        mLeagueTaskDataList.Clear();

        ChangeLeagueTaskData(br);
    }

    /// <summary>
    /// Each entry is read as task id, progress, can-claim flag, claimed flag. All four are read
    /// even for an unknown id so the stream stays aligned.
    /// </summary>
    public void ChangeLeagueTaskData(BinaryReader br)
    {
        Dictionary<int, LeagueTaskPro> proDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueTaskProDic;
        int tLen = br.ReadInt32();
        for (int i = 0; i < tLen; i++)
        {
            int proId = br.ReadInt32();
            int nowNum = br.ReadInt32();
            int isCanGetReward = br.ReadInt32();
            int isGetReward = br.ReadInt32();

            LeagueTaskData data = mLeagueTaskDataList.Find(o => o.mLeagueTaskPro.tId == proId);
            if (data == null)
            {
                if (!proDic.ContainsKey(proId))
                {
                    Debuger.LogError("ChangeLeagueTaskData LeagueTaskPro not found, proId = " + proId);
                    continue;
                }
                data = new LeagueTaskData();
                data.mLeagueTaskPro = proDic[proId];
                mLeagueTaskDataList.Add(data);
            }
            data.tNowNum = nowNum;
            data.tIsCanGetReward = isCanGetReward;
            data.tIsGetReward = isGetReward;
        }
    }

    /// <summary>
    /// Number of tasks whose reward can be claimed now (the badge on the guild buttons).
    /// </summary>
    public int GetDailyTaskWaitRewardNum()
    {
        int num = 0;
        foreach (LeagueTaskData data in mLeagueTaskDataList)
        {
            if (data.IsCanGetReward()) { num++; }
        }
        return num;
    }
}
