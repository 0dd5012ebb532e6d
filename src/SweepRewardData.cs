/*
 * Holds the reward list for one sweep, filled by RewardDataManager.InitSweepData.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 扫荡奖励数据
/// </summary>
public class SweepRewardData
{
    //奖励列表
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
    public SweepRewardData()
    { }
}
