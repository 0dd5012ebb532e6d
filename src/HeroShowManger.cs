/*
 * Drives the hero detail panel: it shows one hero's name, portrait, level, star-experience bar and
 * star icons, fills the equipment and magic slots, and builds the bag list that items are dragged
 * from. UpdateHero with seat data is the main entry point. It first resets the panel through the
 * HeroData overload, then fills equipment, rank title, previous/next arrows, skills and magic
 * slots from the seat. UpdateArenaShow reuses that path in a view-only mode that raises panel
 * depths and disables editing. While the panel is enabled, packet events trigger refreshes, and
 * the slots reach back to it through equipManagement and the static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class HeroShowManger : MonoBehaviour
{
	
    public GameObject BlackClose;
	
	public GameObject CloseBtn;
	
	public GameObject DetailBtn;
	
	public GameObject ChangeBtn;
	
	public GameObject SKillList;

	public GameObject LevelUpBtn;
	
	public GameObject EvolutionBtn;
	
	public GameObject Bag;

    public GameObject prefab;

    public GameObject mMagicPrefab;

    public UILabel heroName;
	
	public UISprite heroHead;
	
	public UISprite heroKind;

    public UITexture HeadPic;
	
	public UISprite Quality;
	
	public UILabel heroLevel;

    public UILabel heroExprience;

    public MySlotEquip[] slot;

    public MySlotMagic[] mSlotMagic;

    /// <summary>
    /// Set to true by the HeroData overload of UpdateHero and back to false by the seat overload.
    /// </summary>
    public bool IsNotUsed;

    /// <summary>
    /// Set only by the seat overload of UpdateHero. The HeroData overload leaves it as it was, so
    /// Change, HeroLevelUp and the runes view still see the last seat shown.
    /// </summary>
    public TroopSeatData seatData;

    public HeroData heroData;

    public UIButton sellBtn;

    public HeroDetailManager heroDetai;
    //官绝
    public UILabel guanJueLaber;

    /// <summary>
    /// Used directly as an index into the user's officer list in UpdateGuanjue, so it must be
    /// within that list's range.
    /// </summary>
    public int guanJueId;

    public UIProgressBar chipBar;

    public UILabel chipLaber;

    public UIButton chipShowBtn;

    public UIButton PromotionBtn;

    public GameObject xingxing;

    public UIGrid grid;

    public UIScrollView scrollView;

    public GameObject SkillBtn;

    public UISprite BlackSprite;

    public UISprite HeroColorPic;

    public UILabel heroEffect;

    public BagTweenManager bagTweenManager;

    public GameObject previousBtn;

    public GameObject NextBtn;

    /// <summary>
    /// Counts live instances so that OnDestroy clears the static instance only when the last one
    /// goes. The instance field itself always points at the most recently awakened panel.
    /// </summary>
    private static int instanceCount;

    /// <summary>
    /// Set by UpdateArenaShow and never cleared in this class. It makes Close only hide the panel,
    /// blocks Next and Previous, and passes the view-only flag on to slots, skills and the runes
    /// view.
    /// </summary>
    private bool isArenaShow;

    private int userLv;

    public UILabel playerNameLabel;

    public GameObject mMagicGoodsDetail;

    public GameObject IsCanLp;

    public GameObject IsCanEvo;

    public GameObject KitBagBtn;

    public GameObject checkRunesBtn;

    public GameObject FriendChipBtn;
    //洗练符盘
    public CheckHeroRunes checkRunesView;

    public NewHeroSkill_heroShow heroSkillChangeShow;

    public NewHeroSkill_selectSkill heroSkill_SelectSkill;

    public static HeroShowManger instance = null;
    private void Awake()
    {
        instance = this;
        instanceCount ++;
    }
	
	/// <summary>
	/// Button handlers are bound once here; the arrow handlers are bound later in ShowNextPrevious.
	/// SkillBtn uses += so that any handler already attached to it also keeps running.
	/// </summary>
	private void Start () 
	{
		UIEventListener.Get(CloseBtn).onClick=Close;

		UIEventListener.Get(ChangeBtn).onClick=Change;

        UIEventListener.Get(LevelUpBtn).onClick = HeroLevelUp;

        UIEventListener.Get(EvolutionBtn).onClick = Evolution;

        UIEventListener.Get(SkillBtn).onClick += ShowSkillPop;

        UIEventListener.Get(sellBtn.gameObject).onClick = SellHero;

        UIEventListener.Get(chipShowBtn.gameObject).onClick = ShowChipBtn;

        UIEventListener.Get(PromotionBtn.gameObject).onClick = Promotion;

        UIEventListener.Get(HeadPic.gameObject).onClick = HeroClick;

        UIEventListener.Get(checkRunesBtn).onClick = OnCheckRunesBtn;
	}

    private void OnDestroy()
    {
        instanceCount --;

        // If two panels overlap and the older one is destroyed, the count stays at 1 and instance
        // is kept.
        if (instanceCount <= 0)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Mirrors the hero's level-up and evolve flags onto the two badge objects. OnReceive calls
    /// this again on HERO_ADD so the badges follow hero updates.
    /// </summary>
    private void IsCanShow()
    {
        if (heroData.IsCanLevelUp)
        {
            IsCanLp.SetActive(true);
        }
        else
        {
            IsCanLp.SetActive(false);
        }
        if (heroData.IsCanEvolve)
        {
            IsCanEvo.SetActive(true);
        }
        else
        {
            IsCanEvo.SetActive(false);
        }
    }

    private void HeroClick(GameObject go)
    {
        AudioManager.Instance.HeroSpeak(heroData.heroPro);
    }

    private void Promotion(GameObject go)
    { 
        GameObject go1  = PopViewManager.CreatePopPanel("Lobby/PromotionPop");

        PromotionShow mPromotionShow = go1.GetComponent<PromotionShow>();

        mPromotionShow.Init(heroData,guanJueId);
    }

    private void ShowChipBtn(GameObject go)
    {
        GameObject go1 = PopViewManager.CreatePopPanel("Lobby/ShowChipPop");

        ShowChip mShowChip = go1.GetComponent<ShowChip>();

        mShowChip.Init(heroData);
    }

    private void SellHero(GameObject go)
    {
        // A nonzero tInHeroId blocks selling: a tip is shown and no sell popup opens.
        if (heroData.tInHeroId != 0)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("NewHeroSkillHeroShow_UnCompressSkillTips"));
        
            return;
        }
        GameObject go1 = PopViewManager.CreatePopPanel("Lobby/SellHeroPop");

        SellHeroManager mSellHeroManager = go1.GetComponent<SellHeroManager>();

        mSellHeroManager.Init(heroData);
    }

    private void ShowSkillPop(GameObject go)
    {
        NewHeroSkillShow newSkill = SKillList.GetComponent<NewHeroSkillShow>();
        if(isArenaShow){
            newSkill.Init(heroData,isArenaShow);
        }
        else{
            newSkill.Init(heroData);
        }
    }

    private void Evolution(GameObject go)
    {
        GameObject go1 = PopViewManager.CreatePopPanel("Lobby/HeroEvolve");

        HeroEvolveManager heroEvolve = go1.GetComponent<HeroEvolveManager>();

        heroEvolve.equipManagement = this;

        heroEvolve.Init(heroData);
    }


    private void HeroLevelUp(GameObject go)
    {
        GameObject go1 = PopViewManager.CreatePopPanel("Lobby/HeroLevelUp");

        HeroLevelUpManager levelUp = go1.GetComponent<HeroLevelUpManager>();

        levelUp.equipManagement = this;

        // Uses the seat data when the panel was filled from a seat; otherwise the popup gets only
        // the hero.
        if (seatData != null)
        {
            levelUp.Init(seatData);
        }
        else
        {
            levelUp.Init(heroData);
        }
    }
	
    /// <summary>
    /// Hands the current seat to SelectHeroManager as the position to change, switches it into
    /// selecting mode and closes this panel. It relies on seatData having been set by the seat
    /// overload of UpdateHero.
    /// </summary>
    private void Change(GameObject go)
    {
        UIPlayTween mUIPlay = SelectHeroManager.instance.GetComponent<UIPlayTween>();

        mUIPlay.Play(true);
        
        SelectHeroManager.instance.ChangePosition = seatData;

        SelectHeroManager.instance.SelectOrNot(true);

        SelectHeroManager.instance.grid[1].Reposition();

        PopViewManager.ClosePopPanel(gameObject);
    }

    private void Refresh()
    {
        SelectHeroManager.instance.grid[1].Reposition();
    }

    public void Close(GameObject go)
    {
        // In arena mode the panel is only hidden; the hero list tween and ClosePopPanel are
        // skipped.
        if (isArenaShow)
        {
            gameObject.SetActive(false);
            return;
        }
        UIPlayTween mUIPlay = SelectHeroManager.instance.GetComponent<UIPlayTween>();

        mUIPlay.Play(true);

        PopViewManager.ClosePopPanel(gameObject);
    }

    public void UpdateGuanjue()
    {
        //被动官爵
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList.Count > 0)
        {
            // When the downloaded banneret list is empty, the label is blanked instead of looked
            // up.
            BanneretPro guanJuePro = Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro;
            guanJueLaber.text = guanJuePro.mOfficerProList[guanJueId].tName;
        }
        else
        {
            guanJueLaber.text = string.Empty;
        }
    }

    public void UpdateHero(TroopSeatData date)
    {
        // The HeroData overload called below sets IsNotUsed to true, empties every equipment and
        // magic slot and clears the rank label. The seat-specific fills must therefore come after
        // it, and IsNotUsed is reset to false afterwards.
        IsNotUsed=false;
        seatData = date;
        heroData = seatData.mHeroData;
        UpdateHero(date.mHeroData);
        IsNotUsed=false;
        UpdateEquip(date);
        UpdateGuanjue();
        ShowNextPrevious(date);
        SKillList.GetComponent<NewHeroSkillShow>().Init(heroData);
        UpdateMagic(date);


    }

    /// <summary>
    /// isArenaShow 是否是竞技场浏览
    /// </summary>
    /// <param name="data"></param>
    public void UpdateArenaShow(TroopSeatData data,int userLv)
    {
        if (bagTweenManager == null)
        {
            bagTweenManager = GetComponent<BagTweenManager>();
        }
        this.userLv = userLv;
        isArenaShow = true;
        UpdateHero(data);
        // Stacks the arena view above other panels: the main panel at 300, the detail, skill list
        // and friend chip panels at 301, the friend chip scroll view at 302 and the Right child at
        // 303. A runes view created later in arena mode uses 310.
        int depth = 300;
        GetComponent<UIPanel>().depth = depth;
        heroDetai.transform.parent.GetComponent<UIPanel>().depth = depth + 1;
        SKillList.GetComponent<UIPanel>().depth = depth + 1;
        transform.FindChild("Right").GetComponent<UIPanel>().depth = depth + 3;
        bagTweenManager.FriendChip.GetComponent<UIPanel>().depth = depth+1;
        bagTweenManager.FriendChip.GetComponentInChildren<UIScrollView>().panel.depth = depth + 2;
        if (checkRunesView != null)
        {
            checkRunesView.gameObject.SetActive(false);
        }
        // Disables the change, level-up, evolve and bag buttons, and hides the arrows, chip
        // button, badges and close button, leaving the panel view-only.
        ChangeBtn.GetComponent<UIButton>().isEnabled = false;
        LevelUpBtn.GetComponent<UIButton>().isEnabled = false;
        EvolutionBtn.GetComponent<UIButton>().isEnabled = false;
        previousBtn.gameObject.SetActive(false);
        NextBtn.gameObject.SetActive(false);
        chipShowBtn.gameObject.SetActive(false);
        bagTweenManager.BagBtn.GetComponent<UIButton>().isEnabled = false;
        bagTweenManager.ResetToBegin();
        IsCanEvo.gameObject.SetActive(false);
        IsCanLp.gameObject.SetActive(false);
        // Opens the hero detail list if it is not already showing, so the arena view starts on the
        // details.
        if (!bagTweenManager.HeroDetailList.activeSelf)
        {
            bagTweenManager.DetailClick(gameObject);
        }
        CloseBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebinds the arrow handlers on every call and syncs seatIndex to the seat being shown, so
    /// Next and Previous step from it.
    /// </summary>
    private void ShowNextPrevious(TroopSeatData date)
    {
        previousBtn.SetActive(true);
        NextBtn.SetActive(true);

        UIEventListener.Get(previousBtn).onClick = Previous;

        UIEventListener.Get(NextBtn).onClick = Next;
        seatIndex = seatData.tSeatId;
    }

    /// <summary>
    /// Cursor into the troop seat dictionary used by Next and Previous; it carries over between
    /// calls.
    /// </summary>
    int seatIndex;

    public void Next(GameObject go)
    {
        if (isArenaShow)
        {
            return;
        }

        // Steps seatIndex forward, skipping ids missing from the seat dictionary and wrapping to 1
        // once the index passes 9. The search stops at the first seat holding a hero, or after 10
        // outer passes. Example: from seat 9 with seats 1 to 9 present, index 10 is missing and
        // above 9, so it wraps to 1 and seat 1 is tried.
        TroopSeatData mTroopSeatData;
        int i = 0;
        do
        {
            i++;
            seatIndex++;

            while (!Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.ContainsKey(seatIndex))
            {
                if (seatIndex <= 9)
                {
                    seatIndex++;
                }
                else
                {
                    seatIndex = 1;
                }
            }
            mTroopSeatData = Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList[seatIndex];
        } while (mTroopSeatData.mHeroData == null&&i!=10);

        UpdateHero(mTroopSeatData);
        
    }
     
    public void Previous(GameObject go)
    {
        if (isArenaShow)
        {
            return;
        }

        // Mirror of Next: steps downward and wraps to 9 once the index falls below 1, also capped
        // at 10 passes. Example: from seat 1 the index goes to 0, which is missing and below 1, so
        // seat 9 is tried next.
        TroopSeatData mTroopSeatData;
        int i = 0;
        do
        {
            i++;
            seatIndex--;

            while (!Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.ContainsKey(seatIndex))
            {
                if (seatIndex >= 1)
                {
                    seatIndex--;
                }
                else
                {
                    seatIndex = 9;
                }
            }
            mTroopSeatData = Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList[seatIndex];
        } while (mTroopSeatData.mHeroData == null && i != 10);

        UpdateHero(mTroopSeatData);
    }
	
	/// <summary>
	/// Shows a hero without seat context. Every equipment and magic slot is emptied with null, the
	/// rank label is cleared and IsNotUsed is set; seatData is left untouched.
	/// </summary>
	public void UpdateHero(HeroData date)
    {
		heroData=date;
		IsNotUsed=true;
		UpdateHeroInf(date);
		foreach(MySlotEquip equip in slot)
		{
			equip.Init(null);
		}

        foreach (MySlotMagic magic in mSlotMagic)
        {
            magic.Init(null);
        }
		guanJueLaber.text = string.Empty;

        InitHeroDetail();
    }
	
    public void UpdateHeroInf(HeroData date)
    {
        heroData = date;
        heroName.text = date.GetColorRGB() + date.heroPro.tName;
        Texture tex = Resources.Load("HeroTex/" + date.heroPro.tImgName.Trim()) as Texture;
        HeadPic.mainTexture = tex;
        
        heroLevel.text = "LV " + date.tLv;
        heroKind.spriteName = date.heroPro.RankerTypeName;
        Quality.spriteName = heroData.heroPro.mHeroNamePro.heroLvShowImg;

        int starExp;
        int upExp;
        
        starExp = date.tStarExp;
        
        upExp = date.GetUpStartCostExp();

        heroEffect.text = date.totalAdditionData.GetBattleEffect().ToString();
        // An upExp of zero or less counts as maxed out, giving an empty bar and a MAX label.
        // Otherwise the bar shows the ratio: starExp 30 and upExp 120 give 0.25 and the label
        // 30/120. The 1f factor keeps the division from being integer division.
        if (upExp <=0)
        {
            chipBar.value = 0; 
            chipLaber.text = "MAX";
        }
        else
        {
            chipBar.value = starExp * 1f / upExp;
            chipLaber.text = starExp + "/" + upExp;
        }
        HeroColorPic.spriteName = date.heroPro.tColorTypeImg;

        // The backing sprite stays at zero width until Sort measures the new star icons one frame
        // later.
        BlackSprite.gameObject.SetActive(true);
        BlackSprite.width = 0;
        // Old star icons are destroyed before new ones are added. The star count comes from the
        // officer star entry's tId, and no entry means no stars.
        foreach (Transform go in grid.transform)
        {
            Destroy(go.gameObject);
        }

        int xingxingNumer = date.mOfficerStarPro != null ? date.mOfficerStarPro.tId : 0;

        for (int i = 0; i < xingxingNumer; i++)
        {
            NGUITools.AddChild(grid.gameObject, xingxing);
        }

        grid.repositionNow = true;

        IsCanShow();

        InitHeroDetail();
        StartCoroutine(Sort());
    }

    /// <summary>
    /// Waits one frame so that the deferred destruction of the old stars has finished and the
    /// measured bounds cover only the new icons. The backing sprite's width is the bounds height
    /// plus 10: a height of 60 gives 70. A height of zero hides the sprite.
    /// </summary>
    IEnumerator Sort()
    {
        yield return null;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(grid.transform);
        BlackSprite.width = Mathf.RoundToInt(bounds.size.y + 10);
        if (bounds.size.y == 0)
        {
            BlackSprite.gameObject.SetActive(false);
        }
        
    }
    /// <summary>
    /// Points every slot back at this panel, then fills only the slots whose type appears in the
    /// seat's equipment map. Keys are one-based, so key 1 fills slot[0]. Slots without an entry
    /// keep the empty state left by the HeroData overload.
    /// </summary>
    private void UpdateEquip(TroopSeatData date)
    {
        foreach (var slot in slot)
        {
            slot.equipManagement = this;
        }
        foreach (var keyValue in date.mTroopEquipData)
        {
            if (isArenaShow)
            {
                slot[(int)keyValue.Key - 1].Init(keyValue.Value, isArenaShow);
            }
            else
            {
                slot[(int)keyValue.Key - 1].Init(keyValue.Value);
            }
        }

        InitHeroDetail();
    }

    /// <summary>
    /// Uses the same one-based mapping for magic slots, but each slot receives the whole seat data
    /// rather than its single MagicData.
    /// </summary>
    private void UpdateMagic(TroopSeatData date)
    {
        foreach (var slot in mSlotMagic)
        {
            slot.equipManagement = this;
        }
        foreach (KeyValuePair<MagicType, MagicData> data in date.mTroopMagicData)
        {
            if (isArenaShow)
            {
                mSlotMagic[(int)data.Key - 1].Init(date,isArenaShow);
            }
            else
            {
                mSlotMagic[(int)data.Key - 1].Init(date);
            }
        }

        InitHeroDetail();
    }

    /// <summary>
    /// Rebuilds the bag with every equipment item regardless of type, tagging each as draggable and
    /// marking it as in the bag. Items are laid out three per row in 100 by 100 cells.
    /// </summary>
    public void InitPackages() 
    {
        Debuger.Log("InitPackage");
        foreach (Transform go in Bag.transform)
        {
            Destroy(go.gameObject);
        }

        List<EquipData> equipDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetEquipDataList();

        foreach (EquipData equipData in equipDataList)
        {
            GameObject go = NGUITools.AddChild(Bag, prefab);
            EquipDropItem equip = go.GetComponent<EquipDropItem>();
            go.tag = "DragItem";
            equip.enabled = true;
            BagSlot bagSlot = go.GetComponent<BagSlot>();
            bagSlot.Init(equipData);

            bagSlot.isInBag = true;
        }

        UIGrid grid = Bag.GetComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Horizontal;
        grid.cellHeight = 100;
        grid.cellWidth = 100;
        grid.maxPerLine = 3;
        grid.repositionNow = true;
    }

    /// <summary>
    /// 装备类型 初始装备
    /// </summary>
   public void InitPackage(EquipType type)
   {
       // Children are destroyed now, and RefreshEquip adds the new ones a frame later, after Unity
       // has finished the deferred destruction.
       foreach (Transform go in Bag.transform)
       {
           Destroy(go.gameObject);
       }

       List<EquipData> equipDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetEquipDataList();
       StartCoroutine(RefreshEquip(equipDataList, type));
   }

    /// <summary>
    /// The last magic type the bag was filtered by; OnReceive reuses it to rebuild the bag after a
    /// magic item is worn or removed.
    /// </summary>
    MagicType mMagicType = MagicType.MAGIC_ATTACK;

   /// <summary>
   /// 法宝类型 初始法宝
   /// </summary>
   /// <param name="type"></param>
   public void InitPackage(MagicType type)
   {
       mMagicType = type;
       foreach (Transform go in Bag.transform)
       {
           Destroy(go.gameObject);
       }

       List<MagicData> mMagicDataList = Singleton<UserDataManager>.Instance.mMagicDataManager.GetUnUsedMagicDataList(type);
       
       StartCoroutine(RefreshEquip(mMagicDataList, type));
   }

   private IEnumerator RefreshEquip(List<EquipData> equipDataList,EquipType type)
   {
       yield return null;
       foreach (EquipData item in equipDataList)
       {
           // Only items whose type matches the clicked slot's type are listed.
           if (item.mEquipPro.tType == type)
           {
               GameObject go = NGUITools.AddChild(Bag, prefab);
               EquipDropItem equip = go.GetComponent<EquipDropItem>();
               equip.enabled = true;
               BagSlot bagSlot = go.GetComponent<BagSlot>();
               
               bagSlot .Init(item);
               go.tag = "DragItem";
               bagSlot.isInBag = true;
           }
       }

       UIGrid grid = Bag.GetComponent<UIGrid>();
       grid.arrangement = UIGrid.Arrangement.Horizontal;
       grid.cellHeight = 100;
       grid.cellWidth = 100;
       grid.maxPerLine = 3;
       grid.repositionNow = true;
   }

   /// <summary>
   /// Lists magic items scaled to 0.67 in a single vertical column with no per-line limit. The
   /// cells scale with them: 114 by 448 becomes about 76.4 by 300.2.
   /// </summary>
   private IEnumerator RefreshEquip(List<MagicData> mMagicDataList, MagicType type)
   {
       yield return null;
       float scalint = 0.67f;
       foreach (MagicData item in mMagicDataList)
       {
           // An item is kept only if no seat wears it in this type's magic slot and its catalogue
           // entry exists with the same type. A missing catalogue id other than 0 is logged. The
           // catalogue checks sit inside the seat loop, so they run once per seat.
           bool isExitSameMagicData = true;
           foreach (TroopSeatData mTroopSeatData in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.Values)
           {
               if (mTroopSeatData.mTroopMagicData[type].tMagicId == item.tMagicId)
               {
                   isExitSameMagicData = false;
               }
               
               if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mMagicEquipProList.ContainsKey(item.tMagicProId))
               {
                   if (item.tMagicProId != 0)
                   {
                       Debuger.LogError("MagicData error magicDataId :" + item.tMagicId+ "magicProId : " + item.tMagicProId);
                   }
                   isExitSameMagicData = false;
               }
               else if (Singleton<UserDataManager>.Instance.downLoadDataManager.mMagicEquipProList[item.tMagicProId].tType != type)
               {
                   isExitSameMagicData = false;
               }
           }

           if (isExitSameMagicData)
           {
               GameObject go = NGUITools.AddChild(Bag, mMagicPrefab);
               go.tag = "DragItem";
               go.transform.localScale = new Vector2(scalint, scalint);
               BagSlotMagic mBagSlotMagic = go.GetComponent<BagSlotMagic>();
               mBagSlotMagic.Init(item);
               mBagSlotMagic.isInBag = true;
           }
       }

       UIGrid grid = Bag.GetComponent<UIGrid>();
       grid.arrangement = UIGrid.Arrangement.Vertical;
       grid.cellHeight = 114*scalint;
       grid.cellWidth = 448 * scalint;
       grid.maxPerLine = 0;
       grid.repositionNow = true;
   }

    /// <summary>
    /// judge true shows the change button and hides and disables selling; false does the reverse.
    /// In both cases every equipment and magic slot gets isNotEquip, which makes the slots ignore
    /// drops and clicks.
    /// </summary>
    public void IsUsedHero(bool judge)
    {
        ChangeBtn.SetActive(judge);
        sellBtn.gameObject.SetActive(!judge);
        sellBtn.isEnabled = !judge;
        foreach (var slot in slot)
        {
            slot.isNotEquip = true;
        }
        foreach (var slot in mSlotMagic)
        {
            slot.isNotEquip = true;
        }
    }

    public void InitHeroDetail()
    {
        heroDetai.Init(heroData);
    }

    /// <summary>
    /// Subscribes only while enabled, so a hidden panel ignores packet events.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Magic wear and removal reload the current seat from troop data through SelectHeroManager's
    /// panel reference and refill the bag with mMagicType; a magic upgrade reloads the seat only.
    /// HERO_ADD refreshes the power text and badges, FRIEND_CHIP_INIT refreshes the detail, and
    /// EQUIP_ADD_GEM redraws the whole seat view.
    /// </summary>
    void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.HERO_ADD:
                heroEffect.text = heroData.totalAdditionData.GetBattleEffect().ToString();
                IsCanShow();
                break;
            case Opcodes.KIT_BAG_MAGIC_UNWEAR:
                Debuger.LogError("卸下法宝");
                PopViewManager.CloseSecondPopPanel(mMagicGoodsDetail);

                SelectHeroManager.instance.UpdateHeroPosition(heroData.tHeroId);
                SelectHeroManager.instance.heroShowManager.UpdateHero(Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList[seatData.tSeatId]);
                SelectHeroManager.instance.heroShowManager.InitPackage(mMagicType); 
                break;
            case Opcodes.KIT_BAG_MAGIC_WEAR:
                Debuger.LogError("穿戴法宝");
                SelectHeroManager.instance.UpdateHeroPosition(heroData.tHeroId);
                SelectHeroManager.instance.heroShowManager.UpdateHero(Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList[seatData.tSeatId]);
                SelectHeroManager.instance.heroShowManager.InitPackage(mMagicType);
                break;
            case Opcodes.KIT_BAG_MAGIC_UPGRADE:
                Debuger.LogError("强化法宝成功");
                SelectHeroManager.instance.UpdateHeroPosition(heroData.tHeroId);
                SelectHeroManager.instance.heroShowManager.UpdateHero(Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList[seatData.tSeatId]);
                break;
            case Opcodes.FRIEND_CHIP_INIT:
                InitHeroDetail();
                break;
            case Opcodes.EQUIP_ADD_GEM:
                UpdateHero(seatData);
                break;
        }
    }

    public void OnCheckRunesBtn(GameObject checkRunesBtn)
    {
        // The runes view is created once as a child and then reused. In arena mode its depth of
        // 310 puts it above the 300 to 303 panels set in UpdateArenaShow, and it also receives
        // userLv.
        if (checkRunesView == null)
        {
            checkRunesView = PopViewManager.CreateChildPopPanel("Lobby/HeroRunesTips",transform).GetComponent<CheckHeroRunes>();
            if (isArenaShow)
            {
                checkRunesView.GetComponent<UIPanel>().depth = 310;
            }
        }
        if (isArenaShow)
        {
            checkRunesView.SetHero(seatData,userLv);
        }
        else
        {
            checkRunesView.SetHero(seatData);
        }
        checkRunesView.gameObject.SetActive(true);
    }

    public void ShowSkillChange()
    {
        // Created on first use as a child of this panel, then reused and re-initialised with the
        // current hero.
        if (heroSkillChangeShow == null)
        {
            GameObject go = PopViewManager.CreateChildPopPanel("Lobby/NewSkillChange", transform);
            heroSkillChangeShow = go.GetComponent<NewHeroSkill_heroShow>();
        }
        heroSkillChangeShow.gameObject.SetActive(true);

        heroSkillChangeShow.Init(heroData);
    }

    public void ShowSelectSkillHero(HeroSkillData heroSkillData)
    {
       // Created on first use as a child of this panel, then reused for each skill passed in.
       if (heroSkill_SelectSkill == null)
        {
            GameObject go = PopViewManager.CreateChildPopPanel("Lobby/NewSkillSelectHero", transform);
            heroSkill_SelectSkill = go.GetComponent<NewHeroSkill_selectSkill>();
        }
        heroSkill_SelectSkill.gameObject.SetActive(true);

        heroSkill_SelectSkill.Init(heroSkillData);
    }
}
