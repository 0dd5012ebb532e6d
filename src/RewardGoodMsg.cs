using System.Collections.Generic;

/// <summary>
/// The rewards of a won battle, as the win screen lists them.
/// </summary>
public class RewardGoodMsg
{
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
}
