/*
 * Runs the hero evolve panel. Init loads the hero's before and after levels, portraits and stat
 * growth, then asks the turn data manager for the recipe and places one EvolvePosition per cost
 * slot under Step1. Clicking a slot opens step 2 (item loot) or step 3 (hero list), whose
 * selection lands in the shared list of hero ids. Evolve checks level, recipe, materials and
 * silver before sending HERO_TURN. The HERO_TURN reply shows the success popup and rebuilds the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroEvolveManager : MonoBehaviour {

	public GameObject backGroud;
    public UILabel beforeLv;
    public UILabel afterLv;
	public UISprite beforeHead;
	public UISprite afterHead;
    public UISprite beforeBack;
    public UISprite afterBack;
	public UISprite heroHead;
    public UISprite heroType;
	public UISprite heroHead2;
    public UISprite heroType2;
    public UILabel atkGrow;
    public UILabel HpGrow;
    public UILabel defGrow;
    public UIButton ShowFormula;
    
    public HeroData heroData;

    public GameObject Step1;
    public GameObject Step2;
    public GameObject Step3;

    public EvolvePosition prefab1;

    public Transform tran1;
    public Transform tran2;
    public Transform tran3;

    public UISprite line;
    public UISprite line1;
    public UILabel Cost;

    public UIButton EvolveBtn;

    public HeroShowManger equipManagement;
    public GameObject toggle1;
    public GameObject toggle2;

    public UIButton levelUpBtn;
    /// <summary>
    /// Tracks every slot object created by OneEvolve, TwoEvolve and ThreeEvolve, so Init can
    /// destroy them before building a new recipe.
    /// </summary>
    private List<GameObject> prefablist = new List<GameObject>();
    /// <summary>
    /// Hero ids chosen as evolve material. The list is overwritten by EvolvePosition.Init and
    /// HeroEvolveList.GetSelectNum, and it is sent with HERO_TURN.
    /// </summary>
    public List<int> list = new List<int>();
    /// <summary>
    /// 右边动画相关
    /// </summary>
    public GameObject Left;
    public GameObject Right;

    public UISprite BeforeSprite;
    public UISprite BeforeHead;
    public UILabel BeforeText;

    public UISprite AfterSprite;
    public UISprite AfterHead;

    /// <summary>
    /// HeroEvolveList switches this label on only when no hero can be offered.
    /// </summary>
    public UILabel Tip;

    public UISprite heroStar1;
    public UISprite heroStar2;
    /// <summary>
    /// Current and next-stage attack, hp and defence, cached by Init and passed in that order to
    /// the success popup.
    /// </summary>
    private int TempAtk;
    private int TempHp;
    private int TempDefend;
    private int TempAtk2;
    private int TempHp2;
    private int TempDefend2;
    public GameObject IsCanLp;
    public GameObject IsCanEvo;
    /// <summary>
    /// Shows the level-up and evolve indicators from the hero's own flags.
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
        if (heroData.IsCanEvolve == true)
        {
            IsCanEvo.SetActive(true);
        }
        else
        {
            IsCanEvo.SetActive(false);
        }
    }
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means packets are handled only while the
    /// panel is active. The static event drops this handler whenever the panel is disabled.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.HERO_TURN:
                Debuger.Log("sucess");
                // The popup must be initialised before Init below, because Init recomputes the
                // cached stats for the new stage.
                GameObject suc = PopViewManager.CreatePopPanel("Lobby/HeroEvolveSuccess");
                suc.GetComponent<HeroEvolveSuccess>().Init(heroData, new int[] { this.TempAtk, this.TempHp, this.TempDefend, this.TempAtk2, this.TempHp2, this.TempDefend2 });
                // Rebuilds the panel from heroData after the turn, then refreshes the hero show
                // panel and the selection list, and slides the side panels back.
                Init(heroData);
                EvolveCompelete();
                Left.GetComponent<TweenPosition>().PlayReverse();
                Right.GetComponent<TweenPosition>().PlayReverse();
                HeroShowManger.instance.InitHeroDetail();
                break;
            case Opcodes.HERO_ADD:
                // A HERO_ADD only refreshes the level-up and evolve indicators.
                IsCanShow();
                break;
            case Opcodes.USER_ATTR_CHANGE:
                // Attribute changes rebuild the whole panel, which also recolours the silver cost
                // through GetEvolveList.
                Init(heroData);
                break;
            default:
                break;
        }
            
    }

    /// <summary>
    /// Pushes the evolved hero to the hero show panel and rebuilds the hero selection list.
    /// </summary>
    private void EvolveCompelete()
    {
        equipManagement.UpdateHeroInf(heroData);

        SelectHeroManager.instance.Init();
    }

	// Use this for initialization
	void Start () {
		UIEventListener.Get(backGroud).onClick = Close;
		UIEventListener.Get(EvolveBtn.gameObject).onClick = Evolve;
        UIEventListener.Get(toggle1.gameObject).onClick = ShowStep1;
        UIEventListener.Get(levelUpBtn.gameObject).onClick = ShowLevelUp;
        UIEventListener.Get(ShowFormula.gameObject).onClick = ShowFormulaPanel;
        UIEventListener.Get(BeforeSprite.gameObject).onClick = ShowLevelUp;
        // The panel starts on the step-one tab.
        ShowStep1(null);
	}

    void ShowFormulaPanel(GameObject go)
    {
        HeroTurnShowData data =
            Singleton<UserDataManager>.Instance.mHeroTurnDataManager.GetHeroTurnShowData(heroData);
        // With no turn record, the tip is shown and both side panels tween back. Otherwise Right
        // is activated first so its tween is visible, both tweens flip direction, and the tabs
        // reset to step one.
        if (data==null)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("HeroEvolveManager_ShowFormulaPanel_ShowTextTips"));
            Left.GetComponent<TweenPosition>().PlayReverse();
            Right.GetComponent<TweenPosition>().PlayReverse();
        }
        else
        {
            if (!Right.activeSelf)
            {
                Right.SetActive(true);
            }
            Left.GetComponent<TweenPosition>().Toggle();
            Right.GetComponent<TweenPosition>().Toggle();
            ShowStep1(null);
        }
    }

    public void SetActiveFalse()
    {
        // Right is hidden only when Left's tween is set to play in reverse, that is, after the
        // panels were slid back.
        if (Left.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Reverse)
        {
            Right.SetActive(false);
        }
    }
    void ShowLevelUp(GameObject go)
    {
        GameObject go1 = PopViewManager.CreatePopPanel("Lobby/HeroLevelUp");
        HeroLevelUpManager hero = go1.GetComponent<HeroLevelUpManager>();
        hero.Init(heroData);
        // Gives the level-up popup a back reference to this manager.
        hero.heroEvolveManager = this;
    }

    public void ShowStep1(GameObject go)
    {
        // Resets the tab state: tab one is checked, tab two is hidden, and only Step1 is shown.
        toggle1.GetComponent<UIToggle>().value = true;
        toggle2.SetActive(false);
        Step1.SetActive(true);
        Step2.SetActive(false);
        Step3.SetActive(false);
    }
    void Evolve(GameObject go)
    {
        ItemPro itemPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mItemProList[101];
        HeroTurnShowData data =
            Singleton<UserDataManager>.Instance.mHeroTurnDataManager.GetHeroTurnShowData(heroData);
        // The checks run in order: hero at max level, recipe present, each material enough, then
        // silver. The first failing check stops the request.
        if (heroData.tLv < heroData.heroPro.tMaxLv)
        {
            Singleton<PacketManager>.Instance.ShowErrCode(Errcode.ERR_HERO_LV_NOT_FULL);
            return;
        }
        if (data == null)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("HeroEvolveManager_ShowFormulaPanel_ShowTextTips"));
            return;
        }
        for (int i = 0; i < data.mHeroOfferShowDataList.Count; i++)
        {
            // A shortage of any material stops the request and logs the card's name.
            if (!GlobalModule.Instance.IsRequestEnough(data.mHeroOfferShowDataList[i].mCard,
                data.mHeroOfferShowDataList[i].mCostNum))
            {
                Debuger.LogError(data.mHeroOfferShowDataList[i].mCard.GetName());
                return;
            }
        }
        // IsRequestEnough receives a delegate holding the same request and snapshot as below. When
        // it reports false, the method returns without sending from here.
        if (!GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, data.mTurnCostSliver, delegate
        {
            Singleton<SendPacket>.Instance.HERO_TURN(heroData.tHeroId, list);
            Singleton<UserDataManager>.Instance.mHeroTurnDataManager.InitBeforeHeroTurnShowMsg(heroData);
            
        }))
        {
            return;
        }
   

        // Sends the hero id with the selected material ids, then records the pre-turn state
        // through InitBeforeHeroTurnShowMsg.
        Singleton<SendPacket>.Instance.HERO_TURN(heroData.tHeroId,list);
        Singleton<UserDataManager>.Instance.mHeroTurnDataManager.InitBeforeHeroTurnShowMsg(heroData);
    }

	void Close(GameObject go)
	{
        AudioManager.Instance.PlayAudio(1015);
	    PopViewManager.ClosePopPanel(gameObject);
	}

	public string Get02Name(int i)
	{
		// Casts the int to HeroColorTypeEnum to index the color table and returns its second
		// background sprite name.
		return Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroColorProList[(HeroColorTypeEnum)i].mCommonColorTypePro.tBgSpriteName2;
	}
    /// <summary>
    /// 将要转生的对象
    /// </summary>
    /// <param name="data"></param>
    public void Init(HeroData data)
    {
        // Slots from a previous Init are destroyed before the new recipe is built.
        foreach (var item in prefablist)
        {
            Destroy(item);
        }
        heroData = data;
        if (data == null)
        {
            Debuger.Log("evolve null");
        }
        // The before label shows the current level and the after label shows the stage's max
        // level.
        beforeLv.text = string.Format(LabelDescManager.GetStr("HeroEvolveManager_Init_beforeLv"), data.tLv);
        afterLv.text = string.Format(LabelDescManager.GetStr("HeroEvolveManager_Init_afterLv"), data.heroPro.tMaxLv);
        KitBagAtlasManager.Instance.SetSprite(beforeHead, data.heroPro.tImgName);
        KitBagAtlasManager.Instance.SetSprite(BeforeHead, data.heroPro.tImgName);
        KitBagAtlasManager.Instance.SetSprite(afterHead, data.heroPro.tImgName);
        KitBagAtlasManager.Instance.SetSprite(heroHead, data.heroPro.tImgName);
        KitBagAtlasManager.Instance.SetSprite(heroHead2, data.heroPro.tImgName);
        heroStar1.spriteName = data.StarImg;
        heroStar2.spriteName = data.StarImg;
        beforeBack.spriteName = data.heroPro.tColorTypeImg;
		// With a next stage, each growth label shows the current and next values, and both sets
		// are cached for the success popup. Without one, only the current values are shown.
		if (data.heroPro.GetNextPro()!=null)
		{
            atkGrow.text = string.Format(LabelDescManager.GetStr("HeroEvolveManager_Init_atkGrow1"), data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).atk, data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).atk);
            HpGrow.text = string.Format(LabelDescManager.GetStr("HeroEvolveManager_Init_HpGrow1"), data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).hp, data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).hp);
            defGrow.text = string.Format(LabelDescManager.GetStr("HeroEvolveManager_Init_defGrow1"), data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).defend, data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).defend);
            TempAtk = data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).atk;
            TempHp = data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).hp;
            TempDefend = data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).defend;
            TempAtk2 = data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).atk;
            TempHp2 = data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).hp;
            TempDefend2 = data.heroPro.GetNextPro().GetAdditionData(data.tLv, data.MOfficerStarPro.tId).defend;
            
		}
        else
        {
            atkGrow.text = LabelDescManager.GetStr("HeroEvolveManager_Init_atkGrow2") 
                + data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).atk;
            HpGrow.text = LabelDescManager.GetStr("HeroEvolveManager_Init_HpGrow2") 
                + data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).hp;
            defGrow.text = LabelDescManager.GetStr("HeroEvolveManager_Init_defGrow2") 
                + data.heroPro.GetAdditionData(data.tLv, data.MOfficerStarPro.tId).defend;
        }
        heroType.spriteName = data.heroPro.tColorTypeImg;
        // Falls back to the current color image when GetNextLevel is null, so the before and after
        // backgrounds then match.
        if (data.heroPro.GetNextLevel!=null)
        {
            afterBack.spriteName = data.heroPro.GetNextLevel.tColorTypeImg;
            heroType2.spriteName = data.heroPro.GetNextLevel.tColorTypeImg;
        }
        else
        {
            afterBack.spriteName = data.heroPro.tColorTypeImg;
            heroType2.spriteName = data.heroPro.tColorTypeImg;
        }

        
        BeforeSprite.spriteName = data.heroPro.tColorTypeImg;

        if (data.heroPro!=null)
        {
            // Picks one of two text formats depending on whether the hero has reached its max
            // level; both formats receive the level and the max.
            if (data.tLv < data.heroPro.tMaxLv)
            {
                BeforeText.text = string.Format(LabelDescManager.GetStr("HeroEvolveManager_Init_BeforeText1"), data.tLv, data.heroPro.tMaxLv);
            }
            else
            {
                BeforeText.text = string.Format(LabelDescManager.GetStr("HeroEvolveManager_Init_BeforeText2"), data.tLv, data.heroPro.tMaxLv);
            }
        }
        else
        {
            BeforeText.text = data.tLv.ToString();
        }

        // The indicators and the recipe slots are rebuilt last, after heroData has been set,
        // because both read it.
        IsCanShow();

        GetEvolveList();



    }

    public void GetEvolveList()
    {
        HeroTurnShowData data =
            Singleton<UserDataManager>.Instance.mHeroTurnDataManager.GetHeroTurnShowData(heroData);
		// Without a recipe, the cost label shows a fixed message, the connector lines and the
		// before icon are cleared, and no slots are created.
		if (data == null)
		{
            Cost.text = LabelDescManager.GetStr("HeroEvolveManager_GetEvolveList_Cost");
			line1.spriteName = string.Empty;
			line.spriteName = string.Empty;
			BeforeHead.spriteName = string.Empty;

            BeforeText.text = string.Empty;
            BeforeSprite.spriteName = string.Empty;
			return;
		}
        int cost = data.mTurnCostSliver;
        List<HeroOfferShowData> list = data.mHeroOfferShowDataList;
        Debuger.Log("heroList.count+"+list.Count);
        // The slot count decides the layout. Counts other than 1, 2 or 3 create no slots but still
        // show the cost.
        switch (list.Count)
        {
            case 1:
                OneEvolve(list);
                break;
            case 2:
                TwoEvolve(list);
                break;
            case 3:
                ThreeEvolve(list);
                break;
            default:
                //此条件目标数据出错
                break;
        }
        // The colour tag is added only when current silver is below the cost. For example, 500
        // silver against a cost of 800 renders "[FF0000]800" after the prefix text.
        Cost.text = LabelDescManager
            .GetStr("HeroEvolveManager_GetEvolveList_Cost2")
                    + (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER) < cost ? "[FF0000]" : string.Empty)
                    + cost.ToString();

    }

    public void OneEvolve(List<HeroOfferShowData> list)
    {
        line1.spriteName = string.Empty;
        this.line.spriteName = "2ge";
        // Each slot is a fresh copy of prefab1 with its manager back-reference set, so its click
        // can open step 2 or step 3.
        GameObject go = Instantiate(prefab1.gameObject) as GameObject;
        prefablist.Add(go);
        EvolvePosition position = go.GetComponent<EvolvePosition>();
        position.heroEvolveManager = this;
        // The parent is set before the world position, so the slot joins Step1's hierarchy and
        // then sits exactly on the anchor; scale is reset to one after reparenting.
        position.transform.parent = Step1.transform;
        position.transform.position = tran3.position;
        position.transform.localScale = Vector3.one;
        position.Init(list[0]);
    }

    public void TwoEvolve(List<HeroOfferShowData> list)
    {
        // Two slots take tran2 and tran3, leaving tran1 empty; three slots fill tran1 to tran3 in
        // list order.
        line.spriteName = "3ge";
        line1.spriteName = string.Empty;
        GameObject go = Instantiate(prefab1.gameObject) as GameObject;
        prefablist.Add(go);
        EvolvePosition position = go.GetComponent<EvolvePosition>();
        position.heroEvolveManager = this;
        position.transform.parent = Step1.transform;
        position.transform.position = tran2.position;
        position.transform.localScale = Vector3.one;
        position.Init(list[0]);

        go = Instantiate(prefab1.gameObject) as GameObject;
        EvolvePosition position1 = go.GetComponent<EvolvePosition>();
        position1.heroEvolveManager = this;
        prefablist.Add(go);
        position1.transform.parent = Step1.transform;
        position1.transform.position = tran3.position;
        position1.transform.localScale = Vector3.one;
        position1.Init(list[1]);
    }

    public void ThreeEvolve(List<HeroOfferShowData> list)
    {
        line.spriteName = "3ge";
        line1.spriteName = string.Empty;
        GameObject go = Instantiate(prefab1.gameObject) as GameObject;
        prefablist.Add(go);
        EvolvePosition position = go.GetComponent<EvolvePosition>();
        position.heroEvolveManager = this;
        position.transform.parent = Step1.transform;
        position.transform.position = tran1.position;
        position.transform.localScale = Vector3.one;
        position.Init(list[0]);

        go = Instantiate(prefab1.gameObject) as GameObject;
        prefablist.Add(go);
        EvolvePosition position1 = go.GetComponent<EvolvePosition>();
        position1.heroEvolveManager = this;
        position1.transform.parent = Step1.transform;
        position1.transform.position = tran2.position;
        position1.transform.localScale = Vector3.one;
        position1.Init(list[1]);

        go = Instantiate(prefab1.gameObject) as GameObject;
        prefablist.Add(go);
        EvolvePosition position2 = go.GetComponent<EvolvePosition>();
        position2.heroEvolveManager = this;
        position2.transform.parent = Step1.transform;
        position2.transform.position = tran3.position;
        position2.transform.localScale = Vector3.one;
        position2.Init(list[2]);

    }

    public void ShowEquipList(HeroOfferShowData data)
    {
        // Switches to tab two and Step2, whose PropLootManager is filled with the offer. The right
        // preview shows the item image with no head.
        toggle1.GetComponent<UIToggle>().value = false;
        toggle2.GetComponent<UIToggle>().value = true;
        toggle2.SetActive(true);
        Step1.SetActive(false);
        Step2.SetActive(true);
        PropLootManager step2 = Step2.GetComponent<PropLootManager>();
        step2.Init(data);
        
        AfterHead.spriteName = string.Empty;
        KitBagAtlasManager.Instance.SetSprite(AfterSprite, data.mCard.GetImg());
        AfterSprite.spriteName = data.mCard.GetImg();
    }

    public void ShowHeroList(HeroOfferShowData data)
    {
        // Switches to tab two and Step3. HeroEvolveList gets this manager before Init so its rows
        // and confirm button can reach back. The right preview shows this hero's portrait and
        // color image.
        toggle1.GetComponent<UIToggle>().value = false;
        toggle2.GetComponent<UIToggle>().value = true;
        toggle2.SetActive(true);
        Step1.SetActive(false);
        Step3.SetActive(true);
        HeroEvolveList step3 = Step3.GetComponent<HeroEvolveList>();
        step3.heroEvolveManager = this;
        step3.Init(data);

        HeroTurnShowData heroData =
           Singleton<UserDataManager>.Instance.mHeroTurnDataManager.GetHeroTurnShowData(this.heroData);
       
        KitBagAtlasManager.Instance.SetSprite(afterHead, this.heroData.heroPro.GetImg());
        KitBagAtlasManager.Instance.SetSprite(AfterSprite, this.heroData.heroPro.tColorTypeImg);
        KitBagAtlasManager.Instance.SetSprite(AfterHead, this.heroData.heroPro.GetImg());
    }
}
