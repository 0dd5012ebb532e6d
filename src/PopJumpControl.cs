/*
 * Drives one lobby button that opens a pop-up panel, selected by popViewName. SetTextureColor
 * decides from the player's level and server settings whether the feature is unlocked, keeps the
 * result in isOpen and dims locked buttons to half alpha. SetTipsCount fills a red badge count and
 * the new-feature sprite. It runs at Start and whenever LobbyManager raises tipsCountChange.
 * OnClick either shows a locked message or hands a panel-creating action to
 * LobbyManager.HideMenuScrollView, and OnReceive refreshes state when server packets arrive while
 * the component is enabled.
 */
using UnityEngine;

public class PopJumpControl : MonoBehaviour {
	
	/// <summary>
	/// Overwritten in Start by the UIButton on this GameObject, so any value set in the Inspector
	/// is replaced; it stays null when there is none, and SetButtonAlpha then does nothing.
	/// </summary>
	public UIButton mButton;
	public UILabel tipsCountLabel;
	public UILabel DailyTip;
	/// <summary>
	/// Found in Awake as the NewSprite child of the badge label's grandparent, so it exists only
	/// when tipsCountLabel is assigned; SetNewTipsSprite ignores calls while it is null.
	/// </summary>
	private GameObject newTipsSprite; 
	/// <summary>
	/// The duration, inAnim and outAnim fields are passed unchanged to every
	/// PopViewManager.CreatePopPanel call this component makes.
	/// </summary>
	public float duration = 0.5f;
	public bool isLobby = false;
	public PopViewEnum popViewName;
	public PopViewInOutAnim inAnim;
	public PopViewInOutAnim outAnim;
	/// <summary>
	/// Starts true and is recomputed by SetTextureColor; the click paths for guild, destiny,
	/// chip-up, multi-fight and magic-god read it to decide between opening the panel and showing a
	/// locked message.
	/// </summary>
	private bool isOpen = true;
	/// <summary>
	/// Set after a LEAGUE_ENTER request is sent, so that OnReceive only opens the guild panel for a
	/// reply this button asked for.
	/// </summary>
	private bool waitInGuild = false;

	/// <summary>
	/// Format string with a level placeholder, read once in Awake; only EnterDestiny uses it.
	/// </summary>
	private string unOpenTipsStr = null;
	void Awake () {
		//绑定按钮是否打开的提示
		unOpenTipsStr = LabelDescManager.GetStr ("PopJumpControl_UnOpenCommonTips");
		//绑定角标
		if (tipsCountLabel != null) { 
			// parent.parent climbs from the label to the button root before searching, so the
			// NewSprite child must sit beside the label's container, not under it.
			newTipsSprite = tipsCountLabel.transform.parent.parent.FindChild ("NewSprite").gameObject;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Subscribing here lets other code ask every lobby button to recount its badge without
		// holding references to them.
		LobbyManager.Instance.tipsCountChange += SetTipsCount;
		mButton = this.GetComponent<UIButton>();
		if (mButton != null) {
			// Lock state and alpha need a button to tint; without one, SetTextureColor is skipped
			// and isOpen keeps its initial true.
			SetTextureColor();
		}
		SetTipsCount();
		// Lobby buttons bob up and down 3 units around their placed position; e.g. local position
		// (100, 50, 0) tweens between (100, 53, 0) and (100, 47, 0).
		if (isLobby) {
			TweenPosition tp = this.gameObject.AddComponent<TweenPosition>();
			Vector3 temp = this.transform.localPosition;
			tp.from = temp + new Vector3(0, 3, 0);
			tp.to = temp - new Vector3(0, 3, 0);
			// The button is moved to the tween's start point first so the first ping-pong leg does
			// not jump.
			this.transform.localPosition = tp.from;
			// Random duration (3–8 s) and delay (0–3 s) give each lobby button its own period and
			// start time, so the buttons do not move in step.
			tp.duration = Random.Range(3f, 8f);
			tp.delay = Random.Range(0f, 3f);
			tp.style = UITweener.Style.PingPong;
		}
	}

	/// <summary>
	/// 设置新的显示状态，如果有的话
	/// </summary>
	private void SetNewTipsSprite (bool state) {
		// The method is a no-op when no new-feature sprite was found in Awake, so every caller can
		// use it without checking.
		if (newTipsSprite != null) {
			newTipsSprite.gameObject.SetActive (state);
		}
	}

	/// <summary>
	/// Recomputes isOpen and the new-feature sprite for this button, then tints it. The sprite is
	/// cleared first and turned on only for an unlocked feature the player has not entered
	/// (tIsEnter == 0). Example: level 15 with a team-battle limit of 20 gives isOpen false, alpha
	/// 0.5 and no sprite.
	/// </summary>
	void SetTextureColor () {
		SetNewTipsSprite (false);
		isOpen = true;
		int userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr (AttrType.ATTR_LV);
		switch(popViewName) {
		// None is always locked and returns before the shared alpha step at the end, so it sets
		// its own half alpha.
		case PopViewEnum.None :
			isOpen = false;
			SetButtonAlpha (0.5f);
			return;
		// Arena has no lock check here, so it stays open and only its badge logic runs in
		// SetTipsCount.
		case PopViewEnum.Lobby_ArenaInPanel :
			break;
		case PopViewEnum.Lobby_MutiFightingInPanel :
			int enterLvLimit = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TEAM_BATTLE_ENTER_LV_LIMIT);  
			if (userLv < enterLvLimit) {
				isOpen = false;
			} else if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumTeamBattle].tIsEnter == 0) {
				SetNewTipsSprite (true);
			}
			break;
		case PopViewEnum.Lobby_StarSoulPanel :
			// Star soul unlocks by gate progress, not level: it is open once the player's current
			// gate id reaches the configured opening gate.
			IntPro intPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_STAR_SOUL_OPEN_GATE];
			int gateId = intPro.tValue;
			GateData starSoulGateData = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData;
			if (starSoulGateData.tGateId < gateId) {
				isOpen = false;
			} else if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumStarSoul].tIsEnter == 0) {
				SetNewTipsSprite (true);
			}
			break;
		case PopViewEnum.Lobby_PlotPanel :
			int plotOpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ACTIVITY_OPEN_LV);
			if (userLv < plotOpenLv) {
				isOpen = false;
			} else if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumActivity].tIsEnter == 0) {
				SetNewTipsSprite (true);
			}
			break;
		case PopViewEnum.Lobby_ChipUpPanel :
			int enterOpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.INT_UP_STAR_OPEN_LV);
			if (userLv < enterOpenLv) {
				isOpen = false;
			} else if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumUpStar].tIsEnter == 0) {
				SetNewTipsSprite (true);
			}
			break;
		case PopViewEnum.Lobby_GateInPanel :
			SetGateNewSpriteState();
			break;
		case PopViewEnum.Lobby_GuildIn :
			int guildOpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.INT_LEAGUE_ENTER_LIMIT);
			if (userLv < guildOpenLv) {
				isOpen = false;
			}
			break;
		case PopViewEnum.Lobby_Destiny :
			// Here the sprite is set before the lock check, and the lock branch switches it off
			// again, so a locked destiny button never shows it; keep this order if editing.
			if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumFate].tIsEnter == 0) {
				SetNewTipsSprite (true);
			}
			int openLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue (IntBaseProEnum.IntBaseProEnumIllutrationFateOpenLv);
			int isOpenServers = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.IntProEnumGeneralFateIsOpen);
			// Locked when either the level is below the configured one or the server-wide switch
			// reads 0.
			if (userLv < openLv || isOpenServers == 0) {
				isOpen = false;
				SetNewTipsSprite (false);
			}
			break;
		case PopViewEnum.Lobby_MagicGodSelectPanel:
			int isopen = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.IntProEnumMagicGodDoorIsOpen);
			// Only the exact value 1 opens this feature; 0 or any other number locks it.
			if (isopen == 1) {
				isOpen = true;
			} else {
				isOpen = false;
			}
			break;
		}
		// Cases that break out of the switch all end here: full alpha when open, half alpha when
		// locked.
		if (isOpen) {
			SetButtonAlpha (1);
		} else {
			SetButtonAlpha (0.5f);
		}
	}
		
	/// <summary>
	/// Shows the new-feature sprite for the gate button if any of up to five gate features is
	/// unentered. Chapter and gate are checked first; the three elite checks apply only once the
	/// player's gate pro id has reached the first elite-opening gate. It stops at the first
	/// unentered one.
	/// </summary>
	public void SetGateNewSpriteState() {
		SetNewTipsSprite (false);
		if(Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGateChapter].tIsEnter == 0) {
			SetNewTipsSprite(true);
			return;
		}
		if(Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGate].tIsEnter == 0) {
			SetNewTipsSprite(true);
			return;
		}
		GatePro pro = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.mGatePro;
		GatePro eliteGOpenPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mFirstEliteOpenGate;
		if (pro.tId >= eliteGOpenPro.tId) {
			if(Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteOut].tIsEnter == 0) {
				SetNewTipsSprite(true);
				return;
			}
			if(Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteChapter].tIsEnter == 0) {
				SetNewTipsSprite(true);
				return;
			}
			if(Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteGate].tIsEnter == 0) {
				SetNewTipsSprite(true);
				return;
			}
		}
	}
	
	/// <summary>
	/// Keeps each state colour's RGB and replaces only its alpha, so the button looks dimmed in its
	/// default, disabled, pressed and hover states alike.
	/// </summary>
	private void SetButtonAlpha (float value) {
		if (mButton == null) {
			return;
		}
		mButton.defaultColor = new Color(mButton.defaultColor.r, mButton.defaultColor.g, mButton.defaultColor.b, value);
		mButton.disabledColor = new Color(mButton.disabledColor.r, mButton.disabledColor.g, mButton.disabledColor.b, value);
		mButton.pressed = new Color(mButton.pressed.r, mButton.pressed.g, mButton.pressed.b, value);
		mButton.hover = new Color(mButton.hover.r, mButton.hover.g, mButton.hover.b, value);
	}
	
	/// <summary>
	/// Computes the number shown on the red badge for this button's panel and shows the badge only
	/// when the count is above zero. Buttons without a badge label return at once, and panels not
	/// listed end with count 0, which hides the badge.
	/// </summary>
	private void SetTipsCount()
	{
		if (tipsCountLabel == null)
		{
			return;
		}
		int count = 0;
		switch(popViewName)
		{
		case PopViewEnum.Lobby_RegisterPanel:
			count += Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.GetRewardNum();
			// The new-player reward adds 1 while tIsGetNewReward is anything other than 1.
			count += (Singleton<UserDataManager>.Instance.mNewRewardDataManager.tIsGetNewReward == 1)? 0:1;
			//累计签到有可领取奖励
			count += Singleton<UserDataManager>.Instance.mSignInDataManager.GetWaitOpenNum();
			//是vip 并且 vip1终身卡是开着的 才能获得红点，双签
			if(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV) > 0 && Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntBaseProEnumVIPSignIsOpen)==1){
				//vip累计有可领奖励
				count += Singleton<UserDataManager>.Instance.mSignInDataManager.GetVipWaitOpenNum();
			}
			// The five-star reward counts only when the server flag is 1, and then adds at most 1.
			if(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_FIVE_STAR_IS_NEED_SHOW) == 1){
				count += Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.CanGetReward() ? 1 : 0;
			}
			break;
		case PopViewEnum.Lobby_MissionPanel:
			count += Singleton<UserDataManager>.Instance.mTaskDataManager.GetDailyTaskWaitRewardNum();
			count += Singleton<UserDataManager>.Instance.mTaskDataManager.GetMainTaskWaitRewardNum();
			string dailyTipTemp = Singleton<UserDataManager>.Instance.mTaskDataManager.DailyStringTip;
			// The string "0" means there is no daily tip; any other value is appended to the
			// localized prefix. DailyTip must be assigned for this panel.
			if(dailyTipTemp != "0"){
				DailyTip.text = LabelDescManager.GetStr("PopJumpControl_SetTipsCount_DailyTip") + dailyTipTemp;
			} else {
				DailyTip.text = string.Empty;
			}
			break;
		case PopViewEnum.Lobby_MailBoxPanel:
			// Mail supplies a ready-made text instead of a number and returns early, so the shared
			// count display below is skipped.
			string tempStr = Singleton<UserDataManager>.Instance.mSystemMailManager.GetAllMailUnOpenNumStr ();
			if (!string.IsNullOrEmpty (tempStr)) {
				tipsCountLabel.transform.parent.gameObject.SetActive (true);
				tipsCountLabel.text = tempStr;
			} else {
				tipsCountLabel.transform.parent.gameObject.SetActive (false);
			}
			return;
		case PopViewEnum.Lobby_RechargePanel:
			// 一元
			count += Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetOnePay;
			// 累计满额
			count += Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.GetSumPay;
			count += Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetCanGetRewardNum();
			int visible = 0;
			PayFirstStatusEnum payStatus=Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPayFirstStatus();
				
			// The first-payment entry adds 1 for any status other than already rewarded or not yet
			// paid.
			if(payStatus == PayFirstStatusEnum.PAY_FIRST_STATUS_HAS_GET_REWARD || payStatus == PayFirstStatusEnum.PAY_FIRST_STATUS_NOT_PAY) {
				visible = 0;
			} else {
				visible = 1;
			}
			count += visible;
			count += Singleton<UserDataManager>.Instance.mSystemMailManager.GetActivityUnOpen();
			break;
		case PopViewEnum.Lobby_WinePanel:
			//酒馆若有免费次数，则有红点提示
			foreach(LuckyBoxData luckyBoxData in Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.mLuckyBoxDataDic.Values) 
			{
				if (luckyBoxData.GetPriceOne() == 0) 
				{	
					count++;
				}
			}
			break;
		case PopViewEnum.Lobby_GateInPanel:
			// For gate and arena only the new-feature sprite is updated; count stays 0, so their
			// badge is hidden.
			SetGateNewSpriteState();
			break;
		case PopViewEnum.Lobby_ArenaInPanel:
			//排位 和 掠夺的 卡牌提示是类似的
			SetArenaNewTips();
			break;
		case PopViewEnum.Lobby_GuildIn:
			// Assigns instead of adding, which gives the same result because count is still 0 on
			// this path.
			count = Singleton<UserDataManager>.Instance.mLeagueTaskDataManager.GetDailyTaskWaitRewardNum();
			break;
		}
		if (count > 0) {
			tipsCountLabel.transform.parent.gameObject.SetActive (true);
			tipsCountLabel.text = count.ToString ();
		} else {
			tipsCountLabel.transform.parent.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 竞技场的新标识提示
	/// </summary>
	void SetArenaNewTips () {
		// Arena is checked first and plunder only if the arena sprite was not turned on; each
		// requires its own unlock level and an unentered feature.
		int arenaUnLockLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.INT_ARENA_UN_LOCK_LV);
		int plunderEnterLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.PLUNDER_OPEN_LV);
		int userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr (AttrType.ATTR_LV);
		SetNewTipsSprite (false);
		if (userLv >= arenaUnLockLv && Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumArena].tIsEnter == 0) {
			SetNewTipsSprite (true);
		}
		//竞技场优先级高
		else if (userLv >= plunderEnterLv && Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumPlunder].tIsEnter == 0) {
			SetNewTipsSprite (true);
		}
	}
	
	/// <summary>
	/// Cases that set action have their panel opened by the shared HideMenuScrollView call at the
	/// end; cases that call an Enter method do their own hiding or show a message, and leave action
	/// null.
	/// </summary>
	void OnClick() {
		System.Action action = null;
		switch (popViewName) {
		case PopViewEnum.None :
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("PopJumpControl_OnClick_None"));
			break;
		case PopViewEnum.Lobby_ArenaInPanel :
			EnterArenaPop();
			break;
		case PopViewEnum.Lobby_SelectLevelPop :
			action = delegate() {
				LobbyManager.Instance.selectLevelManager = PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration).GetComponent<SelectLevelManager>();
				LobbyManager.Instance.selectLevelManager.Init();
			};
			break;
		case PopViewEnum.Lobby_MutiFightingInPanel :
			MutiFightingFunc();
			break;
		case PopViewEnum.Lobby_StarSoulPanel :
			EnterStarSoul();
			break;
		case PopViewEnum.Lobby_PlotPanel :
			EnterPlotPot();
			break;
		case PopViewEnum.Lobby_GoldPointPanel :
			System.Action pointsAction = delegate() {
				GoldPointManager mGoldPointManager = PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration).GetComponent<GoldPointManager>();
				// A button named ExploitBtn opens the exploit exchange; any other opens the silver
				// exchange.
				mGoldPointManager.Init(base.name == "ExploitBtn" ? AttrType.ATTR_EXPLOLT : AttrType.ATTR_SILVER);
			};
			LobbyManager.Instance.HideMenuScrollView(pointsAction);
			break;
		case PopViewEnum.Lobby_VipPanel :
			EnterVipPanel();
			break;
		case PopViewEnum.Lobby_ChipUpPanel :
			EnterChipUpPanel();
			break;
		case PopViewEnum.Lobby_GuildIn :
			// The level shown in the locked message is read again from the same setting
			// SetTextureColor used.
			if (!isOpen) {
				GlobalModule.Instance.ShowTextTips(string.Format(LabelDescManager.GetStr("PopJumpControl_OnClick_GuildIn"), Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.INT_LEAGUE_ENTER_LIMIT)));
				return;
			}
			// Players without a league get the create-guild panel at once; members trigger a
			// server request instead, and the panel opens when the LEAGUE_ENTER reply reaches
			// OnReceive.
			bool leagueOpen = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser() != null;
			if (!leagueOpen) {
				LobbyManager.Instance.HideMenuScrollView(delegate {
					PopViewManager.CreatePopPanel(PopViewEnum.Lobby_GuildCreatePanel, inAnim, outAnim, duration);
				});
			}  else {
				Singleton<SendPacket>.Instance.LEAGUE_ENTER();
				waitInGuild = true;
			}
			break;
		case PopViewEnum.Lobby_Destiny :
			EnterDestiny();
			break;
		case PopViewEnum.Lobby_MagicGodSelectPanel:
			if (EnterMagicGodSelect ()) {
				action = delegate {
					PopViewManager.CreatePopPanel (popViewName, inAnim, outAnim, duration);
				};
			}
			break;
		default :
			// Any panel type not listed above opens directly with no lock check.
			action = delegate {
				PopViewManager.CreatePopPanel (popViewName, inAnim, outAnim, duration);
			};
			break;
		}
		if (action != null) {
			LobbyManager.Instance.HideMenuScrollView(action);
		}
	}

	/// <summary>
	/// 进入魔神金字塔界面
	/// </summary>
	/// <returns><c>true</c>, if magic god select was entered, <c>false</c> otherwise.</returns>
	bool EnterMagicGodSelect () {
		// Relies on isOpen as computed by SetTextureColor, so the server switch is not re-read at
		// click time.
		if (!isOpen) {
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("PlunderInManager_NotOpen"));
			return false;
		}
		return true;
	}

	/// <summary>
	/// 进入（lobby manager 所需）命运面板
	/// </summary>
	void EnterDestiny () {
		// When locked, the message depends on the cause: the server switch at 0 gives the not-open
		// text, otherwise the level-based unOpenTipsStr is formatted with openLv.
		int openLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue (IntBaseProEnum.IntBaseProEnumIllutrationFateOpenLv);
		if (!isOpen) {
			int isOpenServers = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.IntProEnumGeneralFateIsOpen);
			if (isOpenServers == 0) {
				GlobalModule.Instance.ShowTextTips (LabelDescManager.GetStr("PlunderInManager_NotOpen"));
			} else {
				GlobalModule.Instance.ShowTextTips (string.Format (unOpenTipsStr, openLv));
			}
			return;
		}
		// The first entry is reported to the server and the sprite hidden locally right away,
		// without waiting for a reply; chip-up, star soul and plot follow the same pattern.
		if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumFate].tIsEnter == 0) {
			Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH (FeatureEnterProIdEnum.FeatureEnterProIdEnumFate);
			SetNewTipsSprite (false);
		}
		LobbyManager.Instance.HideMenuScrollView (() => {
			PopViewManager.CreatePopPanel (popViewName, inAnim, outAnim, duration);
		});
	}

	/// <summary>
	/// 进入军团
	/// </summary>
	void EnterGuild () {
		// Called from OnReceive after the LEAGUE_ENTER reply; if the player has no league user at
		// that point, nothing opens.
		bool leagueOpen = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser() != null;
		if (leagueOpen) {
			LobbyManager.Instance.HideMenuScrollView(delegate {
				PopViewManager.CreatePopPanel(PopViewEnum.Lobby_GuildManager, inAnim, outAnim, duration);
			});
		} 
	}

	/// <summary>
	/// 进入魂魄或者卡牌升星
	/// </summary>
	void EnterChipUpPanel () {
		if (!isOpen) {
			string msgFormat=LabelDescManager.GetStr("PopJumpControl_EnterChipUpPanel_msgFormat");
			
			// The unlock level in the message is read from the same setting SetTextureColor
			// compares against.
			string msg=string.Format(msgFormat, Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.INT_UP_STAR_OPEN_LV));
			GlobalModule.Instance.ShowTextTips (msg);
			return;
		}
		if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumUpStar].tIsEnter == 0) {
			Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH (FeatureEnterProIdEnum.FeatureEnterProIdEnumUpStar);
			SetNewTipsSprite (false);
		}
		LobbyManager.Instance.HideMenuScrollView (() => {
			PopViewManager.CreatePopPanel (popViewName, inAnim, outAnim, duration);
		});
	}

	/// <summary>
	/// 进入VIP界面
	/// </summary>
	void EnterVipPanel () {
		System.Action action = null;
		// Chooses by GameObject name: VipBtn opens the panel on its VIP page, any other name on
		// its recharge page.
		if (base.name == "VipBtn") {
			action = delegate {
				GameObject obj = PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
				obj.GetComponent<VipManager>().JumpToVip();
			};
		} else {
			action = delegate {
				GameObject obj = PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
				obj.GetComponent<VipManager>().JumpToRecharge();
			};
		}
		if (action != null) {
			LobbyManager.Instance.HideMenuScrollView(action);
		}
	}

	/// <summary>
	/// 进入星魂界面
	/// </summary>
	void EnterStarSoul () {
		//开启星魂的章节ID
		IntPro intPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_STAR_SOUL_OPEN_GATE];
		int gateId = intPro.tValue;
		//开启星魂的章
		GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[gateId];
		GateChapterPro gateChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[gatePro.tChapterId];
		GateData starSoulGateData = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData;
		if (starSoulGateData.tGateId < gateId) {
			string msgFormat = LabelDescManager.GetStr("PopJumpControl_EnterStarSoul_msgFormat");
			string msg = string.Format(msgFormat, gateChapterPro.tName, gatePro.tName);
			GlobalModule.Instance.ShowTextTips (msg);
			return;
		}
		if(Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumStarSoul].tIsEnter == 0) {
			Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumStarSoul);
			SetNewTipsSprite(false);
		}
		LobbyManager.Instance.HideMenuScrollView(delegate {
			PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
		});
	}

	/// <summary>
	/// 多人战斗
	/// </summary>
	public void MutiFightingFunc () {
		// Uses isOpen from the last SetTextureColor run; when locked, the message shows the
		// team-battle level limit.
		if (isOpen) {
			LobbyManager.Instance.HideMenuScrollView(delegate {
				PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
			});
		} else {
			int enterLvLimit = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TEAM_BATTLE_ENTER_LV_LIMIT);  
			GlobalModule.Instance.ShowTextTips (string.Format (LabelDescManager.GetStr("PopJumpControl_OnClick_LvUnOpen"), enterLvLimit));
		}
	}
	
	/// <summary>
	/// 进入特殊精英
	/// </summary>
	void EnterPlotPot() {
		int userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
		int needLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ACTIVITY_OPEN_LV);
		// Checks the level directly here rather than reading isOpen, against the same setting
		// SetTextureColor uses for this panel.
		if (userLv < needLv) {
			GlobalModule.Instance.ShowTextTips(string.Format(LabelDescManager.GetStr("LobbyManager_OnCkickPlotBtn_ShowTextTips"), needLv));
			return;
		}
		if(Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumActivity].tIsEnter == 0) {
			Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumActivity);
			SetNewTipsSprite(false);
		}
		LobbyManager.Instance.HideMenuScrollView(delegate {
			PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
		});
	}

	/// <summary>
	/// 进入竞技场Pop
	/// </summary>
	void EnterArenaPop () {
		// No lock or first-entry handling: arena and plunder new-feature state is handled by
		// SetArenaNewTips.
		LobbyManager.Instance.HideMenuScrollView(delegate {
			PopViewManager.CreatePopPanel(popViewName, inAnim, outAnim, duration);
		});
	}
	
	void OnEnable() {
		// Subscribing only while enabled, and removing the handler in OnDisable, means hidden
		// buttons do not react to packets.
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable() {
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	/// <summary>
	/// Opcodes with an empty case are handled by doing nothing. A level-up re-runs SetTextureColor
	/// so locks and tint update without reopening the lobby.
	/// </summary>
	void OnReceive(Opcodes opcode) {
		switch(opcode)
		{
		case Opcodes.ARENA_ENTER:
			break;
		case Opcodes.PLUNDER_CLEAR_ATK_CD :
			//清除CD时间
			if (popViewName == PopViewEnum.Lobby_PlunderPop) {
				MutiFightingFunc();
			}
			break;
		case Opcodes.USER_UP_LV :
			SetTextureColor();
			break;
		case Opcodes.LEAGUE_ENTER :
			//进入军团
			if (waitInGuild && popViewName == PopViewEnum.Lobby_GuildIn) {
				EnterGuild();
			}
			break;
		case Opcodes.TEAM_BATTLE_ENTER_LOBBY:
			// Entering the team-battle lobby counts as visiting it, so the new-feature sprite is
			// cleared locally.
			if (popViewName == PopViewEnum.Lobby_MutiFightingInPanel) {
				SetNewTipsSprite (false);
			}
			break;
		case Opcodes.SIGN_IN_GET_REWARD:
			break;
		case Opcodes.TASK_MAIN_CHANGE:
			break;
		case Opcodes.TASK_DAILY_CHANGE:
			break;
		case Opcodes.MAIL_CHANGE:
			break;
		case Opcodes.ONLINE_REWARD_CHANGE:
			break;
		case Opcodes.NEW_REWARD_GET:
			break;
		}
	}
}
