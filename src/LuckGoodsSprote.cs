/*
 * Shows one lucky-box reward slot: the item's icon and a count label.
 */
using UnityEngine;

public class LuckGoodsSprote : MonoBehaviour {

    public UILabel numLab;
    UISprite mSprite;

    RewardGoodPro mRewardPro;




    public void Init(RewardGoodPro RewardPro)
    {
        mRewardPro = RewardPro;

        // The sprite is looked up once and reused on later Init calls.
        if (mSprite == null)
        {
            mSprite = this.GetComponent<UISprite>();
        }
        
        // Counts of 10000 or more are divided by 10000 with truncation and given a localized
        // suffix, so 25000 shows 2 followed by that suffix.
        if (mRewardPro.mRewardNum >= 10000)
        {
            numLab.text = (mRewardPro.mRewardNum / 10000).ToString() + LabelDescManager.GetStr("LuckGoodsSprote_Init_numLab");
        }
        else
        {
            numLab.text = mRewardPro.mRewardNum.ToString();
        }

        KitBagAtlasManager.Instance.SetSprite(mSprite, mRewardPro.mCard.GetImg());
    }

   
}
