using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Result panel of the arena and activity fights: one line per reward, "name +count".
/// </summary>
public class SettleArenaOrAcitvity : MonoBehaviour
{
    public UILabel rewardLabel;

    public void Init(List<RewardGoodPro> rewardGoodProList)
    {
        List<string> lines = new List<string>();
        foreach (RewardGoodPro reward in rewardGoodProList)
        {
            lines.Add(reward.mCard.GetName() + " +" + reward.mRewardNum);
        }
        rewardLabel.text = string.Join("\n", lines.ToArray());
    }
}
