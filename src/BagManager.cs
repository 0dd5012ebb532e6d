/*
 * Builds and drives the bag panel. Init asks the kit bag data manager for five card lists and puts
 * one BagSlot per card into five grids, registering each slot in UseDic under its table type and
 * id. A slot click stores that key in slot, and the sell, use, compose and gem compose buttons
 * look the key up in UseDic to find the selected card. Server replies arrive through
 * PacketManager.OnReceiveEvent only while the panel is enabled, and they trigger RefeshBag, which
 * parks every slot in UnUsedList and rebuilds. UpdateDetail fills the detail labels from fresh bag
 * data and slides the side panels in or out.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背包面板主类
/// </summary>
public class BagManager : MonoBehaviour
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject CloseBtn;

    /// <summary>
    /// 出售按钮
    /// </summary>
    public GameObject SellBtn;
    /// <summary>
    /// 使用按钮
    /// </summary>
    public GameObject UseBtn;
    /// <summary>
    /// 合成按钮
    /// </summary>
    public GameObject ComposeBtn;
    /// <summary>
	/// 宝石合成按钮
	/// </summary>
	public GameObject GemCompose;
    /// <summary>
    /// 物品的图片
    /// </summary>
    public UISprite ShowIcon;
    /// <summary>
    /// 物品名字
    /// </summary>
    public UILabel Title;
    /// <summary>
    /// 物品数量
    /// </summary>
    public UILabel Number;
    /// <summary>
    /// 出售物品价格
    /// </summary>
    public UILabel Money;
    /// <summary>
    /// 物品描述
    /// </summary>
    public UILabel Description;
    /// <summary>
    /// 当前背包容量
    /// </summary>
    public UILabel BagNumber;
    /// <summary>
    /// 装备的Grid
    /// </summary>
    public GameObject Bag1;

    /// <summary>
    /// Init fills these grids: Bag2 gets equipment, Bag3 chips, Bag4 gems and Bag5 materials, while
    /// Bag1 gets the plain item list.
    /// </summary>
    public GameObject Bag2;
    public GameObject Bag3;
    public GameObject Bag4;
    public GameObject Bag5;
    /// <summary>
    /// slot预置件
    /// </summary>
    public GameObject Prefab;

    /// <summary>
    /// 单例
    /// </summary>
    public static BagManager instance;

    /// <summary>
    /// 当前选中的item
    /// </summary>
	public ICardId slot;

    private List<BagSlot> UsedList = new List<BagSlot>();
    /// <summary>
    /// Holds the active slots under a struct key, so keys compare by table type and id together.
    /// Dictionary.Add throws on a repeated pair, so each table type and id may appear only once
    /// across all five lists.
    /// </summary>
    private Dictionary<ICardId, BagSlot> UseDic = new Dictionary<ICardId, BagSlot>();
    /// <summary>
    /// Holds hidden slots that RefeshBag moved back under this panel. InitSlot takes slots from the
    /// end of this list before it instantiates Prefab.
    /// </summary>
    private List<BagSlot> UnUsedList = new List<BagSlot>();
    public GameObject Right;
    public GameObject Left;
    /// <summary>
    /// Only the first instance registers itself. OnDestroy and GetClose clear the static field, so
    /// a later panel can register.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void OnDestroy()
    {
        instance = null;
    }
    /// <summary>
    /// 刷新背包的容量
    /// </summary>
    public void RefreshBagNum()
    {
        // Shows used over maximum; for example, 12 used of 50 reads "12/50".
        KitBagDataManager mgr = UserDataManager.Instance.mKitBagDataManager;
        int nowBagNum = mgr.GetNowKitBagNum();
        int nowMaxBagNum = mgr.GetMaxKitBagNum();
        BagNumber.text = nowBagNum + "/" + nowMaxBagNum;
    }
    // Use this for initialization
    void Start()
    {
        // These handlers are assigned with =, which replaces any onClick already set. Init runs
        // once here, and every later rebuild goes through RefeshBag.
        UIEventListener.Get(CloseBtn).onClick = GetClose;
        UIEventListener.Get(SellBtn).onClick = GetSell;
        UIEventListener.Get(UseBtn).onClick = GetUse;
        UIEventListener.Get(ComposeBtn).onClick = GetCompose;
        UIEventListener.Get(GemCompose).onClick = GemComposeClick;
        ShowIcon.spriteName = string.Empty;
        Init();
    }

    /// <summary>
    /// Passing null clears the labels and plays the side panels back through MoveReserve.
    /// </summary>
    public void OnGroupChange()
    {
        UpdateDetail(null);
    }
    /// <summary>
    /// 点击宝石合成按钮
    /// </summary>
    /// <param name="go"></param>
    void GemComposeClick(GameObject go)
    {
        // Opens the gem compose popup and hands it this manager. It then deactivates this panel,
        // and OnDisable stops packet handling while it is hidden.
        GameObject pop = PopViewManager.CreatePopPanel("Lobby/GemCompose");
        GemCompose cgm = pop.GetComponent<GemCompose>();
        cgm.mBagManager = this;
        //继续显示当前选中宝石界面
		ICard mCard = UseDic.ContainsKey(slot) ? UseDic [slot].iCard : null;
        GemPro gemPro = null;
        if (mCard != null && mCard.GetTableType () == TableType.TABLE_TYPE_GEM)
        {
            GemData gemData = mCard as GemData;
            gemPro = gemData.mGemPro;
        }
        cgm.InitSelect(gemPro);
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 点击合成按钮
    /// </summary>
    /// <param name="go"></param>
    void GetCompose(GameObject go)
    {
        // Does nothing until a slot has been clicked and its key is still present after the last
        // rebuild.
        if (!UseDic.ContainsKey(slot))
        {
            return;
        }
        ICard iCard = UseDic[slot].iCard;

        ItemData itemData = iCard as ItemData;
        // An item whose id is 1999 gets a text tip and stops here, before the chip check.
        if (itemData != null && itemData.GetId() == 1999)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("BagManager_GetCompose_ShowTextTips"));
            return;
        }

        // Only chip items open the hero compose popup; for any other card the method ends without
        // doing anything.
        if (iCard is ItemData && (iCard as ItemData).mItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
        {
            GameObject cgm = PopViewManager.CreatePopPanel("Lobby/NewHeroCompose");
            ItemComposeHero cgmHero = cgm.GetComponent<ItemComposeHero>();
            cgmHero.Init(iCard as ItemData);
            return;
        }
    }
    /// <summary>
    /// 点击使用按钮
    /// </summary>
    /// <param name="go"></param>
    void GetUse(GameObject go)
    {
        if (!UseDic.ContainsKey(slot))
        {
            return;
        }
        ICard iCard = UseDic[slot].iCard;

        // Chips are not used from this button; they go through the compose button instead.
        if ((iCard is ItemData) && (iCard as ItemData).mItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
        {
            return;
        }

        // The kit bag data manager decides how many of this card can be used at once.
        int maxCount = UserDataManager.Instance.mKitBagDataManager.GetGoodsUseMax(iCard);

        //最大可使用数为1
        if (maxCount == 1)
        {
            // With a maximum of 1, a use of one is sent at once, without a popup.
            Singleton<SendPacket>.Instance.KIT_BAG_ITEM_USE(iCard.GetTableType(), iCard.GetId (), 1);
        }
        else //可以多选
        {
            // With a larger maximum, the UsePop popup receives the selected BagSlot so the player
            // can choose a count.
            GameObject pop = PopViewManager.CreatePopPanel("Lobby/UsePop");
            UseManager uManger = pop.GetComponent<UseManager>();
            uManger.Init(UseDic.ContainsKey(slot) ? UseDic[slot] : null);
        }
    }

	void OnEnable()
	{
		// Subscribes while enabled and unsubscribes in OnDisable, so a hidden or destroyed panel
		// receives no packets.
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	
	/// <summary>
	/// For item use and bag send, RefeshBag runs before UpdateDetail because UpdateDetail reads
	/// UseDic[slot] from the rebuilt dictionary. If the card is gone, the key is missing, null is
	/// passed and the detail clears.
	/// </summary>
	void OnReceive(Opcodes opCode)
	{
		switch (opCode) {
		case Opcodes.KIT_BAG_ITEM_USE:
            RefeshBag();
            RefreshBagNum();
            UpdateDetail(UseDic.ContainsKey(slot) ? UseDic[slot] : null);
			Singleton<UserDataManager>.Instance.mRewardDataManager.ShowKitBagItemUseMsg();
			Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList.Clear();//将这个数据清空，否则点击继续游戏时会再弹一次她
			break;
        case Opcodes.KIT_BAG_SEND:
            RefeshBag();
            RefreshBagNum();
            UpdateDetail(UseDic.ContainsKey(slot) ? UseDic[slot] : null);
			break;
        // Chip use only refreshes the count and the detail here. ItemComposeHero calls RefeshBag
        // for the same opcode.
        case Opcodes.KIT_BAG_CHIP_USE:
            //背包格子变化
			RefreshBagNum();
			//刷新Detail
            UpdateDetail(UseDic.ContainsKey(slot) ? UseDic[slot] : null);
			//用于碎片合成
			break;
		}
	}

    /// <summary>
    /// 刷新
    /// </summary>
    public void RefeshBag()
    {
        // Each active slot is hidden, moved back under this panel and pooled. The dictionary is
        // then cleared, and Init refills it, reusing the pooled objects first.
        foreach (var item in UseDic)
        {
            item.Value.gameObject.SetActive(false);
            item.Value.gameObject.transform.parent = this.transform;
            UnUsedList.Add(item.Value);
        }
        UseDic.Clear();
        Init();
    }

    /// <summary>
    /// 出售物品
    /// </summary>
    /// <param name="go"></param>
    void GetSell(GameObject go)
    {
        if (!UseDic.ContainsKey(slot))
        {
            return;
        }
        //打开一个出售物品的界面
        GameObject pop = PopViewManager.CreatePopPanel("Lobby/SellPop");
        // SellManager receives the selected BagSlot; the guard above means the lookup succeeds.
        SellManager sellManger = pop.GetComponent<SellManager>();
        sellManger.Init(UseDic.ContainsKey(slot) ? UseDic[slot] : null);
    }
    /// <summary>
    /// 关闭背包
    /// </summary>
    /// <param name="go"></param>
    void GetClose(GameObject go)
    {
        // Clears the static instance as well as closing, so code that reaches this panel through
        // BagManager.instance sees null afterwards.
        PopViewManager.ClosePopPanel(this.gameObject);
        instance = null;
    }
    /// <summary>
    /// 初始化slot
    /// </summary>
    /// <param name="icard"></param>
    /// <param name="bag"></param>
    void InitSlot(ICard icard, GameObject bag)
    {
        GameObject bagSlot;
        if (UnUsedList.Count > 0)
        {
            // Takes the last pooled slot, so removal works on the tail of the list.
            BagSlot itemSlot = UnUsedList[UnUsedList.Count - 1];
            UnUsedList.Remove(itemSlot);
            bagSlot = itemSlot.gameObject;
            // Moves a reused slot under the target grid, because pooled slots sit under the panel
            // itself.
            bagSlot.transform.parent = bag.transform;
            bagSlot.SetActive(true);
        }
        else
        {
            // Creates a new slot from Prefab when the pool is empty.
            bagSlot = NGUITools.AddChild(bag, Prefab);
        }
        // This local slot hides the selected-key field of the same name inside this method.
        BagSlot slot = bagSlot.GetComponent<BagSlot>();
        slot.Init(icard);
        // Builds the key from the card that Init just stored, the same pair that BagSlot.OnClick
        // later writes into the selected key.
        UseDic.Add(new ICardId(slot.iCard.GetTableType(),slot.iCard.GetId()), slot);
        // Gives the slot a back reference, so its click can call UpdateDetail and MoveFoward here.
        slot.bagManager = this;
    }

    /// <summary>
    /// 初始化所有item
    /// </summary>
    void Init()
    {
        //实例化武器列表
        RefreshBagNum();
        // Each list goes to a fixed grid: items, chips, materials, equipment, then gems.
        List<ItemData> listItem = UserDataManager.Instance.mKitBagDataManager.GetItemDataList();
        foreach (var item in listItem)
        {
            InitSlot(item, Bag1);
        }

        listItem = UserDataManager.Instance.mKitBagDataManager.GetChipDataList();
        foreach (var item in listItem)
        {
            InitSlot(item, Bag3);
        }
        listItem = UserDataManager.Instance.mKitBagDataManager.GetMeterialDataList();
        foreach (var item in listItem)
        {
            InitSlot(item, Bag5);
        }
        List<EquipData> listEquip = UserDataManager.Instance.mKitBagDataManager.GetEquipDataList();
        foreach (var item in listEquip)
        {
            InitSlot(item, Bag2);
        }
        List<GemData> listGem = UserDataManager.Instance.mKitBagDataManager.GetGemDataList();
        foreach (var item in listGem)
        {
            InitSlot(item, Bag4);
        }
        // Makes every grid lay out its children again after slots were added or moved between
        // grids.
        Bag1.GetComponent<UIGrid>().repositionNow = true;
        Bag2.GetComponent<UIGrid>().repositionNow = true;
        Bag3.GetComponent<UIGrid>().repositionNow = true;
        Bag4.GetComponent<UIGrid>().repositionNow = true;
        Bag5.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 更新物品信息
    /// </summary>
    /// <param name="bgSlot"></param>
    public void UpdateDetail(BagSlot bgSlot)
    {

        //如果材料
        if (UIToggle.GetActiveToggle(1) == null) return;
        // Returns without touching anything when toggle group 1 has no active toggle. The gem
        // compose button is disabled only while the toggle named "Cailiao" is active.
        if ((UIToggle.GetActiveToggle(1)).name == "Cailiao")
        {
            this.GemCompose.GetComponent<UIButton>().isEnabled = false;
        }else
        {

            this.GemCompose.GetComponent<UIButton>().isEnabled = true;
        }
        if (bgSlot != null)
        {
            //如果背包数量发生变化，则刷新
            if (bgSlot.iCard.GetTableType() == TableType.TABLE_TYPE_GEM)
            {
                // A gem's count comes from the GemData the slot already holds. Any other card is
                // fetched again from bag data by table type and id, and if it is no longer there
                // its count becomes 0.
                GemData gidata = bgSlot.iCard as GemData;
                bgSlot.num = gidata.mNum;
            }
            else
            {
                ICard newICard = UserDataManager.Instance.mKitBagDataManager.GetICard(bgSlot.iCard.GetTableType(), bgSlot.iCard.GetId());
                if (newICard != null)
                {
                    bgSlot.iCard = newICard;
                    bgSlot.num = newICard.GetNum();
                }
                else
                {
                    bgSlot.num = 0;
                }
            }
            // Title gets the slot name here and is then overwritten below with the card's own
            // name.
            Title.text = bgSlot.slotName;
            Number.text = bgSlot.num.ToString();
            Description.text = bgSlot.Description;
            KitBagAtlasManager.Instance.SetSprite(ShowIcon, bgSlot.icon.spriteName);
            ShowIcon.spriteName = bgSlot.icon.spriteName;
            // Shows the price for a quantity of 1 and needs the card to implement ISendCard.
            Money.text = (bgSlot.iCard as ISendCard).GetPrice(1).ToString();
            Title.text = bgSlot.iCard.GetName();
        }
        else
        {
            // Slides the panels back and blanks four labels; Money keeps its previous text.
            MoveReserve();
            Title.text = string.Empty;
            Number.text = string.Empty;
            Description.text = string.Empty;
            ShowIcon.spriteName = string.Empty;
        }
    }
    /// <summary>
    /// 右边面板滑出效果
    /// </summary>
    public void MoveFoward()
    {
        // Plays Left and Right forward to show the detail; BagSlot.OnClick calls this after
        // UpdateDetail.
        Left.GetComponent<TweenPosition>().PlayForward();
        Right.GetComponent<TweenPosition>().PlayForward();
    }

    public void MoveReserve()
    {
        Left.GetComponent<TweenPosition>().PlayReverse();
        Right.GetComponent<TweenPosition>().PlayReverse();
    }
}
/// <summary>
/// Identifies a card by table type and id, and is used both as the UseDic key and as the
/// selected-slot value. Its default value has id 0 and the default TableType.
/// </summary>
public struct ICardId
{
    public TableType tableType;
    public int id;

    public ICardId(TableType tableType, int id)
    {
        this.tableType = tableType;
        this.id = id;
    }
}
