/*
 * Shows one gift item for the destiny panel. InitGift fills the icon, name, owned count, affection
 * bonus and price from a ShopPro. The buy button uses an owned item through DestinyManager, or,
 * when none is owned, offers the shop purchase panel. RefreshNum rereads the owned count after
 * changes.
 */
using UnityEngine;

public class DestinyGift : MonoBehaviour
{
    public ShopPro shopPro;

    public UISprite pic;
    public UILabel name;
    public UILabel num;
    public UILabel pow;
    public UILabel yuanbao;
    public GameObject buyBtn;


    int itemNum;
    public int loveNum;

    void Start()
    {
        UIEventListener.Get(buyBtn).onClick = OnBuyBtn;
    }

    public void InitGift(ShopPro shopPro)
    {
        this.shopPro = shopPro;
        ShopShowData data = Singleton<UserDataManager>.Instance.mShopDataManager.CreateShopShowData(shopPro);
       
        int goodsId = shopPro.tId;

        ItemBase base1 = pic.GetComponent<ItemBase>();
        if (base1 == null)
            base1 = pic.gameObject.AddComponent<ItemBase>();

        KitBagAtlasManager.Instance.SetSprite(pic, data.mImg);
        name.text = data.mName;

        // The owned count is looked up by shopPro.tId in the normal item table; OnBuyBtn and
        // RefreshNum depend on this value.
        itemNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(TableType.TABLE_TYPE_NORMA_ITEM, goodsId);

        RewardGoodPro itemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(data.mShopPro.tTableType, data.mShopPro.tGoodsId, 1, true);
        ItemPro item1 = itemPro.mCard as ItemPro;

        // The affection bonus is the tValue1 of the item's rule, so 20 shows as "+20". Goods that
        // are not items leave these labels unset and log an error.
        if (item1 != null)
        {

            num.text = itemNum.ToString();
            loveNum = Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleSpecialProDic[item1.tRuleId].tValue1;
            pow.text ="+" + loveNum.ToString();
            yuanbao.text = shopPro.tPrice.ToString();

            base1.InitBase(item1);
           
        }
        else
        {
            Debug.LogError("缘分商品不是道具，类型错误");
        }
        
        
    }

    void OnBuyBtn(GameObject btn)
    {

        // With no item owned, the tip's callback ShowShop opens the buy panel instead of using a
        // gift.
        if (itemNum < 1)
        {
            GlobalModule.Instance.ShowTips (LabelDescManager.GetStr ("DestinyGift_OnBuyBtnTips"), ShowShop);
            return; 
        }
        DestinyManager.Instance.UseGift(shopPro.tId);
    }

    void ShowShop()
    {
        ShopShowData data = Singleton<UserDataManager>.Instance.mShopDataManager.CreateShopShowData(shopPro);
        GameObject obj = PopViewManager.CreateChildPopPanel("Lobby/BuyEnsurePanel", DestinyManager.Instance.transform);
        BuyManager manager = obj.GetComponent<BuyManager>();
        manager.Init(data);
    }

    public void RefreshNum()
    {
        itemNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(TableType.TABLE_TYPE_NORMA_ITEM, shopPro.tId);
        num.text = itemNum.ToString();
    }
}
