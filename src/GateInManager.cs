/*
 * Lobby popup that leads into the main-line gates and the elite gates and shows the stamina
 * counter. Awake publishes the static Instance, wires the three buttons, sets the new-feature
 * icons and starts the stamina refresh loop. The gate and elite panels are created as children on
 * first use and reused; entering them directly, or through FightingBack after a battle, calls
 * their Init methods before the slide-in. Server replies about stamina and sweeps restart the
 * refresh loop, and closing a child panel re-evaluates both new icons.
 */
using UnityEngine;
using System.Collections;

public class GateInManager : CommonSecondPop {

	/// <summary>
	/// Mode of a GateBtn; GateManager declares its own separate PopType.
	/// </summary>
	public enum PopType
	{
		Gate,
		Elite
	}
	public GameObject mainLineBtn;
	public UIButton eliteBtn;
	public GameObject buyMuscleBtn;
	public UILabel muscleLabel;
    public GameObject newSprite;                    //进入精英新功能图标
    public GameObject gateNewSprite;                //进入普通关卡新功能图标

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; GateBtn calls through it to refresh the gate icon.
    /// </summary>
    public static GateInManager Instance = null;

	/// <summary>
	/// Created lazily by EnterGate or FightingBack and kept for reuse, as is eliteManager by the
	/// elite paths.
	/// </summary>
	private GateManager gateManger;
    private NewEliteManager eliteManager;

	protected override void Awake () {

		// Instance is assigned before base.Awake runs.
		Instance = this;

		UIEventListener.Get(this.mainLineBtn).onClick += this.EnterFunc;
		UIEventListener.Get(this.eliteBtn.gameObject).onClick += this.EnterFunc;
		UIEventListener.Get(this.buyMuscleBtn).onClick += this.BuyMuscle;

		base.Awake ();
        SetEliteNewSpriteState();
        SetGateNewSpriteState();

        // Started by name so OnReceive can stop and restart it with the string overloads.
        StartCoroutine("RefreshMuscleNum");
	}

    /// <summary>
    /// 设置精英新功能图标是否显示
    /// </summary>
    public void SetEliteNewSpriteState()
    {
        GatePro gateMaxPassed = UserDataManager.Instance.mGateDataManager.mGateData.mGatePro;
        GatePro firstEliteOpenGate = UserDataManager.Instance.downLoadDataManager.mFirstEliteOpenGate;

        newSprite.gameObject.SetActive(false);

        // Elite stays locked, with the button at half alpha and no icon, until the highest passed
        // gate's id reaches the first elite gate's id; once unlocked, the icon shows if any of the
        // outer, chapter or gate elite features is still unentered.
        if (firstEliteOpenGate.tId > gateMaxPassed.tId)
        {
            SetBtnAlpha(this.eliteBtn, 0.5f);
        }
        else
        {
            SetBtnAlpha(this.eliteBtn,1f);
            if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteOut].tIsEnter == (int)FeatureEnterResultEnum.FeatureEnterResultEnumNo)
            {
                newSprite.gameObject.SetActive(true);
            } 
            else if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteChapter].tIsEnter == (int)FeatureEnterResultEnum.FeatureEnterResultEnumNo)
            {
                newSprite.gameObject.SetActive(true);
            }
            else if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteGate].tIsEnter == (int)FeatureEnterResultEnum.FeatureEnterResultEnumNo)
            {
                newSprite.gameObject.SetActive(true);
            }
        }
    }

    public void SetGateNewSpriteState()
    {
        gateNewSprite.gameObject.SetActive(false);
        // The icon shows while either the gate chapter or the gate feature is still unentered; the
        // lobby's tips count is refreshed in every case.
        if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGateChapter].tIsEnter == (int)FeatureEnterResultEnum.FeatureEnterResultEnumNo)
        {
            gateNewSprite.gameObject.SetActive(true);
        }
        else if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGate].tIsEnter == (int)FeatureEnterResultEnum.FeatureEnterResultEnumNo)
        {
            gateNewSprite.gameObject.SetActive(true);
        }

        LobbyManager.Instance.RefreshTipsNum();
    }

	private void EnterFunc(GameObject sender)
	{
		// Dispatch depends on the button GameObjects being named exactly EliteBtn and MainLineBtn;
		// any other name does nothing.
		switch (sender.name) {
		case "EliteBtn":
			this.EnterElite();
			break;
		case "MainLineBtn":
			this.EnterGate();
			// The main line always hides the menu; EnterElite hides it only after passing its
			// unlock check.
			HideMenu();
			break;
		}
	}

	/// <summary>
	/// Enters the fighting back.
	/// </summary>
	public void FightingBack()
	{
		// Hiding is deferred to the end of the frame by HideMenuWait.
		StartCoroutine (HideMenuWait ());
		if (GlobalModule.Instance.playerFightingWith == FightingWith.Level) 
		{
			if(gateManger == null)
			{
				gateManger = PopViewManager.CreateChildPopPanel("Lobby/GatePanel",this.transform).GetComponent<GateManager>();
			}
			// InitGate resets to the chapter view, then FightingBack jumps to the level list of
			// the stored current chapter; calling them in reverse order would hide the back button
			// again.
			gateManger.InitGate();
			gateManger.FightingBack();
			if(IsNeedShow(gateManger.gameObject))
			{
				// Returning from battle uses a 0.1 s slide, against 0.5 s on normal entry.
				PopViewAnimManager.PlayIn (gateManger.gameObject, PopViewInOutAnim.RightToLeft, 0.1f, null, string.Empty);
			}
		} 
		else if (GlobalModule.Instance.playerFightingWith == FightingWith.Elite)
		{
			if(eliteManager == null)
			{
				eliteManager = PopViewManager.CreateChildPopPanel("Lobby/ElitePanel",this.transform).GetComponent<NewEliteManager>();
			}
			eliteManager.InitElite();
			eliteManager.FightingBack();
			if(IsNeedShow(eliteManager.gameObject))
			{
				PopViewAnimManager.PlayIn (eliteManager.gameObject, PopViewInOutAnim.RightToLeft, 0.1f, null, string.Empty);
				eliteManager.PlayIn();
			}
		}
	}
	IEnumerator HideMenuWait()
	{
		yield return new WaitForEndOfFrame();
		HideMenu ();
	}
	private void EnterGate()
	{
		if(gateManger == null)
		{
			gateManger = PopViewManager.CreateChildPopPanel("Lobby/GatePanel",this.transform).GetComponent<GateManager>();
		}
		gateManger.InitGate();
		if(IsNeedShow(gateManger.gameObject))
		{
			PopViewAnimManager.PlayIn (gateManger.gameObject, PopViewInOutAnim.RightToLeft, 0.5f, null, string.Empty);
		}
	}

	private void EnterElite()
	{
		GatePro gateMaxPassed = UserDataManager.Instance.mGateDataManager.mGateData.mGatePro;
		GatePro firstEliteOpenGate = UserDataManager.Instance.downLoadDataManager.mFirstEliteOpenGate;
		// Locked elite: a tip names the chapter and gate that unlock it, and nothing opens.
		if(firstEliteOpenGate.tId > gateMaxPassed.tId)
		{
			string tipsStr = LabelDescManager.GetStr("GateInManager_EnterTips");
			GateChapterPro GCPro = UserDataManager.Instance.downLoadDataManager.gateChapterProList[firstEliteOpenGate.tChapterId];
			GlobalModule.Instance.ShowTextTips(string.Format(tipsStr,GCPro.tName,firstEliteOpenGate.tName));
			return;
		}

        // The first entry into the elite section is reported and its icon hidden.
        if (UserDataManager.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteOut].tIsEnter == (int)FeatureEnterResultEnum.FeatureEnterResultEnumNo)
        {
            SendPacket.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteOut);
            newSprite.gameObject.SetActive(false);
        }
		HideMenu ();
		if(eliteManager == null)
		{
			eliteManager = PopViewManager.CreateChildPopPanel("Lobby/ElitePanel",this.transform).GetComponent<NewEliteManager>();
		}
		eliteManager.InitElite();
		if(IsNeedShow(eliteManager.gameObject))
		{
			PopViewAnimManager.PlayIn (eliteManager.gameObject, PopViewInOutAnim.RightToLeft, 0.5f, null, string.Empty);
            eliteManager.PlayIn();
		}
		
	}

	public override void OtherPlayOutAnim (GameObject target)
	{
		PopViewAnimManager.PlayOut (target, PopViewInOutAnim.LeftToRight, 0.5f, null, string.Empty);
        // The elite panel also gets its own PlayOut; afterwards both new icons are recomputed,
        // since entering gates may have changed feature-enter states.
        if (eliteManager != null && target == eliteManager.gameObject)
            eliteManager.PlayOut();
		
        SetGateNewSpriteState();
        SetEliteNewSpriteState();

	}

	protected override void OnReceive (Opcodes protocolID)
	{
		switch (protocolID) {
		case Opcodes.USER_MUSCLE_RECOVER:
        case Opcodes.USER_MUSCLE_BUY:
        case Opcodes.GATE_SWEEP:
            // Stopping and then starting by name keeps a single refresh loop running and redraws
            // the label at once.
            StopCoroutine("RefreshMuscleNum");
            StartCoroutine("RefreshMuscleNum");
			break;
		case Opcodes.ELITE_SWEEP:// 精英副本扫荡
        case Opcodes.ELITE_GOLD_SWEEP://精英扫荡
				// The flag is set before the result panel is created; the elite list refresh goes
				// through eliteManager, which must already exist from an elite entry.
				SweepManager.isEliteSweep = true;
				PopViewManager.CreatePopPanel("Lobby/SweepResultPanel");
                StopCoroutine("RefreshMuscleNum");
                StartCoroutine("RefreshMuscleNum");
                eliteManager.eliteListManager.Refresh();
				break;
            }
	}

	private void BuyMuscle(GameObject sender)
	{
        int gap = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_GAP);
        int num = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_NUM);
		// The prompt appears only when gold suffices, and confirming sends USER_MUSCLE_BUY; the
		// tracking click reports the purchase number as the bought count plus one.
		int needGold = UserDataManager.Instance.mUserAttr.RecoverMuscleNeedGold();
        if (GlobalModule.Instance.IsGoldEnough(needGold))//钻石是否足够
        {
            string tipsStr = LabelDescManager.GetStr("GateInManager_EnterBuyMuscle");
            GlobalModule.Instance.ShowTips(string.Format(tipsStr, "[FF0000]", needGold, num), SendPacket.Instance.USER_MUSCLE_BUY);

            SendPacket.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumMuscle, UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE_BUY_NUM) + 1);
        }
	}

	IEnumerator RefreshMuscleNum()
	{
		int muscleNum = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
		// Maximum stamina is the configured initial value minus one plus player level, so 60 at
		// level 10 gives 69.
		int maxNum = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT)-1 + UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
		int nextTime = TimeManager.GetFitureSyn (UserDataManager.Instance.mUserAttr.tMuscleCd);
		muscleLabel.text = string.Format("{0}/{1}  {2}",muscleNum,maxNum,TimeManager.GetTimeString(nextTime, "mm:ss"));
		yield return new WaitForSeconds (1f);
		maxNum = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT)-1 + UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
		// nextTime was read before the one-second wait; at zero or below the loop ends, else it
		// restarts itself by name so it stays stoppable by name.
		if(nextTime <= 0)
		{
			yield break;
		}
		StartCoroutine ("RefreshMuscleNum");
	}

	private void AddTime(GameObject go)
	{
		string tipsStr = LabelDescManager.GetStr("GateInManager_BuyAtkNum");
		int needGold = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ELITE_ATK_RECOVER_FULL_COST_GOLD);
		tipsStr = string.Format(tipsStr,needGold);
		SendPacket.Instance.BUY_ACTION_TRACT_CLICK (StatShopBuyTypeEnum.StatShopBuyTypeEnumEliteAtkNum,1);
		// Confirming sends ELITE_BUY_ATK_NUM.
		GlobalModule.Instance.ShowTips(tipsStr,BuyAtkNum);
	}

	private void BuyAtkNum()
	{
		SendPacket.Instance.ELITE_BUY_ATK_NUM ();
	}

	private void OnDestroy()
	{
		// Clears the static reference so later callers do not reach a destroyed popup.
		Instance = null;
	}

}
