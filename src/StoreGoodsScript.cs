/*
 * One item tile in a shop list, filled either from a practice-tower shop entry or from a
 * secret-shop entry. mStoreGoodsTyps records which public Init ran last and decides what a click
 * on the tile does. Both public Init overloads fill the image, name and count through the private
 * Init(RewardGoodPro). Clicking a practice item opens the buy-confirm popup, and clicking a
 * secret-shop item opens the shared StoreBuyManager popup unless the tips marker is showing.
 */
using UnityEngine;
using Kit.IO;

public  class StoreGoodsScript : MonoBehaviour
{
    public UISprite goodsImg;
    public UILabel nameLab;
    public UILabel numLab;
    public UISprite moneyImg;
    public UILabel priceLab;
    public GameObject tips;

    /// <summary>
    /// Set by each public Init; GetBuy switches on it.
    /// </summary>
    public StoreGoodsType mStoreGoodsTyps;
    GameObject mBuyTips;
    SecretShopData mStorePro;
    PracticeTowerShopPro mPracticeTowerShopPro;
    // Use this for initialization
    void Start()
    {
        // The whole tile is the click target.
        UIEventListener.Get(gameObject).onClick = GetBuy;
    }


    public void Init(PracticeTowerShopPro mPracticeTowerShopPro)   //屬性丹初始化
    {
        this.mPracticeTowerShopPro = mPracticeTowerShopPro;
        mStoreGoodsTyps = StoreGoodsType.PracticeShop;
        // Only the first reward in the practice entry's reward list is shown.
        Init(mPracticeTowerShopPro.mRuleRewardPro.mRewardGoodProList[0]);


        // The currency icon is the hero-soul attribute's image, and the price is the entry's
        // tCostHeroSoul.
        KitBagAtlasManager.Instance.SetSprite(moneyImg, Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList[AttrType.ATTR_HERO_SOUL].GetImg());
        priceLab.text = mPracticeTowerShopPro.tCostHeroSoul.ToString();
        tips.SetActive(false);
    }
    private void Init(RewardGoodPro mRewardGoodPro)
    {
        KitBagAtlasManager.Instance.SetSprite(goodsImg, mRewardGoodPro.mCard.GetImg());
        nameLab.text = mRewardGoodPro.mCard.GetName();
        // The count is shown as "X" plus the reward number, e.g. 5 gives "X5".
        numLab.text = "X" + mRewardGoodPro.mRewardNum;
    }
    /// <summary>
    /// 神秘商店
    /// </summary>
    /// <param name="storePro"></param>
    public void Init(SecretShopData storePro, GameObject buyTips)
    {
        mStorePro = storePro;
        mBuyTips = buyTips;
        mStoreGoodsTyps = StoreGoodsType.SecretShop;
        Init(storePro.mSecretShopPro.mRewardGoodPro);

        switch (mStorePro.mSecretShopPro.tPriceType)
        {
            case PriceType.PRICE_TYPE_SLIVER:
                moneyImg.spriteName = "biaozi001";
                break;
            case PriceType.PRICE_TYPE_GOLD:
                moneyImg.spriteName = "yuanbao";
                break;
            default:
                break;
        }
        priceLab.text = mStorePro.mSecretShopPro.tPrice.ToString();
        // The tips marker is shown once tBuyNum is above 0, and while it is shown, GetBuy ignores
        // clicks on this secret-shop tile.
        if (mStorePro.tBuyNum > 0)
        {
            tips.SetActive(true);
        }
        else
        {
            tips.SetActive(false);
        }
    }

    void GetBuy(GameObject sender)
    {
        switch (mStoreGoodsTyps)
        {
            case StoreGoodsType.PracticeShop:
                // Practice items open the buy-confirm popup, whose BuyManager receives the
                // practice entry.
                PopViewManager.CreatePopPanel(PopViewEnum.Lobby_BuyEnsurePanel).GetComponent<BuyManager>().Init(mPracticeTowerShopPro);
                break;
            case StoreGoodsType.SecretShop:
                if (!tips.activeSelf)
                {
                    mBuyTips.SetActive(true);
                    // The tile passes its own object, so the popup can refresh this tile after a
                    // successful purchase.
                    mBuyTips.GetComponent<StoreBuyManager>().Init(mStorePro, gameObject);
                    AudioManager.Instance.PlayAudio(1007);
                }
                break;
        }
    }
}
