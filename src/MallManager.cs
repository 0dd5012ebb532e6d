/*
 * Shop pop panel with gift, mystery shop and props tabs. Each tab button resets all three buttons,
 * disables itself, hides every page and replays the right-side slide. The gift and props pages are
 * filled once, on first open, by coroutines that instantiate a Commodity for each ShopShowData and
 * record it in mAllShowObj by shop id. A SHOP_BUY response shows a tip, updates the bought entry
 * through that map and plays a sound. Closing plays both out animations and then returns to the
 * lobby menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MallManager : MonoBehaviour
{
	public GameObject leftObj;

	public GameObject RightObj;

	public TweenPosition rightObjTween;

	public UIButton GiftBtn;

	public UIButton MysteryShop;

	public UIButton PropsBtn;

	public GameObject closeBtn;

	public GameObject propsCom;

	public GameObject seeInfo;

	public UIGrid propsGrid;

	public UIGrid giftGrid;

	public GameObject giftObj;

	public GameObject propsObj;

	public GameObject StorePanel;

	/// <summary>
	/// Maps shop id to the displayed entry and is shared by the gift and props pages; an id present
	/// in both lists keeps only the later entry.
	/// </summary>
	private Dictionary<int, GameObject> mAllShowObj = new Dictionary<int, GameObject>();

	private int returnNum;

	private int returnIndex;

	/// <summary>
	/// A value of 1 means the page has not been built yet. The tab handler sets it to 2 before
	/// starting the build, so the coroutine starts once.
	/// </summary>
	private int isNeedShowPropsObj;

	private int isNeedShowGiftObj;

	private void Start()
	{
		Singleton<UserDataManager>.Instance.mDailyRefreshManager.DaiyRefresh();
		UIEventListener.Get(GiftBtn.gameObject).onClick = ShowGift;
		UIEventListener.Get(MysteryShop.gameObject).onClick = ShowMysteryShop;
		UIEventListener.Get(PropsBtn.gameObject).onClick = ShowProps;
		UIEventListener.Get(closeBtn).onClick = GetClose;
		seeInfo.SetActive(false);
		returnNum = 2;
		returnIndex = 0;
		isNeedShowPropsObj = 1;
		isNeedShowGiftObj = 1;
		StartCoroutine(InitQuick());
		PopViewAnimManager.PlayIn(leftObj, PopViewInOutAnim.UpToDown, 0.4f, null, string.Empty);
		PopViewAnimManager.PlayIn(RightObj, PopViewInOutAnim.RightToLeft, 0.4f, null, string.Empty);
		// The mystery shop button starts disabled, but CleanBtnEnd re-enables it whenever any tab
		// is clicked.
		MysteryShop.isEnabled = false;
	}

	private void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}

	private void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	private void OnReceive(Opcodes opCode)
	{
		switch (opCode)
		{
		case Opcodes.SHOP_CHANGE:
			break;
		case Opcodes.SHOP_BUY:
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("NewHonorManager_OnReceive_ShowTextTips"));
			ChangeGoodsShow(Singleton<UserDataManager>.Instance.mShopDataManager.mShoopBuyMsg.goodProId);
			AudioManager.Instance.PlayAudio(1000);
			break;
		}
	}

	private void ChangeGoodsShow(int shopProId)
	{
		// The indexer throws KeyNotFoundException if the bought id has no built entry, for example
		// when its page was never opened.
		GameObject gameObject = mAllShowObj[shopProId];
		Commodity component = gameObject.GetComponent<Commodity>();
		component.Change();
		component.mShopShowData.GetLimitStr();
		// For shop id 999, the price label shows the value from GetBuildCdProce while it is above
		// 0. At 0 or below, the entry is destroyed, dropped from the map and the props grid is
		// repositioned.
		if (shopProId == 999)
		{
			int buildCdProce = component.mShopShowData.GetBuildCdProce();
			if (buildCdProce > 0)
			{
				component.priceLab.text = buildCdProce.ToString();
				return;
			}
			UnityEngine.Object.DestroyObject(gameObject);
			mAllShowObj.Remove(shopProId);
			propsGrid.GetComponent<UIGrid>().repositionNow = true;
		}
	}

	private IEnumerator InitQuick()
	{
		// Waits one frame, then destroys and forgets any entries already in the map.
		yield return null;
		foreach (GameObject obj in mAllShowObj.Values)
		{
			UnityEngine.Object.Destroy(obj);
		}
		mAllShowObj.Clear();
	}

	private IEnumerator CreateItem(List<ShopShowData> shopShopDataList)
	{
		int index = 0;
		while (index < shopShopDataList.Count)
		{
			index++;
		}
		yield return null;
	}

	private IEnumerator CreateProps()
	{
		yield return null;
		List<ShopShowData> shopPropsList = Singleton<UserDataManager>.Instance.mShopDataManager.GetShopShowDataList(ShopShowType.SHOP_SHOW_TYPE_ITEM);
		int returnNum = 2;
		int returnIndex = 0;
		foreach (ShopShowData p in shopPropsList)
		{
			GameObject commo = UnityEngine.Object.Instantiate(propsCom) as GameObject;
			commo.transform.parent = propsGrid.transform;
			commo.transform.localPosition = Vector3.zero;
			commo.transform.localScale = propsCom.transform.localScale;
			commo.GetComponent<Commodity>().Init(p, seeInfo);
			mAllShowObj[p.mShopPro.tId] = commo;
			// Items are built in batches of 2. With 5 items, the grid repositions and yields a
			// frame after the 2nd and 4th, and the final line repositions it after the 5th.
			if (++returnIndex % returnNum == 0)
			{
				propsGrid.repositionNow = true;
				yield return null;
			}
		}
		propsGrid.repositionNow = true;
	}

	private IEnumerator CreateGift()
	{
		yield return null;
		List<ShopShowData> shopPacketList = Singleton<UserDataManager>.Instance.mShopDataManager.GetShopShowDataList(ShopShowType.SHOP_SHOW_TYPE_PACKET);
		int returnNum = 2;
		int returnIndex = 0;
		foreach (ShopShowData g in shopPacketList)
		{
			// Gift entries are also cloned from propsCom, and here Init runs before parenting,
			// unlike on the props page.
			GameObject gift = UnityEngine.Object.Instantiate(propsCom) as GameObject;
			gift.GetComponent<Commodity>().Init(g, seeInfo);
			gift.transform.parent = giftGrid.transform;
			gift.transform.localPosition = Vector3.zero;
			gift.transform.localScale = propsCom.transform.localScale;
			mAllShowObj[g.mShopPro.tId] = gift;
			if (++returnIndex % returnNum == 0)
			{
				giftGrid.repositionNow = true;
				yield return null;
			}
		}
		giftGrid.repositionNow = true;
	}

	private void ShowGift(GameObject sender)
	{
		CleanBtnEnd();
		GiftBtn.isEnabled = false;
		HideAll();
		Move();
		if (isNeedShowGiftObj == 1)
		{
			isNeedShowGiftObj = 2;
			giftObj.SetActive(true);
			StartCoroutine(CreateGift());
		}
		else
		{
			giftObj.SetActive(true);
		}
	}

	private void ShowMysteryShop(GameObject sender)
	{
		CleanBtnEnd();
		MysteryShop.isEnabled = false;
		HideAll();
		Move();
		StorePanel.SetActive(true);
	}

	private void ShowProps(GameObject sneder)
	{
		CleanBtnEnd();
		PropsBtn.isEnabled = false;
		HideAll();
		Move();
		if (isNeedShowPropsObj == 1)
		{
			isNeedShowPropsObj = 2;
			propsObj.SetActive(true);
			StartCoroutine(CreateProps());
		}
		else
		{
			propsObj.SetActive(true);
		}
	}

	private void HideAll()
	{
		giftObj.SetActive(false);
		propsObj.SetActive(false);
		StorePanel.SetActive(false);
	}

	private void CleanBtnEnd()
	{
		GiftBtn.isEnabled = true;
		MysteryShop.isEnabled = true;
		PropsBtn.isEnabled = true;
	}

	private void Move()
	{
		rightObjTween.ResetToBeginning();
		rightObjTween.PlayForward();
	}

	public void GetClose(GameObject sender)
	{
		PopViewAnimManager.PlayOut(leftObj, PopViewInOutAnim.DownToUp, 0.4f, null, string.Empty);
		// ClosePopPanel shows the lobby menu and closes this panel through PopViewManager; it is
		// named as the target only on the right-side out animation.
		PopViewAnimManager.PlayOut(RightObj, PopViewInOutAnim.LeftToRight, 0.4f, base.gameObject, "ClosePopPanel");
	}

	public void ClosePopPanel()
	{
		LobbyManager.Instance.ShowMenuScrollView(0f);
		PopViewManager.ClosePopPanel(base.gameObject);
	}
}
