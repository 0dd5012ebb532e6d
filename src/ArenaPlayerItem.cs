/*
 * Shows one arena entry. InitInf fills the portrait, name, title, rank, level, score, power,
 * reward text and up to five heroes, and Init also sets the button state from the reward cooldown.
 * Pressing fight checks the remaining attacks and either sends the battle request or offers to buy
 * an attack. After buying, the item waits for the server's purchase reply and then retries the
 * fight once. The reward button sends the daily reward request, whose reply ArenaManager handles.
 */
using UnityEngine;

public class ArenaPlayerItem : MonoBehaviour {
    public UITexture background;

	public UISprite playerPortrait; //玩家头像	
	public UILabel playerRanklistValueLabel; //显示顺序值

    public UILabel playerNameLabel; //玩家名字
    public UILabel playerBanneretLabel; //玩家称号
    public UILabel playerLevelLabel; //玩家等级
    public UILabel playerScoreLabel;
    public UILabel getRewardLabel;
    public UILabel playerEffectLabel; //玩家战斗力    
    public UISprite herobackSprite;

    public UILabel timeCountLabel;
	public GameObject fightingBtn;
	public GameObject GetRewardBtn;

    public HeroBase [] heroList;

	private ArenaShowData arenaShowData;
	/// <summary>
	/// Set when this row sent an attack purchase, so that only this row retries Fighting when the
	/// purchase reply arrives.
	/// </summary>
	private bool isWaitingEnter;
	// Use this for initialization
	void Start () {

		isWaitingEnter = false;
		UIEventListener.Get(fightingBtn).onClick = Fighting;
		UIEventListener.Get(GetRewardBtn).onClick = GetReward;
	}

	public void Init(ArenaShowData arenaShowData)
	{
		InitInf (arenaShowData);
        SetAcitive(arenaShowData);

    }

	/// <summary>
	/// Starts with the buttons and countdown hidden, so a row filled only by InitInf, as in the
	/// ranking list, shows no controls. The portrait is skipped when the role type has no hero
	/// entry.
	/// </summary>
	public void InitInf(ArenaShowData arenaShowData)
    {
		this.arenaShowData = arenaShowData;
        

        if (Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList.ContainsKey(arenaShowData.tRoleType))
        {
            KitBagAtlasManager.Instance.SetSprite(playerPortrait, Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[arenaShowData.tRoleType].GetImg());
        }
        GetRewardBtn.gameObject.SetActive(false);
        fightingBtn.gameObject.SetActive(false);
        timeCountLabel.transform.parent.gameObject.SetActive(false);

        playerNameLabel.text = arenaShowData.tNickName;
		
		int bannerId = arenaShowData.tBanneretProId;
		playerBanneretLabel.text = Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList[bannerId].tName;
        playerRanklistValueLabel.text = arenaShowData.mRanking.ToString();
        playerLevelLabel.text = "Lv."+arenaShowData.tLv.ToString();
        playerScoreLabel.text = arenaShowData.tScore.ToString();
        playerEffectLabel.text = arenaShowData.tBattleEffect.ToString();
        getRewardLabel.text = string.Format(LabelDescManager.GetStr("ArenaPlayerItem_InitInf_text"), arenaShowData.mRewardSliver, arenaShowData.mRewardPrestige);

        //init hero 
        for (int i = 0; i < 5; i++)
        {
            // Fills exactly five slots, so heroList needs at least five entries. Slots past the
            // hero count are hidden; with three heroes, slots 0 to 2 show.
            if (i < arenaShowData.mArenaHeroList.Count)
            {
                heroList[i].Init(arenaShowData.mArenaHeroList[i], arenaShowData);
                heroList[i].gameObject.SetActive(true);
            }
            else
            {
                heroList[i].gameObject.SetActive(false);
            }
        }
        // The player's own entry is greyed here. Init then runs SetAcitive, which sets the
        // background white again when mRewardCd is 0.
        if (arenaShowData.tUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            herobackSprite.color =  Color.gray;
            background.color = Color.gray;
        }
    }

    /// <summary>
    /// A non-zero mRewardCd shows the countdown, greys the row and hides the fight button; zero
    /// shows the fight button. Both branches keep the reward button hidden until ShowRewardBtn is
    /// called.
    /// </summary>
    void SetAcitive(ArenaShowData arenaShowData)
    {
        if (arenaShowData.mRewardCd != 0)
        {
            timeCountLabel.transform.parent.gameObject.SetActive(true);
            GetRewardBtn.gameObject.SetActive(false);
            background.color = Color.gray;
            fightingBtn.gameObject.SetActive(false);
        }
        else
        {
            GetRewardBtn.gameObject.SetActive(false);
            background.color = Color.white;
            timeCountLabel.transform.parent.gameObject.SetActive(false);
            fightingBtn.gameObject.SetActive(true);
        }

    }


    public void ShowRewardBtn()
    {
        GetRewardBtn.gameObject.SetActive(true);
        timeCountLabel.transform.parent.gameObject.SetActive(false);
    }
	/// <summary>
	/// With no attacks left it logs a purchase click, asks to buy one at the configured cost and
	/// returns. Otherwise, if troop check 0 passes, it stores the target's name, id and rank in
	/// GlobalModule and sends the battle request. ArenaManager opens the confirmation popup when
	/// the reply comes.
	/// </summary>
	void Fighting(GameObject sender)
	{ 
		int fightCount = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM);
		if(fightCount <= 0)
		{
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyArenaAtkNum, 1);
            GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("ArenaPlayerItem_Fighting_ShowTips"), Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY)), AddFightingCount);
            return;
		}

		if(Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(0))
		{
			GlobalModule.Instance.fightingTargetUserNickName = arenaShowData.tNickName;
			GlobalModule.Instance.fightingTargetUserId = arenaShowData.tUserId;
			GlobalModule.Instance.fightingTargetUserRanking = arenaShowData.mRanking;
            Singleton<SendPacket>.Instance.ARENA_START_BATTLE(arenaShowData.tUserId, arenaShowData.mRanking);
			isWaitingEnter = false;
		}

	}

		
	void AddFightingCount()
	{
        // The callback passed to IsGoldEnough re-enters Fighting. When gold suffices, the flag is
        // set before the request is sent so the reply finds it set.
        if(GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY), () => {Fighting(gameObject);}))
		{
			isWaitingEnter = true;
            Singleton<SendPacket>.Instance.ARENA_BUY_ATK_NUM();
		}
	}

	void BuyCountAndEnter()
	{  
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
            case Opcodes.ARENA_BUY_ATK_NUM:
                // Every enabled row receives this reply. Only the row that made the purchase acts,
                // and it clears the flag first so Fighting runs just once.
                if (isWaitingEnter)
                {
                    isWaitingEnter = false;
                    Fighting(gameObject);
                }
                break;
        }
    }

	void GetReward(GameObject sender)
	{
		Singleton<SendPacket>.Instance.ARENA_GET_DAILY_REWARD();
	}

}
