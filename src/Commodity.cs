/*
 * Shows one shop entry from a ShopShowData. Init fills the icon, name, price and discount badge,
 * then calls Change, which rewrites the purchase-limit text and enables the buy button only when
 * the data allows a purchase. Clicking buy opens a confirmation pop panel that is handed the same
 * data. Clicking the entry shows the shared info object that was passed to Init.
 */
using UnityEngine;

public class Commodity : MonoBehaviour
{
	public GameObject buyBtn;

	public GameObject comBtn;

	public UISprite comImg;

	public UILabel comName;

	public UILabel priceLab;

	public UILabel limit;

	private string explana;

	public ShopShowData mShopShowData;

	public GameObject mSeeInfo;

	public GameObject discountSprite;

	private void Start()
	{
		UIEventListener.Get(buyBtn).onClick = GetBuy;
		UIEventListener.Get(comBtn).onClick = GetSeeInfo;
	}

	public void GetBuy(GameObject sender)
	{
		ShowGetBuyWindow();
	}

	private void ShowGetBuyWindow()
	{
		GameObject gameObject = PopViewManager.CreatePopPanel("Lobby/BuyEnsurePanel");
        BuyManager manager = gameObject.GetComponent<BuyManager>();
		manager.Init(mShopShowData);
	}

	public void GetSeeInfo(GameObject sender)
	{
		mSeeInfo.SetActive(true);
		mSeeInfo.GetComponent<MallTips>().Init(mShopShowData);
	}

	public void Init(ShopShowData shopShowData, GameObject seeInfo)
	{
		mShopShowData = shopShowData;
		mSeeInfo = seeInfo;
		KitBagAtlasManager.Instance.SetSprite(comImg, mShopShowData.mImg);
		comName.text = mShopShowData.mName;
		priceLab.text = mShopShowData.mShopPro.tPrice.ToString();
		explana = mShopShowData.mDesc;
		discountSprite.SetActive(shopShowData.mShopPro.tIsDiscount);
		Change();
	}

	/// <summary>
	/// This is called again from outside after a purchase, so the limit text and the button state
	/// follow the updated data.
	/// </summary>
	public void Change()
	{
		limit.text = mShopShowData.GetLimitStr();
		if (!mShopShowData.IsNeedShowBuyBtn())
		{
			buyBtn.GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			buyBtn.GetComponent<UIButton>().isEnabled = true;
		}
	}
}
