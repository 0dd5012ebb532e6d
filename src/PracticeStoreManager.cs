/*
 * Runs the practice tower shop panel. Init sorts the downloaded shop entries into primary, middle
 * and advanced lists and shows the hero soul score. Start wires the close and tab buttons, runs
 * Init and shows the primary list. A shop-buy packet reruns Init and shows a tip. GoodsType draws
 * a list into the grid, reusing pooled item rows across tabs.
 */
using UnityEngine;
using System.Collections.Generic;


public class PracticeStoreManager : MonoBehaviour {
	public GameObject closeBtn;
	
	public UILabel scoreLab;
	
	public UIGrid grid;
	public UIScrollView mScrollView;
	public GameObject goodsList;
	public UILabel parcticeTowerCanBuyTipsLabel;
	public GameObject primaryShopBtn;
	public GameObject middleShopBtn;
	public GameObject advancedShopBtn;
	
	private PracticeShopType currentShowShopType;
	
	private List<PracticeTowerShopPro> advancedShopList = new List<PracticeTowerShopPro>();
	private List<PracticeTowerShopPro> middleShopList = new List<PracticeTowerShopPro>();
	private List<PracticeTowerShopPro> primaryShopList = new List<PracticeTowerShopPro>();
	private List<StoreGoodsScript> mStoreGoodsScript = new List<StoreGoodsScript>();
	
	private PracticeTowerShopPro mShop;

	public void Init(){
		// The lists are cleared so that rerunning Init after a purchase does not add duplicate
		// entries.
		advancedShopList.Clear();
		middleShopList.Clear();
		primaryShopList.Clear();
		
		foreach(KeyValuePair<int, PracticeTowerShopPro> tKV in Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerShopProDic)
		{
			mShop = tKV.Value;
			// Entries whose show type matches none of the three cases are left out of every list.
			switch(mShop.tShowType){
				case PracticeShopType.PracticeShopType_Primary:
					primaryShopList.Add(tKV.Value);
					break;
				case PracticeShopType.PracticeShopType_Middle:
					middleShopList.Add(tKV.Value);
					break;
				case PracticeShopType.PracticeShopType_Advanced:
					advancedShopList.Add(tKV.Value);
					break;
			}
		}
		// The score line shows the player's hero soul attribute.
		scoreLab.text = string.Format(LabelDescManager.GetStr("PracticeTowerStore_HaveScore"),Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_HERO_SOUL));
	}
	
	void Start () {
		UIEventListener.Get(closeBtn).onClick += Close;
		
		UIEventListener.Get(primaryShopBtn).onClick += PrimaryShopShow;
		UIEventListener.Get(middleShopBtn).onClick += MiddleShopShow;
		UIEventListener.Get(advancedShopBtn).onClick += AdvancedShopShow;
		
		Init();
		
		GoodsType(primaryShopList);
		parcticeTowerCanBuyTipsLabel.text = string.Empty;
	}
	
	/// <summary>
	/// The handler is only subscribed while the panel is enabled, and OnDisable removes it, so a
	/// hidden panel receives no packets.
	/// </summary>
	void OnEnable() {
		PacketManager.OnReceiveEvent += OnRecive;
	}
	
	void OnDisable() {
		PacketManager.OnReceiveEvent -= OnRecive;
	}
	
	private void OnRecive(Opcodes codes)
	{
		switch(codes)
		{
		case Opcodes.PRACTICE_TOWER_SHOP_BUY:
			Init();
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("RuneGame_RunesBuy"));
			break;
		}
	}
	
	void AdvancedShopShow(GameObject go){
		// The tip text is set before the early return, so it is refreshed even when the active tab
		// is clicked again.
		parcticeTowerCanBuyTipsLabel.text = LabelDescManager.GetStr("PracticeStore_80CanBuy");
		if( currentShowShopType == PracticeShopType.PracticeShopType_Advanced ) return;
		currentShowShopType = PracticeShopType.PracticeShopType_Advanced;
		GoodsType(advancedShopList);
	}
	void MiddleShopShow(GameObject go){
		parcticeTowerCanBuyTipsLabel.text = LabelDescManager.GetStr("PracticeStore_40CanBuy");
		if( currentShowShopType == PracticeShopType.PracticeShopType_Middle ) return;
		currentShowShopType = PracticeShopType.PracticeShopType_Middle;
		GoodsType(middleShopList);
	}
	void PrimaryShopShow(GameObject go){
		parcticeTowerCanBuyTipsLabel.text = string.Empty;
		if( currentShowShopType == PracticeShopType.PracticeShopType_Primary ) return;
		currentShowShopType = PracticeShopType.PracticeShopType_Primary;
		GoodsType(primaryShopList);
	}
	
	void Close(GameObject go){
		this.gameObject.SetActive(false);
	}
	
	void GoodsType(List<PracticeTowerShopPro> mPracticeTowerShopProList){
		int i = 0;
		
		foreach(PracticeTowerShopPro mPracticeTowerShopPro in mPracticeTowerShopProList){
			// Rows are created only when the pool runs short; with 5 pooled rows, a 7-item list
			// adds 2 rows and a 3-item list hides rows 3 and 4.
			if( i >= mStoreGoodsScript.Count){
				GameObject go = NGUITools.AddChild(grid.gameObject,goodsList);
				mStoreGoodsScript.Add(go.GetComponent<StoreGoodsScript>());
			}
			
			mStoreGoodsScript[i].gameObject.SetActive(true);
			mStoreGoodsScript[i].Init(mPracticeTowerShopPro);
			i++;
		}
		
		for(int k = i; k < mStoreGoodsScript.Count; k++) mStoreGoodsScript[k].gameObject.SetActive(false);
		// The grid re-lays out its visible rows on its next update, and the scroll view is moved
		// back to its start.
		grid.repositionNow = true;
		mScrollView.ResetPosition();
	}
}
