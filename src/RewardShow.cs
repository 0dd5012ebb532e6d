using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The rewards a fight can give, on the fight confirmation popup.
/// </summary>
public class RewardShow : RewardGoodList
{
    /// <summary>
    /// A fight against another player shows no reward list.
    /// </summary>
    public void Init()
    {
        Init(new List<RewardGoodPro>());
    }

    public void Init(ElitePro elitePro)
    {
        Init(elitePro.mRewardGoodList);
    }

    public void Init(GatePro gatePro)
    {
        Init(gatePro.mRewardGoodList);
    }

    /// <summary>
    /// The arena reward depends on the result, so none is listed before the fight.
    /// </summary>
    public void InitArena()
    {
        Init();
    }
}
