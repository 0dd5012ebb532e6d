/*
 * Shows a pre-battle confirmation popup for many battle kinds and starts the chosen battle. Each
 * public Init method fills the labels, the reward display and the nine enemy seats, then records
 * the battle kind in mEnsureBattleTypeEnum. The confirm button runs EnsureLevel, which switches on
 * that kind and either sends a start request or loads the "Fighting" scene at once. While the
 * panel is enabled, OnReceive handles the server's reply for that request by setting GlobalModule
 * fields and loading the scene. Enemy seat data must be filled in troopDataManager before
 * InitEnemyTroop reads it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnsurePopManager : MonoBehaviour 
{

	/// <summary>
	/// Nine seat views; InitEnemyTroop numbers them 1 to 9, and enemy seat dictionary keys map to
	/// index key - 1, so keys must lie in 1..9.
	/// </summary>
	public TroopPosition[] position = new TroopPosition[9];
	/// <summary>
	/// Gate id for gate battles and elite id for elite or advance battles; EnsureLevel and
	/// OnReceive use it to look up the matching config.
	/// </summary>
	private int level;
	public GameObject ensureFightingBtn;
	public GameObject closeBtn;
	public UILabel chapterLabel;
	public UILabel gateLabel;
	public UILabel descriptionLabel;
	public UILabel enemyHpLabel;
	public UILabel timeLabel;
	public UILabel muscleNumLabel;

	public TweenScale tweenScale;
	public UILabel comeIntimeLabel;

	public RewardShow rewardShow;
	private GateData gateData;
	private EnsureBattleTypeEnum mEnsureBattleTypeEnum;
	private ActivityDevilShowData activityDevilShowData;
	private int mActivityId;
	private int mAdvacneId;
	private int mAdvacneEliteId;
	private PracticeTowerPro mPracticeTowerPro;
	
	public UILabel self;
	public UILabel enemy;
	
	
	/// <summary>
	/// Set only by InitArenaFighting and never reset, so for the rest of this panel's life every
	/// enemy seat shows an unknown marker.
	/// </summary>
	private bool isArean = false;
	
	/// <summary>
	/// Clears every seat, then fills it from the shared enemy seat dictionary, or shows unknown
	/// markers for arena and league war where the enemy lineup is hidden. It ends by writing both
	/// sides' summed battle effect into the self and enemy labels.
	/// </summary>
	private void InitEnemyTroop()
	{
		foreach(TroopPosition tp in position)
		{
			tp.InitHero();
		}
		if(isArean || mEnsureBattleTypeEnum == EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_LEAGUEWAR)
		{
			foreach(TroopPosition tp in position)
			{
				tp.Wenhao();
			}
		}
		else
		{
			foreach(KeyValuePair<int,TroopSeatData> tsp in Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList)
			{
				// Dictionary key 3, for example, fills position[2].
				position[tsp.Key-1].UpdateHero(tsp.Value.mHeroData);
			}
		}
		
		for (int i = 0; i < position.Length; i ++)
		{
			position[i].seatId = i + 1;
		}
		
		self.text = Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(true).ToString();
		
		enemy.text = Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(false).ToString();
		
	}
	
	private void Start () 
	{
		// Both buttons pass the clicked GameObject, which matches the GameObject parameter of
		// EnsureLevel and ClosePop.
		UIEventListener.Get(ensureFightingBtn).onClick = EnsureLevel;
		UIEventListener.Get(closeBtn).onClick = ClosePop;
		AudioManager.Instance.PlayAudio(4014);
	}
	
	public void InitArenaFighting()
	{
		// Must be set before InitOtherFighting, because that method runs InitEnemyTroop, which
		// reads this flag to hide the enemy lineup.
		isArean = true;
		InitOtherFighting();
		// Set after InitOtherFighting, which resets the kind to OTHER; the same order appears in
		// the other wrappers of InitOtherFighting.
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ARENA;
		timeLabel.text = string.Empty;
		rewardShow.InitArena();
	}
	
	public void InitPracticeTower(PracticeTowerPro mPracticeTowerPro,string title,ActivityPro mActivityPro)
	{
		mActivityId = mActivityPro.tId;
		this.mPracticeTowerPro =mPracticeTowerPro;
		LeagueBossPro temp = mPracticeTowerPro.mLeagueBossPro;
		InitByLeagueBossPro(temp);
		gateLabel.text = title;
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_PRACTICEGATE;
		
	}
	
	public void InitMagicPlunderFighting(ArenaShowData showData)
	{
		
		
		InitChipPlunderFighting(showData);
		// Replaces the ChipPlunder kind set inside the call above; OnReceive later changes
		// playerFightingWith to MagicChipPlunder.
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_MAGICCHIPPLUNDER;
	}
	
	public void InitChipPlunderFighting(ArenaShowData showData)
	{
		InitOtherFighting();
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ChipPlunder;
		timeLabel.text = string.Empty;
		GlobalModule.Instance.playerFightingWith = FightingWith.ChipPlunder;
		rewardShow.Init(showData.mRewardGoodList);
	}
	
	public void InitDemonFighting(ActivityDevilShowData activityDevilShowData)
	{
		// Loaded with false for display before InitOtherFighting, so its InitEnemyTroop shows the
		// devil troop; OnReceive reloads it with true once the server accepts.
		Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByDevilData(activityDevilShowData,false);
		InitOtherFighting();
		// Kept for EnsureLevel, which needs the devil id, and for OnReceive, which needs the
		// activity and elite config.
		this.activityDevilShowData = activityDevilShowData;
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_DEMON;
		rewardShow.Init(activityDevilShowData.mActivityDevilPro.mElitePro.mRewardGoodList);
		muscleNumLabel.text = activityDevilShowData.mActivityDevilPro.mElitePro.tCostMuscle.ToString();
		// Hides the parent of the cost label, so no cost is shown for this battle kind.
		muscleNumLabel.transform.parent.gameObject.SetActive(false);
	}
	
	public void InitLeagueWar()
	{
		// Set before InitEnemyTroop so that it shows unknown markers instead of seat data.
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_LEAGUEWAR;
		chapterLabel.text = GlobalModule.Instance.fightingTargetUserNickName;
		muscleNumLabel.text = "0";
		gateLabel.text = string.Empty;
		descriptionLabel.text = string.Empty;
		timeLabel.text = string.Empty;
		InitEnemyTroop();
		rewardShow.Init();
	}
	
	public void InitOtherFighting()
	{
		// Resets the kind, so callers that need another kind must set it after calling this.
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_OTHER;
		chapterLabel.text = GlobalModule.Instance.fightingTargetUserNickName;
		muscleNumLabel.text = "0";
		gateLabel.text = string.Empty;
		descriptionLabel.text = string.Empty;
		timeLabel.text = string.Empty;
		rewardShow.Init();
		InitEnemyTroop();
	}
	
	public void InitAdvance(ElitePro elitePro,int activityId,int advacneId,int advacneEliteId)
	{
		mActivityId = activityId;
		mAdvacneId = advacneId;
		mAdvacneEliteId = advacneEliteId;
		InitByElitePro(elitePro);
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ADVANCE;
		// Shows the activity's name as the chapter title, replacing the elite chapter name that
		// InitByElitePro wrote.
		ActivityPro temp = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList[activityId];
		chapterLabel.text = temp.tName;
	}
	
	public void Init(EliteData data)
	{
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ELITE;
		ElitePro elitePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mAllEliteProList[data.tEliteProId];
		InitByElitePro(elitePro);
	}
	
	/// <summary>
	/// Shared by Init(EliteData) and InitAdvance: it sets level to the elite id, fills the labels
	/// from the elite config, loads that elite's enemy troop into troopDataManager and then shows
	/// it.
	/// </summary>
	private void InitByElitePro(ElitePro elitePro)
	{
		EliteChapterPro temp = null;
		// Checked first so that a chapter id missing from config only leaves the chapter title
		// unset.
		if (Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteChapterPro.ContainsKey(elitePro.tChapterId)) 
		{
			temp = Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteChapterPro[elitePro.tChapterId];
		}
		
		if (temp != null)
		{
			chapterLabel.text = temp.tName;
		}
		else
		{
			gateLabel.text = string.Empty;
		}
		level = elitePro.tId;
		gateLabel.text = elitePro.tName;
		muscleNumLabel.text = elitePro.tCostMuscle.ToString();
		descriptionLabel.text = elitePro.tDesc;
		rewardShow.Init(elitePro);
		timeLabel.text = string.Empty;
		// Read later by the fighting scene as the opponent's display name.
		GlobalModule.Instance.fightingTargetUserNickName = elitePro.tMainHeroName;
		
		Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByElitePro(elitePro);
		InitEnemyTroop();
		
		Dictionary<int,TroopSeatData> temp2 =Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
		
		
		// Total HP comes from the elite config, not from the seat data just loaded.
		int sum  =elitePro.GetAllHp();
		enemyHpLabel.text =sum.ToString(); ;
	}
	
	/// <summary>
	/// Uses the league boss the user selected earlier; without a boss config the panel closes at
	/// once.
	/// </summary>
	public void InitLeagueBoss()
	{
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_LEAGUEBOSS;
		LeagueBossPro leaguBossPro = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.mLeagueBossPro;
		if (leaguBossPro == null) 
		{
			PopViewManager.ClosePopPanel(gameObject);
			return;
		}
		// The false flag loads the troop for display only; OnReceive loads it again with true when
		// the server confirms the start.
		Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByLeagueBoss(false);
		InitEnemyTroop();
		gateLabel.text = leaguBossPro.tBossGateName;
		muscleNumLabel.text = "0";
		enemyHpLabel.text = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.TotalHp.ToString();
		rewardShow.Init();
	}
	
	/// <summary>
	/// Fills the panel and the enemy troop from a boss config and sets the fight type to
	/// MutiEliteSmallBoss; a null config closes the panel, so callers that set the kind afterwards
	/// still run.
	/// </summary>
	private void InitByLeagueBossPro(LeagueBossPro bossPro)
	{
		if (bossPro == null) 
		{
			PopViewManager.ClosePopPanel(gameObject);
			return;
		}
		Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByLeagueBossPro(bossPro);
		InitEnemyTroop();
		gateLabel.text = bossPro.tBossGateName;
		GlobalModule.Instance.fightingTargetUserNickName = bossPro.tBossGateName;
		GlobalModule.Instance.playerFightingWith = FightingWith.MutiEliteSmallBoss;
		muscleNumLabel.text = "0";
		rewardShow.Init(bossPro.mRewardGoodList);
	}
	
	/// <summary>
	/// Starts a ten-second countdown that starts the battle by itself; ClosePop ignores the close
	/// button for this kind.
	/// </summary>
	public void InitMutiEliteSmaillBoss(LeagueBossPro bossPro)
	{
		InitByLeagueBossPro(bossPro);
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_MUTIELITE_SMALLBOSS;
		comeIntimeLabel.gameObject.SetActive(true);
		comeIntimeLabel.text = "10";
		StartCoroutine(SetComeInTime(10));
	}
	
	/// <summary>
	/// Each call waits one second, lowers the count, shows it and starts itself again with the new
	/// value. From 10, the label shows 9 after one second and 0 after ten, and then EnsureLevel
	/// runs as if the confirm button had been pressed. Unity stops these coroutines if the panel's
	/// GameObject is disabled or destroyed.
	/// </summary>
	IEnumerator SetComeInTime(int timeDown)
	{
		yield return new WaitForSeconds(1);
		timeDown--;
		comeIntimeLabel.text = timeDown.ToString();
		
		if(timeDown != 0)
		{
			StartCoroutine(SetComeInTime(timeDown));
		}
		else
		{
			EnsureLevel(ensureFightingBtn);
			
		}
	}
	
	public void InitMutiEliteBoss()
	{
		// Fills the panel as a generic battle first, so the early return below still leaves labels
		// and rewards set.
		InitOtherFighting();
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_MUTIELITE_BOSS;
		TeamBossHp teamBossHp = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetCurBossHp();
		// With no current boss, the kind stays MUTIELITE_BOSS but the panel keeps the generic
		// content.
		if(teamBossHp == null)
		{
			return;
		}
		
		Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByTeamBossHp(teamBossHp,false);
		InitEnemyTroop();
		gateLabel.text = teamBossHp.mLeagueBossPro.tBossGateName;
		GlobalModule.Instance.fightingTargetUserNickName = teamBossHp.mLeagueBossPro.tBossGateName;
		GlobalModule.Instance.playerFightingWith = FightingWith.MutiEliteSmallBoss;
		muscleNumLabel.text = "0";
		// The HP label shows the enemy's summed battle effect, worked out from the troop just
		// loaded.
		enemyHpLabel.text =  Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(false).ToString();;
		rewardShow.Init(teamBossHp.mLeagueBossPro.mRewardGoodList);
	}
	
	/// <summary>
	/// Gate battle: fills the labels from the gate and chapter config, and starts a per-second
	/// countdown when the stored gate cooldown is still in the future.
	/// </summary>
	public void Init(int level)
	{
		mEnsureBattleTypeEnum = EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_GATE;
		this.level = level;
		gateData = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData;
		Debuger.Log("level"+level);
		GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];
		int skipCd = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_GATE_SWEEP_LIMIT);
		GateChapterPro gateChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[gatePro.tChapterId];
		
		chapterLabel.text = gateChapterPro.tName;
		gateLabel.text = gatePro.tName;
		descriptionLabel.text = gatePro.tDesc;
		muscleNumLabel.text = gatePro.tCostMuscle.ToString();
		rewardShow.Init(gatePro);
		// Shows a zero time when no cooldown is running.
		timeLabel.text = TimeManager.GetTimeString(0,"HH:mm:ss");
		// tCd is compared with the synced epoch time, so it is an absolute end time, not a length
		// of time.
		if (gateData.tCd <= TimeManager.GetEpochSyn())
		{
		}
		else
		{
			StartCoroutine(RemainCountDown());
		}
		
		int sum = 0;
		
		
		Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByGatePro(gatePro);
		InitEnemyTroop();
		
		Dictionary<int,TroopSeatData> temp =Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
		
		enemyHpLabel.text =sum.ToString(); ;
		
	}
	/// <summary>
	/// Opens the nine-seat troop panel and logs the next free UI panel depth if that panel has a
	/// DragRoot child.
	/// </summary>
	void ChangeTroop(GameObject sender)
	{
		GameObject go = PopViewManager.CreatePopPanel("Lobby/NineTroopPop");
		
		Transform dragRoot = go.transform.FindChild("DragRoot");
		
		if (dragRoot != null)
		{ Debuger.Log(UIPanel.nextUnusedDepth); }
	}
	
	/// <summary>
	/// Confirm action. Most kinds send a start request and wait for OnReceive; OTHER,
	/// MUTIELITE_SMALLBOSS and the test-level gate path load the fighting scene directly.
	/// </summary>
	private void EnsureLevel(GameObject sender)
	{
		switch(mEnsureBattleTypeEnum)
		{
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_GATE:
			// In test mode the server is skipped, and the same setup as the GATE_START_BATTLE
			// reply is done locally.
			if(!GlobalModule.Instance.isTestLevel)
			{
				GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];
				
				// Sends the request only when the user can pay the gate's muscle cost.
				if(Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(gatePro.tCostMuscle))
				{
					Singleton<SendPacket>.Instance.GATE_START_BATTLE(level);
				}
			}
			else
			{
				GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];
				GlobalModule.Instance.fightingTargetUserNickName =gatePro.GetMainHeroPro().tName;
				Singleton<UserDataManager>.Instance.troopDataManager.SetCustomTroopSeatData(gatePro.tCustomGateProId);
				
				GlobalModule.Instance.currentGate = level;
				GlobalModule.Instance.playerFightingWith = FightingWith.Level;
				GlobalModule.Instance.LoadLevel("Fighting");
			}
			break;
			
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ELITE:
			// Here level holds the elite id set by InitByElitePro.
			ElitePro elitePro	= Singleton<UserDataManager>.Instance.downLoadDataManager.mAllEliteProList[level];
			if(Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(elitePro.tCostMuscle))
			{
				Singleton<SendPacket>.Instance.ELITE_START_BATTLE(level);
			}
			break;
			
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ADVANCE:
			
			ElitePro elitePro2	= Singleton<UserDataManager>.Instance.downLoadDataManager.mAllEliteProList[level];
			if(Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(elitePro2.tCostMuscle))
			{
				// Stored before the request so the activity data already points at this elite when
				// the reply arrives.
				Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro = elitePro2;
				Singleton<SendPacket>.Instance.ADVANCE_START_BATTLE(mAdvacneId,mAdvacneEliteId);
			}
			break;
			
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_OTHER:
			// The arena display lists are cleared after the scene load is requested.
			GlobalModule.Instance.LoadLevel("Fighting");
			Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaRankShowDataList.Clear();
			Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaShowData.Clear();
			break;
			
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_DEMON:
			
			Singleton<SendPacket>.Instance.DEVIL_START_BATTLE(activityDevilShowData.mActivityDevilData.tDevilId,GlobalModule.Instance.devilMuti);
			
			break;
			
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ARENA:
			Singleton<SendPacket>.Instance.ARENA_ENTER_BATTLE(GlobalModule.Instance.fightingTargetUserId,GlobalModule.Instance.fightingTargetUserRanking);
			break;
			
			
			
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_LEAGUEBOSS:
			Singleton<SendPacket>.Instance.LEAGUE_BOSS_START_BATTLE();
			break;
			
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_LEAGUEWAR:
			if(GuildWarManager.Instance != null)
			{
				Singleton<SendPacket>.Instance.LEAGUE_WAR_START_BATTLE(GuildWarManager.Instance.mLeagueWarUserData.tUserId);
			}
			break;
			
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_MUTIELITE_SMALLBOSS:
			TeamBattleGame.OnFightingStart();
			GlobalModule.Instance.LoadLevel("Fighting");
			break;
			
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_MUTIELITE_BOSS:
			Singleton<SendPacket>.Instance.TEAM_BATTLE_BEAT_BOSS_START();
			break;
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_ChipPlunder:
			int time = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_CHIP_PLUNDER_CD);
			// A remaining chip plunder cooldown means the user is still protected; the tip's
			// callback sends the request only if the user goes ahead anyway.
			if(TimeManager.GetFitureSyn(time) > 0)
			{
				GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("PlunderInManager_ProtectTips"),delegate()
				{Singleton<SendPacket>.Instance.CHIP_PLUNDER_START_BATTLE(GlobalModule.Instance.fightingTargetUserId);});
			}
			else
			{
				Singleton<SendPacket>.Instance.CHIP_PLUNDER_START_BATTLE(GlobalModule.Instance.fightingTargetUserId);
			}
			break;
			
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_PRACTICEGATE:
			Singleton<SendPacket>.Instance.PRACTICE_TOWER_START_BATTLE(mPracticeTowerPro.tId);
			break;
			
		case EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_MAGICCHIPPLUNDER:
			Singleton<SendPacket>.Instance.KIT_BAG_MAGIC_CHIP_PLUNDER_START_BATTLE(GlobalModule.Instance.fightingTargetUserId);
			break;
			
		default:
			Debuger.LogError("EnsureLevel ensureBattleType err, type = " + mEnsureBattleTypeEnum);
			break;
		}
	}
	
	/// <summary>
	/// Each pass recomputes the seconds left from the stored end time and shows them. At zero it
	/// calls Init(level) again, which refreshes the panel and does not restart the countdown
	/// because the end time has passed. For an end time five seconds away, the label shows 00:00:05
	/// and counts down once a second.
	/// </summary>
	private IEnumerator RemainCountDown()
	{
		
		int timeCount = TimeManager.GetFitureSyn(gateData.tCd);
		if (timeCount == 0) 
		{ 
			Init(level);
		}
		else
		{
		
			timeLabel.text = TimeManager.GetTimeString(timeCount,"HH:mm:ss");
			yield return new WaitForSeconds(1);
			StartCoroutine(RemainCountDown());
		}
	}
	
	private void EnsureAddRanker()
	{
		Singleton<SendPacket>.Instance.RANKER_INC_HAND();
		
	}
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the handler attached only while the
	/// panel is active, with at most one subscription at a time.
	/// </summary>
	private void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	private void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	
	/// <summary>
	/// Handles server replies to the start requests sent by EnsureLevel. Most cases set the fight
	/// type and related GlobalModule fields before loading the fighting scene, since that scene
	/// reads them. An opcode is acted on whenever it arrives while the panel is enabled, whatever
	/// the panel's current kind.
	/// </summary>
	private void OnReceive(Opcodes protocolID)
	{
		switch(protocolID)
		{
		case Opcodes.GATE_START_BATTLE:
			GlobalModule.Instance.currentGate = level;
			GlobalModule.Instance.playerFightingWith = FightingWith.Level;
			GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];
			GlobalModule.Instance.fightingTargetUserNickName = gatePro.GetMainHeroPro().tName;
			Singleton<UserDataManager>.Instance.troopDataManager.SetCustomTroopSeatData(gatePro.tCustomGateProId);
			GlobalModule.Instance.LoadLevel("Fighting");
			break;
			
		case Opcodes.ELITE_START_BATTLE:
			GlobalModule.Instance.currentGate = level;
			GlobalModule.Instance.playerFightingWith = FightingWith.Elite;
			GlobalModule.Instance.LoadLevel("Fighting");
			break;
			
		case Opcodes.ADVANCE_START_BATTLE:
			Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId = mActivityId;
			Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterAdvanceId = mAdvacneId;
			Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterAdvanceEliteId = mAdvacneEliteId;
			GlobalModule.Instance.playerFightingWith = FightingWith.Actity;
			GlobalModule.Instance.LoadLevel("Fighting");
			break;
			
		// A sweep reply opens the result panel, not the fighting scene.
		case Opcodes.GATE_SWEEP:
			PopViewManager.CreatePopPanel("Lobby/SweepResultPanel");
			break;
			
		case Opcodes.ARENA_ENTER_BATTLE:
		case Opcodes.CHIP_PLUNDER_START_BATTLE:
			GlobalModule.Instance.LoadLevel("Fighting");
			break;
			
		case Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_START_BATTLE:
			GlobalModule.Instance.playerFightingWith = FightingWith.MagicChipPlunder;
			GlobalModule.Instance.LoadLevel("Fighting");
			break;
			
		case Opcodes.LEAGUE_BOSS_START_BATTLE:
			// This reads the same selected boss data that InitLeagueBoss used.
			GlobalModule.Instance.fightingTargetUserNickName = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.mLeagueBossPro.tBossGateName;
			Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByLeagueBoss(true);
			
			GlobalModule.Instance.playerFightingWith = FightingWith.LeagueBoss;
			GlobalModule.Instance.LoadLevel("Fighting");
			break;
			
		case Opcodes.LEAGUE_WAR_START_BATTLE:
			GuildWarManager.FightingStartSet();
			GlobalModule.Instance.playerFightingWith = FightingWith.LeagueWar;
			GlobalModule.Instance.LoadLevel("Fighting");
			break;
			
		case Opcodes.TEAM_BATTLE_BEAT_BOSS_START:
			// The start reply loads the fight only when the team battle is in its boss-battle
			// action state.
			if(Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mTeamBattleActionTypeEnum 
			   == TeamBattleActionTypeEnum.TeamBattleActionTypeEnumBattleBoss)
			{
				TeamBossHp teamBossHp = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetCurBossHp();
				Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByTeamBossHp(teamBossHp,true);
				GlobalModule.Instance.playerFightingWith = FightingWith.MutiEliteBoss;
				GlobalModule.Instance.LoadLevel("Fighting");
				TeamBattleGame.OnFightingStart();
			}
			break;
			
		case Opcodes.TEAM_BATTLE_BEAT_BOSS_DEAD:
			// Only the team boss panel closes when the boss dies; it has no other way out, because
			// ClosePop ignores it.
			if(mEnsureBattleTypeEnum == EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_MUTIELITE_BOSS)
			{
				PopViewManager.ClosePopPanel(gameObject);
			}
			break;
			
		case Opcodes.DEVIL_START_BATTLE:
			
			
			// The true flag loads the devil troop for the real fight, replacing the display-only
			// load from InitDemonFighting.
			Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByDevilData(activityDevilShowData,true);
			
			
			GlobalModule.Instance.playerFightingWith = FightingWith.Actity;
			Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId = activityDevilShowData.mActivityPro.tId;
			Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro = activityDevilShowData.mActivityDevilPro.mElitePro;
			GlobalModule.Instance.LoadLevel("Fighting");
			break;
			
		case Opcodes.PRACTICE_TOWER_START_BATTLE:
			GlobalModule.Instance.playerFightingWith = FightingWith.PracticeGate;
			GlobalModule.Instance.fightingTargetUserNickName = mPracticeTowerPro.mLeagueBossPro.GetMainHeroPro().tName;
			GlobalModule.Instance.practiceLayerId = mPracticeTowerPro.tLayerId;
			
			Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId = mActivityId;
			GlobalModule.Instance.LoadLevel("Fighting");
			break;
		}
	}
	
	/// <summary>
	/// A ten-times sweep needs ten times the gate's muscle cost; a cost of 6, for example, requires
	/// 60.
	/// </summary>
	private void SweepTen(GameObject sender)
	{
		GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];
		
		if(Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(gatePro.tCostMuscle*10))
		{
			Singleton<SendPacket>.Instance.GATE_SWEEP(level,GateSweepEnum.Ten);
		}
	}
	
	private void SweepOne(GameObject sender)
	{
		GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[level];
		
		if(Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(gatePro.tCostMuscle*1))
		{
			Singleton<SendPacket>.Instance.GATE_SWEEP(level,GateSweepEnum.One);
		}
	}
	
	/// <summary>
	/// The two multi-elite kinds cannot be closed by hand; they leave through the auto-start
	/// countdown or the boss-dead reply.
	/// </summary>
	private void ClosePop(GameObject sender)
	{
		if(mEnsureBattleTypeEnum != EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_MUTIELITE_BOSS
		   && mEnsureBattleTypeEnum != EnsureBattleTypeEnum.ENSURE_BATTLE_TYPE_MUTIELITE_SMALLBOSS)
		{
			PopViewManager.ClosePopPanel(gameObject);
		}
	}
}
