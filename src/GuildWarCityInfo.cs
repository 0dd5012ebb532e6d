/*
 * Shows one guild-war participant as a city slot. Init hides the slot for null data; otherwise it
 * sets the status labels, life markers and name, and for enemies the score a win adds, taken from
 * the level-gap table. Selecting an enemy city in normal status reveals a fight button.
 * Deselecting hides it, and if the deselect came from pressing that button, the attack starts.
 * StartFighting checks the attack count and offers to buy one with gold when none remain;
 * otherwise it stores the target in GuildWarManager and sends a battle request.
 */
using UnityEngine;

public class GuildWarCityInfo : MonoBehaviour {
	private LeagueWarUserData userData;
	
	/// <summary>
	/// Holds 3 until Init reads the configured default life.
	/// </summary>
	private int maxLife=3;
	
	public GameObject fightingBtn;
	public UILabel failLabel;

	public UILabel passLabel;

	public UILabel nameLabel;

	public UILabel scoreLabel;
	
	public UISprite[] livesSprites;

	public GameObject cityBtn;
	
	void Start () {
		UIEventListener.Get(cityBtn).onSelect += OnSelect;
		// Assigned with "=", so this replaces any earlier click handler on the button.
		UIEventListener.Get(fightingBtn).onClick = StartFighting;
	}

	void StartFighting(GameObject go)
	{
		if(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LEAGUE_WAR_ATK_NUM)<=0){

			// 提示玩家没有攻击次数，不让打。
			int needGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(	IntProEnum.INT_LEAGUE_WAR_ATK_NUM_COST_GOLD);

			// needGold and 1 fill the prompt template. The confirm callback sends the buy request
			// only if the user has enough gold.
			string promptStr = string.Format(LabelDescManager.GetStr("GuildBossManager_ChallengeCountNotEnough"), needGold, 1);
			
			GlobalModule.Instance.ShowTips(promptStr, delegate(){
				if(GlobalModule.Instance.IsGoldEnough(needGold))
				{
				    Singleton<SendPacket>.Instance.LEAGUE_WAR_BUY_ATK_NUM();
				}
			});

			// This is sent whenever the prompt is shown, before the user answers it.
			Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyLeagueWarAtkNum,1);
			return;
		}
		// 将信息保存下来。
		GuildWarManager.Instance.mLeagueWarUserData= userData;

		
		Singleton<SendPacket>.Instance.ARENA_BATTLE_ENEMY(userData.tUserId);
	}

	public void Init(LeagueWarUserData leagueWarUserdata)
	{
		if(leagueWarUserdata == null){
			gameObject.SetActive(false);
			return;
		}
		// The fight button starts hidden; only ShowMenu reveals it.
		fightingBtn.gameObject.SetActive(false);
		gameObject.SetActive(true);
		userData = leagueWarUserdata;
		
		maxLife = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_WAR_DEFAULT_LIFE);

		SetStatus(leagueWarUserdata.GetLeagueWarStatusEnum());

		SetLives(userData.tLife);

		nameLabel.text ="LV:"+leagueWarUserdata.tLv+"   "+leagueWarUserdata.tNickName;

		if(leagueWarUserdata.tUserId ==Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
		{
			nameLabel.color = Color.green;
		}
		if(leagueWarUserdata.mSelfOrEnemy){
			scoreLabel.text=string.Empty;
		}
		else{
			int selfLv=Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
			int enemyLv= userData.tLv;
			int gap=selfLv-enemyLv;
			// gap is the own level minus the enemy level, matched against half-open ranges
			// [tGapMin, tGapMax). For example, level 40 against 35 gives 5, which matches an entry
			// with min 0 and max 10. With no match, the gap is logged and the score is left blank.
			LeagueWarLvGap warlvgap=Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueWarLvGapList.Find(o=>gap>=o.tGapMin && gap<o.tGapMax);
			if(warlvgap==null){
				Debuger.LogError(gap);
				scoreLabel.text=string.Empty;
				return;
			}
			scoreLabel.text="+"+warlvgap.tIncScore.ToString();
		}
	}

	private void SetStatus(LeagueWarStatusEnum leagueWarStatusEnum)
	{
		UIButton tmpBut=cityBtn.GetComponent<UIButton>();

		// The base sprite depends on own side versus enemy. The two dead statuses below replace
		// it.
		tmpBut.normalSprite=userData.mSelfOrEnemy?"20ziji":"40";
		cityBtn.GetComponent<UISprite>().MakePixelPerfect();

		switch(leagueWarStatusEnum)
		{
			case LeagueWarStatusEnum.LeagueWarStatusEnumHasAtk:
				failLabel.gameObject.SetActive(false);
				passLabel.gameObject.SetActive(true);
				break;

			case LeagueWarStatusEnum.LeagueWarStatusEnumMateDie:
			    failLabel.gameObject.SetActive(true);
				failLabel.text = LabelDescManager.GetStr("GuildWar_SelfFail");
				passLabel.gameObject.SetActive(false);
			    tmpBut.normalSprite="20huo";
				break;

			case LeagueWarStatusEnum.LeagueWarStatusEnumEnemyDie:
				failLabel.gameObject.SetActive(true);
				failLabel.text = LabelDescManager.GetStr("GuildWar_EnemyKill");
				passLabel.gameObject.SetActive(false);
			    tmpBut.normalSprite="20huo";	
				break;

			case LeagueWarStatusEnum.LeagueWarStatusEnumNormal:
				failLabel.gameObject.SetActive(false);
				passLabel.gameObject.SetActive(false);
				break;
		}
	}
	
	private void SetLives(int count)
	{
		// The first count markers get one sprite and the rest another; 2 lives out of 3 gives two
		// filled and one empty.
		for(int i =0; i<livesSprites.Length; ++i)
		{
			if(i<count)
			{
				livesSprites[i].spriteName = "xue01";
			}
			else
			{
				livesSprites[i].spriteName = "xue02";
			}
		}
		// Markers at or beyond maxLife are hidden, and nothing here shows them again.
		for(int i = maxLife; i< livesSprites.Length; ++i)
		{
			livesSprites[i].gameObject.SetActive(false);
		}
	}

	private void OnSelect(GameObject sender, bool select)
	{
		if(select)
		{
			ShowMenu();
		}
		else
		{
			HideMenu();
		}
	}

	private void ShowMenu()
	{
		if(userData == null)
		{
			return;
		}

		if(userData.mSelfOrEnemy)
		{
			return;
		}
		
		switch(userData.GetLeagueWarStatusEnum())
		{
		case LeagueWarStatusEnum.LeagueWarStatusEnumNormal:
			fightingBtn.SetActive(true);
			break;
		case LeagueWarStatusEnum.LeagueWarStatusEnumEnemyDie:
			Debuger.Log("已死亡");
			break;
		case LeagueWarStatusEnum.LeagueWarStatusEnumHasAtk:
			Debuger.Log("已攻击");
			break;

		}
	}

	private void HideMenu()
	{
		if(userData == null)
		{
			return;
		}
		// Pressing the fight button deselects the city first, so this check turns that deselect
		// into an attack before the button is hidden.
		if(UICamera.lastHit.collider.gameObject == fightingBtn)
		{
			StartFighting(fightingBtn);
		}

		if(userData.mSelfOrEnemy)
		{
			return;
		}
		
		if(userData.GetLeagueWarStatusEnum() == LeagueWarStatusEnum.LeagueWarStatusEnumNormal)
		{
			fightingBtn.gameObject.SetActive(false);
		}
	}
}
