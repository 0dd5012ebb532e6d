/*
 * Shows a closable tip with a name, description and icon for a shop item, filled either from
 * ShopShowData or from a FairShopPro's reward card. Tapping the grey backdrop or the agree button
 * hides it.
 */
using UnityEngine;


public class MallTips : MonoBehaviour {
	public GameObject agreeBtn;
	public UILabel nameLab;			//名字
	public UILabel explanaLab;		//详细
	public UISprite comImg;

	public ShopShowData mShopShowData;

    public GameObject grayBagd;
    //29917 feature  #3490 让点击灰色部分可以关闭该窗口
    void Start()
    {
        UIEventListener.Get(grayBagd).onClick = GetCloseSeeInfo;
        UIEventListener.Get(agreeBtn).onClick = GetCloseSeeInfo;
    }

	public void Init(ShopShowData shopShowData)
	{
		mShopShowData = shopShowData;
		nameLab.text = shopShowData.mName;
		explanaLab.text = mShopShowData.mDesc;
		KitBagAtlasManager.Instance.SetSprite (comImg, mShopShowData.mImg);
	}

    /// <summary>
    /// 重新包装MallTips(为了修复附魔宝箱bug)
    /// </summary>
    /// <param name="mShopItem"></param>
    public void Init(FairShopPro mShopItem)  //#1684:神秘商人购买时物品详情不全(点击详情详细不全)
    {
        // Reads straight from the reward card and leaves mShopShowData unchanged.
        nameLab.text = mShopItem.mRewardGoodPro.mCard.GetName();
        explanaLab.text = mShopItem.mRewardGoodPro.mCard.GetDesc();
        KitBagAtlasManager.Instance.SetSprite(comImg, mShopItem.mRewardGoodPro.mCard.GetImg());
    }

	public void GetCloseSeeInfo(GameObject sender)
	{
        // Deactivates rather than destroys, so the same tip can be filled by another Init and
        // shown again.
        this.gameObject.SetActive(false);
	}
}
