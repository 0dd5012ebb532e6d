/*
 * Confirmation popup for buying one secret-shop item. A StoreGoodsScript tile activates it and
 * calls Init with the shop entry and the tile's own GameObject, and Init fills in the image, name,
 * owned count, description, price and currency icon. GetBuy checks gold or silver, sends
 * SECRET_SHOP_BUY and disables the buy button. When the SECRET_SHOP_BUY reply arrives while the
 * popup is enabled, OnReceive refreshes the originating tile, enables the button again, hides the
 * popup and plays a sound.
 */
using UnityEngine;


public  class StoreBuyManager : MonoBehaviour
{
    public UISprite goodsImg;
    public UILabel goodsName;
    public UILabel goodsNum;
    public UILabel goodsDesc;
    public UILabel buyNum;
    public UISprite moneyImg;
    public UILabel priceLab;
    public GameObject grayBagdBtn;
    public GameObject buyBtn;

    /// <summary>
    /// Both are set by Init and used by OnReceive, so Init has to run before a buy reply arrives.
    /// </summary>
    SecretShopData mStorePro;
    GameObject mStoreGoods;
    // Use this for initialization
	void Start () 
	{
	   UIEventListener.Get(grayBagdBtn).onClick = CloseTips;
	   UIEventListener.Get(buyBtn).onClick = GetBuy;
	}

    #region OnEnable , OnDisable

    void OnEnable()
    {
        // The popup listens only while it is active, and it deactivates itself on the reply, which
        // also ends the subscription.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    #endregion

    #region 消息监听相关
    /// <summary>
    /// 消息监听
    /// </summary>
    /// <param name="opCode"></param>
    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.SECRET_SHOP_BUY:
            {
                Debuger.Log(opCode);
                // The tile is initialised again with the same entry and this popup, so its price
                // and tips marker follow the entry's current tBuyNum.
                mStoreGoods.GetComponent<StoreGoodsScript>().Init(mStorePro, gameObject);
                buyBtn.GetComponent<UIButton>().isEnabled = true;
                // The button is enabled again before the popup hides, so it is ready the next time
                // the popup opens.
                gameObject.SetActive(false);
                AudioManager.Instance.PlayAudio(1000);
            }
                break;
            default:
                break;
        }
    }
    #endregion

    #region 初始化商品Go

    public void Init(SecretShopData storePro, GameObject storeGoods)
    {
        mStorePro = storePro;
        mStoreGoods = storeGoods;
        KitBagAtlasManager.Instance.SetSprite(goodsImg, mStorePro.mSecretShopPro.mRewardGoodPro.mCard.GetImg());

        // The owned count is looked up in the kit bag by the reward card's table type and id.
        int tempOwnNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(storePro.mSecretShopPro.mRewardGoodPro.mCard.GetTableType(), storePro.mSecretShopPro.mRewardGoodPro.mCard.GetId());
        goodsName.text = mStorePro.mSecretShopPro.mRewardGoodPro.mCard.GetName();
        // An NGUI colour tag is the first format argument and the owned count the second.
        goodsNum.text = string.Format(LabelDescManager.GetStr("StoreBuyManager_OwnerNum"), "[00FF00]", tempOwnNum);
        goodsDesc.text = mStorePro.mSecretShopPro.mRewardGoodPro.mCard.GetDesc();
        // The buy count shown is always 1.
        buyNum.text = string.Format(LabelDescManager.GetStr("StoreBuyManager_BuyOne"), 1);

        // Only silver and gold get a currency icon; for any other price type, moneyImg keeps its
        // previous sprite.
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
        // The button is enabled on every Init, in case a previous purchase left it disabled.
        buyBtn.GetComponent<UIButton>().isEnabled = true;
    }

    #endregion

    #region 购买商品
    void GetBuy(GameObject sender)
    {

        // Gold prices are checked with IsGoldEnough and every other price type against the silver
        // attribute; if a check fails, nothing is sent and the button stays enabled.
        if (mStorePro.mSecretShopPro.tPriceType == PriceType.PRICE_TYPE_GOLD)
        {
            if (!GlobalModule.Instance.IsGoldEnough(mStorePro.mSecretShopPro.tPrice))
            {
                return;
            }

        }
        else
        {
            if (!GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, mStorePro.mSecretShopPro.tPrice))
            {
                return;
            }
        }


        Singleton<SendPacket>.Instance.SECRET_SHOP_BUY(mStorePro.mSecretShopPro.tId);
        // Disabling the button until the reply arrives keeps a second click from sending another
        // purchase request.
        buyBtn.GetComponent<UIButton>().isEnabled = false;
    }

    void CloseTips(GameObject sender)
    {
        gameObject.SetActive(false);
    }

    #endregion
}
