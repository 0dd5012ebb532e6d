/*
 * Shows the guild boss popup as a horizontal carousel over the downloaded boss list, using two
 * alternating HeroTexInit entries for the pictures. Start opens on the guild's currently selected
 * boss. MoveLeft and MoveRight step a 1-based currentIndex, load the next boss into whichever
 * texture is not flagged isCenter, place it one slot beside the centred one, and tween the root so
 * it lands in view. Init redraws the HP bar, the challenge count, the log or closed-state panel,
 * and the fight button for the boss shown. OnReceive is subscribed only while the panel is
 * enabled, and refreshes the panel after a boss is set or attacks are bought.
 */
using UnityEngine;
using System.Collections.Generic;


public class GuildBossManager : MonoBehaviour {

    /// <summary>
    /// Horizontal spacing between boss slots: slot n (1-based) sits at x = (n-1)*offSet, and the
    /// root is moved to the negative of that to centre it.
    /// </summary>
    private int offSet = 520;
	public UILabel challengeCountLabel;
	public UILabel bossDescLabel;
	public UILabel fightingBtnDescLabel;
	public GameObject leftBtn;
	public GameObject rightBtn;
    public GuildBossFightingLog log;
    public GuildBossUnOpenInfo unOpenInfo;

    public TweenPosition rootTween;

    /// <summary>
    /// 1-based position in mLeagueBossProList of the boss on screen, so list access always uses
    /// currentIndex - 1.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// Boss last passed to Init; OnReceive compares it with the newly selected boss to decide
    /// whether to redraw.
    /// </summary>
    private LeagueBossPro leagueBossPro;

    private float startDuration = 0.5f;

	public UITexture heroTex;
    public GameObject closeBtn;

    public GameObject addCountBtn;

	public UIButton startFightingBtn;

    /// <summary>
    /// Static switch checked by Init: when false, the fight is treated as closed even if the battle
    /// action is open.
    /// </summary>
    public static bool IsOpenBoss = true;
	public UILabel bloodLabel;
	public UISlider hpValue;

    public List<HeroTexInit> heroTexList;

	void Start () {
        UIEventListener.Get(this.leftBtn).onClick += new UIEventListener.VoidDelegate(this.MoveLeft);
        UIEventListener.Get(this.rightBtn).onClick += new UIEventListener.VoidDelegate(this.MoveRight);
        UIEventListener.Get(this.closeBtn).onClick += new UIEventListener.VoidDelegate(this.Close);
        UIEventListener.Get(this.addCountBtn).onClick += new UIEventListener.VoidDelegate(this.AddFightingTime);
        UIEventListener.Get(this.startFightingBtn.gameObject).onClick += new UIEventListener.VoidDelegate(this.BeginFighting);
        heroTexList[0].isCenter = true;

        LeagueBossPro pro = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.mLeagueBossPro;
        // FindIndex is 0-based, so adding 1 gives the 1-based currentIndex; a boss at list
        // position 2 gives currentIndex 3.
        currentIndex = Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueBossProList.FindIndex(o => o == pro) + 1;

        // With currentIndex 3, the centre texture goes to x = 1040 and the spare one to 1560, one
        // slot to its right.
        this.heroTexList[0].transform.localPosition = new Vector3((currentIndex - 1)* offSet, 0, 0);
        this.heroTexList[1].transform.localPosition = new Vector3((currentIndex) * offSet, 0, 0);

        this.Init(Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueBossProList[currentIndex-1], heroTexList[0]);

        PopViewAnimManager.PlayIn(gameObject, PopViewInOutAnim.RightToLeft, 0.3f, null, string.Empty);
        // Moving the root to -1040 in that example cancels the centre texture's offset, so it
        // appears at the origin without tweening.
        int offSetX = -(currentIndex - 1) * offSet;

        this.rootTween.transform.localPosition = new Vector3(offSetX , 0, 0);

    }

	public void Init(LeagueBossPro bossPro,HeroTexInit currentHeroTex)
    {
		leagueBossPro = bossPro;
		// Compares by reference with the guild's selected boss, so only that list entry counts as
		// chosen.
		bool isSelectd = bossPro == Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.mLeagueBossPro;
        bool isFightingOpen = Singleton<UserDataManager>.Instance.mLeagueDataManager.IsActionOpen(DateActionProIdEnum.DateActionProIdEnumLeagueBattle);
        if (IsOpenBoss == false)
        {
            isFightingOpen = false;
        }
		    // Read from the selected boss's data, not from bossPro, so a zero TotalHp there marks
		    // the selected boss as killed.
		    bool killOrNot = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.TotalHp == 0;
		
		int initHp = bossPro.GetTotalHp();
		// While fighting is open, the bar shows the selected boss's live HP; otherwise it shows
		// the full total from GetTotalHp.
		int hp = isFightingOpen ? Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.TotalHp : initHp;
		bloodLabel.text = hp + "/" + bossPro.GetTotalHp();

		
		this.challengeCountLabel.text = string.Format(LabelDescManager.GetStr("GuildBossManager_SelfChallengeTime"),Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LEAGUE_BOSS_ATK_NUM));
		// Multiplying by 1.0f forces float division, so 300 of 1200 gives 0.25 instead of integer
		// 0.
		hpValue.value = hp * 1.0f / initHp;
		// At exactly zero HP the foreground widget is hidden so no sliver of the bar remains.
		if (hpValue.value == 0f)
		{
			hpValue.foregroundWidget.alpha = 0f;
		}
		else
		{
			hpValue.foregroundWidget.alpha = 1f;
		}
		

		if (isFightingOpen)
		{
			this.unOpenInfo.gameObject.SetActive(false);
			this.log.gameObject.SetActive(true);
			this.log.Init();

			// Later checks may enable this again; the last assignment in Init wins.
			this.startFightingBtn.isEnabled = false;

		}
		else
		{
			this.unOpenInfo.gameObject.SetActive(true);
			unOpenInfo.Init(bossPro, isSelectd);
			this.log.gameObject.SetActive(false);

			startFightingBtn.isEnabled = false;

		}

		bossDescLabel.text = bossPro.tDesc;
		
		
        // Guild level gates the whole branch: below tNeedLv the texture is drawn locked and the
        // button keeps the disabled state set above.
        if (Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeague.tLv >= bossPro.tNeedLv)
        {
            currentHeroTex.Init(bossPro,true);
			
			// The button ends up enabled only when the guild level is met, this boss is the
			// selected one, fighting is open, and the selected boss still has HP.
			if (isSelectd && isFightingOpen && killOrNot == false)
			{
				this.startFightingBtn.isEnabled = true;
			}
		
            // Members with the boss-setting permission get the begin or killed label for any boss
            // the guild level reaches; others get it only for the selected boss and the not-open
            // label for the rest.
            if (Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tPermissionOfSettingBoss)
            {
				if (!killOrNot)
				{
					this.fightingBtnDescLabel.text = LabelDescManager.GetStr("GuildBossManager_BeginFighting");
				}
				else
				{
					this.fightingBtnDescLabel.text = LabelDescManager.GetStr("GuildBossManager_KillBoss");
					this.startFightingBtn.isEnabled = false;
				}
            }
            else
            {
                if (isSelectd)
				{
					if (!killOrNot)
					{
						this.fightingBtnDescLabel.text = LabelDescManager.GetStr("GuildBossManager_BeginFighting");
					}
					else
					{
						this.fightingBtnDescLabel.text = LabelDescManager.GetStr("GuildBossManager_KillBoss");
						this.startFightingBtn.isEnabled = false;
					}
                }
                else
                {
                    fightingBtnDescLabel.text = LabelDescManager.GetStr("GuildBossManager_UnOpenFighting");
                }
            }
        }
        else
        {
            fightingBtnDescLabel.text = LabelDescManager.GetStr("GuildBossManager_UnOpenFighting");
            currentHeroTex.Init(bossPro,false);
        }
    }

    private void BeginFighting(GameObject sender)
    {
        
        // With no attacks left, the click becomes a purchase prompt and returns without opening
        // the fight confirmation.
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LEAGUE_BOSS_ATK_NUM) <= 0)
        {
			int needGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_BOSS_ATK_NUM_COST);
			string textDesc = string.Format(LabelDescManager.GetStr("GuildBossManager_ChallengeCountNotEnough"),needGold,1);

            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyLeagueBossAtkNum, 1);
            // The confirm callback checks gold before sending LEAGUE_BOSS_BUY_ATK; the updated
            // count arrives through OnReceive.
            GlobalModule.Instance.ShowTips(textDesc, () =>
            {
				if (GlobalModule.Instance.IsGoldEnough(needGold))
				{
					Singleton<SendPacket>.Instance.LEAGUE_BOSS_BUY_ATK();
				}
            });

            return;
        }
        // With attacks remaining, the confirmation popup is created and set up for the league boss
        // fight.
        GameObject pop = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop");

        EnsurePopManager ensurePopManager = pop.GetComponent<EnsurePopManager>();
        
        ensurePopManager.InitLeagueBoss();

    }

    /// <summary>
    /// Same purchase flow as BeginFighting, but offered whatever the current count; the cost is
    /// read again inside the callback.
    /// </summary>
    private void AddFightingTime(GameObject sender)
    {

        Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyLeagueBossAtkNum, 1);
		GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("GuildBossManager_BuyChallengeCountTips"),Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_BOSS_ATK_NUM_COST)),()=>
        {
			 if (GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_BOSS_ATK_NUM_COST)))
			{
				 Singleton<SendPacket>.Instance.LEAGUE_BOSS_BUY_ATK();
			}
			
        });

    }

    private void MoveRight(GameObject sender)
    {
        List<LeagueBossPro> leagueBossProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueBossProList;
        int maxIndex = leagueBossProList.Count;
        // Stepping past the last boss shows the end-of-list tip and restores currentIndex to
        // Count, leaving the view unchanged.
        currentIndex++;
        if (currentIndex > maxIndex)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildListPageControl_EndPage"));
            currentIndex = maxIndex;
            return;
        }

        HeroTexInit currentHeroTexInit = heroTexList.Find(o => o.isCenter);
        HeroTexInit otherHeroTexInit = heroTexList.Find(o => o.isCenter == false);

        // Falls back to the first two entries when no texture is flagged as centre.
        if (currentHeroTexInit == null)
        {
            currentHeroTexInit = heroTexList[0];
            otherHeroTexInit = heroTexList[1];
        }
        // The new boss is drawn into the spare texture before it moves, so it is ready when it
        // slides in.
        Init(leagueBossProList[currentIndex - 1],otherHeroTexInit);

        Vector3 pos = otherHeroTexInit.transform.localPosition;
        // The spare texture is placed one offSet to the right of the centred one, which is the x
        // of the next slot, so Move's target brings it to the origin.
        pos.x = currentHeroTexInit.transform.localPosition.x + offSet;

        otherHeroTexInit.transform.localPosition = pos;

        Move();

        // Flags swap after the move so the next step reuses the texture that just left the centre.
        currentHeroTexInit.isCenter = false;
        otherHeroTexInit.isCenter = true;

    }
    private void MoveLeft(GameObject sender)
    {
        List<LeagueBossPro> leagueBossProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueBossProList;
        currentIndex--;
        // The clamp keeps the index within 0..Count; reaching 0 means the first boss was already
        // shown, so the tip appears and the index returns to 1.
        currentIndex = Mathf.Clamp(currentIndex, 0, leagueBossProList.Count);
        if (currentIndex == 0)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildListPageControl_FirstPage"));
            currentIndex = 1;
            return;
        }


        HeroTexInit currentHeroTexInit = heroTexList.Find(o => o.isCenter);
        HeroTexInit otherHeroTexInit = heroTexList.Find(o => o.isCenter == false);


        Init(leagueBossProList[currentIndex - 1],otherHeroTexInit);

        Vector3 pos = otherHeroTexInit.transform.localPosition;
        // Mirror of MoveRight: the spare texture goes one slot to the left.
        pos.x = currentHeroTexInit.transform.localPosition.x - offSet;

        otherHeroTexInit.transform.localPosition = pos;

        Move();

        currentHeroTexInit.isCenter = false;
        otherHeroTexInit.isCenter = true;

    }



	private void OnEnable()
	{
		// Subscribing in OnEnable and removing in OnDisable keeps the static event from calling
		// this panel while it is disabled or destroyed.
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	private void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

    private void Move()
    {
        int offSetX = -(currentIndex - 1) * offSet;




        // Tweening from the current position lets a second click during a slide continue from
        // where the root is rather than jumping.
        this.rootTween.from = this.rootTween.transform.localPosition;
        this.rootTween.to.x = offSetX;

        float time = (Mathf.Abs(this.rootTween.from.x - this.rootTween.to.x) / offSet) * startDuration;

        // ResetToBeginning applies the new from and to values before PlayForward starts the slide.
        this.rootTween.ResetToBeginning();

        this.rootTween.PlayForward();
    }

	void OnReceive(Opcodes opCodes)
	{
		switch(opCodes)
		{
		  case Opcodes.LEAGUE_BOSS_SET:
				// Redraws only when the boss just set is the one on screen, using the texture
				// flagged as centre.
				if (Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.mLeagueBossPro == this.leagueBossPro)
				{
                    HeroTexInit currentHeroTexInit = heroTexList.Find(o => o.isCenter);
    				Init(this.leagueBossPro, currentHeroTexInit);
				}
			    break;
			case Opcodes.LEAGUE_BOSS_BUY_ATK:
				// Only the attack count label changes after a purchase, so the rest of the panel
				// is left as is.
				this.challengeCountLabel.text = string.Format(LabelDescManager.GetStr("GuildBossManager_SelfChallengeTime"),Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LEAGUE_BOSS_ATK_NUM));
				break;
		}
	}

    private void Close(GameObject sender)
    {
        // Closing returns to the guild manager panel by creating it again.
        PopViewManager.ClosePopPanel(gameObject);
        PopViewManager.CreatePopPanel("Lobby/guildManager");
    }


}
