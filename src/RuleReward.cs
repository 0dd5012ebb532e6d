using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 一对一随机奖励
/// </summary>
public class RuleOneToOneReward
{
    /// <summary>
    /// Holds the reward both resolved and as table type, id and count, alongside its tRate.
    /// </summary>
    public RewardGoodPro mRewardGoodPro;
    public int tRate;
    public RewardGoodsBasePro mRewardGoodsBasePro;
}


/// <summary>
/// 一对一随机规则
/// </summary>
public class RuleOneToOnePro
{
    public int tId;
    /// <summary>
    /// 所有奖励内容
    /// </summary>
    public List<RuleOneToOneReward> mRuleOneToOneRewardList = new List<RuleOneToOneReward>();
    /// <summary>
    /// 临时数据
    /// </summary>
    public List<RuleOneToOneReward> mTempRuleOneToOneRewardList = new List<RuleOneToOneReward>();
}

/// <summary>
/// 多对一随机奖励规则
/// </summary>
public class RuleMuliToOnePro
{
    /// <summary>
    /// The full pool of candidates; only some of them are drawn.
    /// </summary>
    public int tId;
    /// <summary>
    /// 所有奖励内容，其中随机出其中N个
    /// </summary>
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
}

/// <summary>
/// 总的奖励
/// </summary>
public class RuleRewardPro
{
    /// <summary>
    /// Combines rewards generated at random with fixed ones, each kept in its own list.
    /// </summary>
    public int tId;
    /// <summary>
    /// 随机生成，实际的奖励
    /// </summary>
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
    /// <summary>
    /// 确定的奖励，实际的奖励
    /// </summary>
    public List<RewardGoodsBasePro> mRewardGoodsBaseProList = new List<RewardGoodsBasePro>();
}
