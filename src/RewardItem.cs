using UnityEngine;

/// <summary>
/// One reward: its icon, its name and "x" + its count.
/// </summary>
public class RewardItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel nameLabel;
    public UILabel numLabel;

    public void Init(RewardGoodPro rewardGoodPro)
    {
        KitBagAtlasManager.Instance.SetSprite(icon, rewardGoodPro.mCard.GetImg());
        nameLabel.text = rewardGoodPro.mCard.GetName();
        numLabel.text = "x" + rewardGoodPro.mRewardNum;
    }
}
