/*
 * Shows the secret shop. Start sends the enter request and shows loading; the enter reply closes
 * loading and builds the goods. Refresh and buy replies rebuild them. Init reuses item objects by
 * position, creates more when the list grows and hides extras. A refresh first asks for
 * confirmation with the gold cost, then sends the request only if the player has enough gold.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreManager : MonoBehaviour
{
	public UILabel timeLab;
	public UIGrid grid;
	public GameObject refreshBtn;
	public GameObject goods;
	public GameObject buyTips;
	private List<StoreGoodsScript> storeGoodsScriptList;
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(refreshBtn).onClick = GetRefresh;
		Singleton<SendPacket>.Instance.SECRET_SHOP_ENTER();
		GlobalModule.Instance.ShowLoading();
		timeLab.text = string.Empty;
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
			//商店初始化
			case Opcodes.SECRET_SHOP_ENTER:
				GlobalModule.Instance.CloseLoading();
				Init();
				break;
			case Opcodes.SECRET_SHOP_REFRESH_HAND:
			case Opcodes.SECRET_SHOP_BUY:
				Init();
				break;
		}
	}

	private void Init()
	{
		if (storeGoodsScriptList == null)
		{
			storeGoodsScriptList = new List<StoreGoodsScript>();
		}

		var dic = Singleton<UserDataManager>.Instance.mSecretShopManager.mSecretShopDataList;
		int index = 0;
		// Entries fill the slots in the dictionary's value order; slot index equals position in
		// that order.
		foreach (var item in dic.Values)
		{
			if (index < storeGoodsScriptList.Count)
			{
				storeGoodsScriptList[index].Init(item,buyTips);
				storeGoodsScriptList[index].gameObject.SetActive(true);
			}
			else
			{
				// New items copy the prefab's scale after being parented, so the grid shows them
				// at prefab size.
				var obj = Instantiate(goods) as GameObject;
				StoreGoodsScript sgs = obj.GetComponent<StoreGoodsScript>();
				obj.transform.parent = grid.transform;
				obj.transform.localPosition = Vector3.zero;
				sgs.Init(item, buyTips);
				obj.transform.localScale = goods.transform.localScale;
				storeGoodsScriptList.Add(sgs);
			}
			index++;
		}
		// Leftover slots from a longer earlier list are hidden, not destroyed, so later rebuilds
		// can reuse them.
		for (int i = dic.Count; i < storeGoodsScriptList.Count; i++)
		{
			storeGoodsScriptList[i].gameObject.SetActive(false);
		}
		timeLab.text = string.Format(LabelDescManager.GetStr("StoreManager_RefreshTime"),
			Singleton<UserDataManager>.Instance.mSecretShopManager.GetRefreshMsg());

		// The grid is marked for repositioning so shown and hidden items are laid out again.
		grid.GetComponent<UIGrid>().repositionNow = true;
	}

	private void GetRefresh(GameObject sender)
	{
		GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("StoreManager_RefreshNeed"),
			Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.SECRET_SHOP_REFRESH_COST_GOLD].tValue.ToString()),
			EnsureRefresh);

		// The click is reported in a tracking packet whether or not the player confirms.
		Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumSecretShopRefreshHand, 1);
	}

	private void EnsureRefresh()
	{
		// The cost is read again at confirm time, and nothing is sent if gold is short.
		int numGold = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.SECRET_SHOP_REFRESH_COST_GOLD].tValue;
		if (GlobalModule.Instance.IsGoldEnough(numGold))
		{
			Singleton<SendPacket>.Instance.SECRET_SHOP_REFRESH_HAND();
		}
	}
}
