/*
 * Shows one reward or cost good as an icon with a count, plus a coloured background when the good
 * is a hero. The two-argument Init also shows the player's owned amount against the required one.
 */
using UnityEngine;

public class GoodsExchangeItem : ItemBase {
    private UISprite sprite;
    private UILabel countLabel;
    public GameObject heroBk;

    /// <summary>
    /// The sprite and label are looked up on this object and its children only if they are not
    /// already set.
    /// </summary>
    private void Awake()
    {
        if (sprite == null)
        {
            sprite = GetComponent<UISprite>();
        }
        if (countLabel == null)
        {
            countLabel = GetComponentInChildren<UILabel>();
        }
    }

    public void Init(RewardGoodPro rewardGoodPro, bool isLift)
    {
        Init(rewardGoodPro);
        // Runs after the plain Init and replaces its count text. Owning 3 of 5 shows 3/ followed
        // by a red 5, while owning 7 of 5 shows 7/5 with no colour.
        if (countLabel != null)
        {
            if(rewardGoodPro.mRewardNum >Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(rewardGoodPro.mCard))
            {
                countLabel.text = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(rewardGoodPro.mCard).ToString()+"/[FF0000]"+rewardGoodPro.mRewardNum.ToString();
            }
            else
            {
                countLabel.text = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(rewardGoodPro.mCard).ToString()+"/"+rewardGoodPro.mRewardNum.ToString();
            }
        }
    }

    public void Init(RewardGoodPro rewardGoodPro)
    {
        KitBagAtlasManager.Instance.SetSprite(sprite, rewardGoodPro.mCard.GetImg());
        if (countLabel != null)
        {
            countLabel.text = rewardGoodPro.mRewardNum.ToString();
        }
        // Hero cards get their colour background image; for every other type the background is
        // hidden.
        if (rewardGoodPro.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            UISprite bkSprite = heroBk.GetComponent<UISprite>();
            KitBagAtlasManager.Instance.SetSprite(bkSprite, ((HeroPro)rewardGoodPro.mCard).tColorTypeImg);
            countLabel.text = rewardGoodPro.mRewardNum.ToString();
            heroBk.SetActive(true);
        }
        else
        {
            heroBk.SetActive(false);
        }
        this.InitBase(rewardGoodPro.mCard);
    }
}
