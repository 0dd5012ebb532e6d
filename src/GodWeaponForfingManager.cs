/*
 * Runs the forging panel for one owned weapon. Init shows the current weapon and a second
 * material, fetches the forge runes usable for this equipment and builds their grid. It then
 * selects the first rune and hides the effect panel. Selecting a rune updates the resulting
 * weapon's preview and the rune material slot. The forge button sends RELIC_FORGE with the
 * selected rune. The reply hides the materials, plays the effect, then refreshes the panel, opens
 * the details popup and closes this panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class GodWeaponForfingManager : MonoBehaviour {

    public GameObject mForgingBtn;
    public GameObject mSvDownBtn;
    public GameObject InstructionBtn;


    public GameObject mGodWeaponChipItem;

    public GameObject backBtn;

    private List<GodWeaponChip> mGodWeaponChipList;

    public UIGrid mGrid;
    public UILabel mWeaponNameLab;

    public UILabel mCostLab;

    //材料
    public GodWeaponMatItem[] mGodWeaponMatItem;

    public GameObject mWeaponItemBtn;


    private EquipData mEquipData;
    List<RuleRelicForgePro> mRuleRelicForgeProList;

    private RuleRelicForgePro mRuleRelicForgePro;

    public ForfingEffectPanel mForfingEffectPanel;
    public GodWeaponDetailsManager mGodWeaponDetailsManager;

	/// <summary>
	/// All buttons route into ButtenDown, which tells them apart by comparing the sender.
	/// </summary>
	void Start () {
        UIEventListener.Get(mForgingBtn).onClick += ButtenDown;
        UIEventListener.Get(mSvDownBtn).onClick += ButtenDown;
        UIEventListener.Get(mWeaponItemBtn).onClick += ButtenDown;
        UIEventListener.Get(backBtn).onClick = ButtenDown;
        UIEventListener.Get(InstructionBtn).onClick = ButtenDown;
	}

    public void Init(EquipData mEquipData)
    {
        mGodWeaponChipList = new List<GodWeaponChip>();
        this.mEquipData = mEquipData;
        ShowEquipData();
        mRuleRelicForgeProList = Singleton<UserDataManager>.Instance.mEquipTrainDataManager.GetCanUseRelicForgePro(this.mEquipData.tEquipProId);
        InitBag();
        // With no usable rune, none is selected; if none was selected before, the forge and
        // preview clicks are ignored by their null checks.
        if (mRuleRelicForgeProList.Count > 0)
            SelectRuleRelic(mRuleRelicForgeProList[0]);

        // The effect panel starts fully transparent and receives the material slots it animates.
        mForfingEffectPanel.mPanel.alpha = 0;
        mForfingEffectPanel.Init(mGodWeaponMatItem);
    }
    void ShowEquipData()
    {
        // Slot 1 is the current equipment needing one copy, and slot 2 is the first offer from the
        // table entry with its own count; slot 0 is filled by SelectRuleRelic.
        mGodWeaponMatItem[1].Init(mEquipData.mEquipPro, 1);


        EquipPro mEquipPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mEquipProList[mEquipData.tEquipProId];
        mGodWeaponMatItem[2].Init(mEquipPro.mOfferProList[0].mCard, mEquipPro.mOfferProList[0].tNum);
        mCostLab.text = string.Format(LabelDescManager.GetStr("GodWeapon_Cost")+":"+ mEquipPro.tTurnCostPrice);
    }


    /// <summary>
    /// 选择 锻造符
    /// </summary>
    public void SelectRuleRelic(RuleRelicForgePro mRuleRelicForgePro)
    {
        this.mRuleRelicForgePro = mRuleRelicForgePro;

        // The preview shows the equipment this rune forges into, not the current one.
        EquipPro mNextEquipPro = mRuleRelicForgePro.GetNextEquipPro();
        
        KitBagAtlasManager.Instance.SetSprite(mWeaponItemBtn.GetComponent<UISprite>(), mNextEquipPro.GetImg());
        ItemPro mItemPro= mRuleRelicForgePro.GetItemPro();


        string str = string.Empty;
        for (int i = 0; i < mNextEquipPro.GetName().Length; i++)
        {
            if (i < mNextEquipPro.GetName().Length - 1)
            {
                str += mNextEquipPro.GetName()[i] + "\n";
            }
            else
            {
                str += mNextEquipPro.GetName()[i];
            }
        }
        
        mWeaponNameLab.text = str;
        // The rune's required count; GodWeaponMatItem shows it in red when the player owns fewer.
        int mNeedNum=mRuleRelicForgePro.tNum;
        mGodWeaponMatItem[0].Init(mItemPro, mNeedNum);

    }
    /// <summary>
    /// 初始化背包
    /// </summary>
    void InitBag()
    {
        int itemCount = 0;
        // Reuses existing chip items and instantiates a new one whenever there are more runes than
        // items.
        for (int i = 0; i < mRuleRelicForgeProList.Count; i++)
        {
            if (itemCount >= mGodWeaponChipList.Count)
            {
                GameObject _Obj = (GameObject)Instantiate(mGodWeaponChipItem);
                _Obj.transform.parent = mGrid.transform;
                _Obj.transform.localScale = mGodWeaponChipItem.transform.localScale;
                // Placement is left to the grid, which lays the items out when repositionNow is
                // set.
                _Obj.transform.position = Vector3.zero;
                mGodWeaponChipList.Add(_Obj.GetComponent<GodWeaponChip>());
            }
            mGodWeaponChipList[i].gameObject.SetActive(true);
            mGodWeaponChipList[itemCount].Init(mRuleRelicForgeProList[i], this);
            mGrid.repositionNow = true;

            itemCount++;
        }
        if (itemCount < mGodWeaponChipList.Count)
        {
            for (int i = itemCount; i < mGodWeaponChipList.Count; i++)
            {
                mGodWeaponChipList[i].gameObject.SetActive(false);
            }
            Init(mEquipData);
            mGrid.repositionNow = true;
        }
    }
    void ButtenDown(GameObject sender)
    {
        // Only sends the request; materials, effect and popups change when the RELIC_FORGE reply
        // reaches OnReceive.
        if(sender==mForgingBtn && mRuleRelicForgePro != null)
        {
            // Sends the currently selected rune, if one is selected.
            Singleton<SendPacket>.Instance.RELIC_FORGE(mRuleRelicForgePro.tId, mEquipData.tEquipId);
        }
        if (sender == InstructionBtn)
        {
            GameObject _go = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_InstructionBookPanel);
            _go.GetComponent<InstructionBook>().mBookType = InstructionBook.BookType.Forge;
        }
        if(sender==backBtn)
        {
            PopViewManager.ClosePopPanel(gameObject);
        }
        if (sender == mWeaponItemBtn && mRuleRelicForgePro != null)
        {
            GameObject _go = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_GodWeaponDetailsPanel);
            // Opens the details popup in preview mode for the forge result of the selected rune.
            _go.GetComponent<GodWeaponDetailsManager>().Init(true, mRuleRelicForgePro);
        }
    }
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.RELIC_FORGE:
                for (int i = 0; i < mGodWeaponMatItem.Length;i++ )
                {
                    // Hides the material slots while the forging effect plays over them.
                    mGodWeaponMatItem[i].gameObject.SetActive(false);
                }

                mForfingEffectPanel.PlayEffectShow(() =>
                {
                    // Refreshes this panel first, then opens the details popup for the forged
                    // equipment, then closes this panel.
                    Init(mEquipData);
                    GameObject _go = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_GodWeaponDetailsPanel);
                    _go.GetComponent<GodWeaponDetailsManager>().Init(false, mEquipData);
                    PopViewManager.ClosePopPanel(gameObject);

                });
                break;
        }
    }
}
