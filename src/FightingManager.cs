/*
 * Runs one turn-based battle between two nine-seat sides and reports the result to the server.
 * Init builds both sides from troop data chosen by the battle mode, sorts every deployed hero into
 * one turn order, and starts the loop. In the loop, BeginFighting picks the next attacker and its
 * target, and StartMove animates the attack. At the end of a normal attack StartMove calls
 * BeginFighting again, so the turns chain until WinOrLose finds one side at zero HP.
 * SendWinOrLoseToServer then sends a mode-specific result packet, and OnReceive shows the result
 * panel when the reply arrives. The flags isInFighting, isWaitingQuit and isShowWinOrLosePanel
 * gate the loop and decide whether a next turn may start.
 */
using Logic.Guide;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 战斗主逻辑。
/// 行动条逻辑运算。
/// 英雄排序结果储存。
/// 控制每个英雄的顺序。
/// </summary>
public class FightingManager : MonoBehaviour
{
    public int maxEnergy = 8;

    /// <summary>
    /// Scene slots for the player's heroes; array index i is seat i + 1 in every seat-keyed lookup
    /// below.
    /// </summary>
    public HeroFighting[] selfHero;
    public HeroFighting[] enemyHero;
    public Transform dieParent;
    public HeroTexManager heroTexManager;
    /// <summary>
    /// Rebuilt by SetTroop and keyed by seat number, starting at 1. It holds only seats that had a
    /// hero with HP above zero at setup, and dead heroes stay in it with alive set to false.
    /// </summary>
    public Dictionary<int, HeroFighting> selfHeroDic;
    public Dictionary<int, HeroFighting> enemyHeroDic;

    public GameObject row;
    public SpeedUpInfo[] speedUpInfoList;

    public UIToggle openEffect;
    public UILabel effectStateLabel;
    public UIToggle autoFightingBtn;//自动战斗
    public PlayerBaseInfo selfInfo;
    public PlayerBaseInfo enemyInfo;
    public UITexture bgUpTex;
    public UITexture bgDownTex;
    public UITexture bgTitleTex;
    public GameObject quitFightingBtn;
    public UISprite roundProcess;
    public GameObject canAutoFightingSprite;
    public UILabel roundLabel;
    /// <summary>
    /// Every deployed hero of both sides in turn order. SetTroop fills it with self seats first and
    /// then enemy seats, and SortHero reorders it in place.
    /// </summary>
    public List<HeroFighting> allHero;
    /// <summary>
    /// Multiplier applied to every configured wait time in GetWaitTime. It is set to 1 divided by
    /// the chosen speed's table value, so a table value of 2 halves every delay.
    /// </summary>
    public float fightingSpeed = 1;//初始战斗速度

    bool m_isShowSkillEffect = true;
    /// <summary>
    /// Setting the same value again does nothing. A real change sends the toggle packet and
    /// rewrites the label, using the short on/off text when isHG is true.
    /// </summary>
    public bool isShowSkillEffect
    {
        set
        {
            if (m_isShowSkillEffect == value)
            {
                return;
            }

            // The packet carries only the attribute id, so the server is told to flip the setting
            // rather than set a value, and it must stay in step with m_isShowSkillEffect.
            Singleton<SendPacket>.Instance.SET_OPEN_CHANGE(AttrType.ATTR_IS_CLOSS_SKILL_EFFECT);
            m_isShowSkillEffect = value;
            var openStr = GlobalModule.Instance.mPlatDataManager.isHG() ? "O" : "ON";
            var closeStr = GlobalModule.Instance.mPlatDataManager.isHG() ? "X" : "OFF";
            effectStateLabel.text = LabelDescManager.GetStr("FightingManager_SkillEffectText") + (value ? openStr : closeStr);
        }

        get
        {
            return m_isShowSkillEffect;
        }
    }

    public System.Action newRoundStart;//回合开始
    public System.Action attackerChange;

    public SkillLinkShowManager skillLinkShowManger;
    public SkillMoonTween skillTweenManager;

    /// <summary>
    /// Target priority per attacker seat: row seatId - 1 lists 0-based enemy seats in the order
    /// they are tried. For example, attacker seat 5 uses row 4 and tries enemy seats 4, 5, 6, 1, 2,
    /// 3, 7, 8, 9. Seats 1–3 try in plain order, and seats 7–9 start from 7, 8, 9.
    /// </summary>
    public int[,] targetMatrix;

    /// <summary>
    /// Damage dealt to each of the nine enemy seats in team boss fights. It builds up in
    /// BossHpChanged and is zeroed after each send in SendHpToServer.
    /// </summary>
    int[] costEnemyHp = new int[9];
    

    /// <summary>
    /// Index into allHero where the next search for an attacker begins. GetAttacker moves it
    /// forward past each hero it checks, and a value at or past the list end starts a new round.
    /// </summary>
    int currentAttacker = 0;
    /// <summary>
    /// Reset to zero in Init and not otherwise changed here.
    /// </summary>
    public int enemyBeCostEnergy = 0;
    public int selfBeCostEnergy = 0;

    /// <summary>
    /// Set at the start of each round and cleared by SortHero, so the turn order is recomputed once
    /// per round at most.
    /// </summary>
    public bool needReSort;
    public bool IsWin { get { return selfWin; } }//胜利状态

    static public string enemyName = null;
    int round;//回合数
    public int Round { get { return round; } }

    public int CurrentAttacker
    {
        get
        {
            return currentAttacker;
        }
    }

    int selfTotalHp;
    int enemyTotalHp;
    /// <summary>
    /// Set only on an enemy wipe in WinOrLose or on a team boss death packet; a loss leaves it
    /// false.
    /// </summary>
    bool selfWin;
    /// <summary>
    /// Once true, BeginFighting starts no more turns and SendWinOrLoseToServer and SendHpToServer
    /// do nothing, so it marks the battle as finished on screen.
    /// </summary>
    bool isShowWinOrLosePanel;
    public int AliveCount
    {
        get
        {
            // Counts living heroes of both sides together.
            return allHero.FindAll(hero => hero.alive).Count;
        }
    }

    /// <summary>
    /// 1-based count of moves started in the current round. It is passed to the dialogue lookup
    /// and, together with round 1, triggers the opening show in StartMove.
    /// </summary>
    int currentOrder;
    TweenPosition effectTP;
    TweenAlpha effectTa;


    /// <summary>
    /// True while the quit confirmation is open. BeginFighting will not start a turn during that
    /// time, so the battle pauses after the move in progress.
    /// </summary>
    public bool isWaitingQuit;
    /// <summary>
    /// True when a level uses a custom troop in place of the player's own; SetRemainRankerToData
    /// then writes nothing back.
    /// </summary>
    bool isCustomFighting;

    public bool isAutoFighting;
    public int enemyHpRate;

    /// <summary>
    /// Set in Awake and OnEnable and cleared in OnDisable; the static GetWaitTime reads
    /// fightingSpeed through it.
    /// </summary>
    public static FightingManager Instance;
    public Dictionary<string, Texture> textureList;
    public bool isInFighting;

    void Awake()
    {
        // Instance must be set before Start, because Init already starts coroutines and HUD work
        // that reach FightingManager through it.
        Instance = this;
        
        // The stored attribute counts as "effects closed" when it is non-zero, so 0 turns effects
        // on. The backing field is set directly here so that no toggle packet is sent at load.
        m_isShowSkillEffect = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_IS_CLOSS_SKILL_EFFECT) == 0 ? true : false;
        openEffect.value = m_isShowSkillEffect;
        var openStr = GlobalModule.Instance.mPlatDataManager.isHG() ? "O" : " ON";
        var closeStr = GlobalModule.Instance.mPlatDataManager.isHG() ? "X" : " OFF";
        effectStateLabel.text = LabelDescManager.GetStr("FightingManager_SkillEffectText") + (m_isShowSkillEffect ? openStr : closeStr);
    }

    // Use this for initialization
    void Start()
    {
        // Sent before Init, so the server hears that a battle started even when Init returns
        // early.
        Singleton<SendPacket>.Instance.BATTLE_EFFECT_CHECK_START();

        isWaitingQuit = false;
        isShowWinOrLosePanel = false;

        // Init runs the whole setup and starts the first turn, and the button handlers are bound
        // only afterwards.
        Init();
        Resources.UnloadUnusedAssets();

        UIEventListener.Get(autoFightingBtn.gameObject).onClick = AutoFighting;
        // Only the first speed entry is clickable; it opens and closes the menu holding the other
        // two.
        UIEventListener.Get(speedUpInfoList[0].gameObject).onClick = SpeedUp;
    }

    void Init()
    {
        // Team boss fights build the enemy troop from the server's current boss HP. With no HP
        // record, Init returns before any other setup, so no battle starts.
        if (GlobalModule.Instance.playerFightingWith == FightingWith.MutiEliteBoss)
        {
            TeamBossHp teamBossHp = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetCurBossHp();
            if (teamBossHp == null) return;
            // Called before troop data is read further down, because the enemy seat list must
            // already reflect the boss HP.
            Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByTeamBossHp(teamBossHp, true);
        }


        // Every value that one battle changes is reset here.
        textureList = new Dictionary<string, Texture>();
        needReSort = true;
        currentAttacker = 0;
        skillLinkShowManger.gameObject.SetActive(false);
        enemyBeCostEnergy = 0;
        selfBeCostEnergy = 0;

        // 重设目标矩阵
        targetMatrix = new int[,]
        {
        { 0, 1, 2, 3, 4, 5, 6, 7, 8 },
        { 0, 1, 2, 3, 4, 5, 6, 7, 8 },
        { 0, 1, 2, 3, 4, 5, 6, 7, 8 },
        { 3, 4, 5, 0, 1, 2, 6, 7, 8 },
        { 3, 4, 5, 0, 1, 2, 6, 7, 8 },
        { 3, 4, 5, 0, 1, 2, 6, 7, 8 },
        { 6, 7, 8, 3, 4, 5, 0, 1, 2 },
        { 6, 7, 8, 3, 4, 5, 0, 1, 2 },
        { 6, 7, 8, 3, 4, 5, 0, 1, 2 }
        };

        canAutoFightingSprite.gameObject.SetActive(false);

        //根据等级显示
        int currentLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int autoOpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_BATTLE_AUTO_OPEN_LV].tValue;
        // Auto battle is offered only from the configured player level; below it the button keeps
        // its scene state and auto stays off.
        if (currentLv >= autoOpenLv)
        {
            autoFightingBtn.gameObject.SetActive(true);
            isAutoFighting = Singleton<UserDataManager>.Instance.mUserAttr.tIsOpenAutoBattle == 1 ? true : false;
            autoFightingBtn.value = isAutoFighting;
        }
        else
        {
            isAutoFighting = false;
        }

        InitSpeed();

        // Any active guide step hides the speed options and the quit button, so guided battles
        // cannot be changed or left.
        if (Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum != GuildeProIdEnum.GUIDE_NONE)
        {
            speedUpInfoList[1].transform.parent.gameObject.SetActive(false);
            quitFightingBtn.gameObject.SetActive(false);
        }

        // Must be created before SetTroop, which appends to it.
        allHero = new List<HeroFighting>();

        round = 1;
        roundLabel.text = round.ToString();
        roundProcess.fillAmount = 0;
        row.SetActive(false);

        // Bound here rather than in Start, so it is bound even though Init may be run on its own.
        UIEventListener.Get(quitFightingBtn).onClick = QuitFighting;
        AudioManager.Instance.PlayAudio(4010);

        var userTroopData = Singleton<UserDataManager>.Instance.troopDataManager;
        Dictionary<int, TroopSeatData> troopData = userTroopData.mTroopSeatDataList;
        Dictionary<int, TroopSeatData> enemyTroopData = userTroopData.mEnemyTroopSeatDataList;

        // 创建任务提示面板
        PopViewManager.CreatePopPanel("Fighting/LeadTalkPop");

        if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
        {
			LeadHelper.Instance.ShowLaber(1);
        }

        SetBackground();
        switch (GlobalModule.Instance.playerFightingWith)
        {
            case FightingWith.Level:
            case FightingWith.GuideFighting:
                // A level whose gate row has a non-zero custom troop id fights with the preset
                // custom troop instead of the player's own.
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[GlobalModule.Instance.currentGate].tCustomGateProId != 0)
                {
                    troopData = userTroopData.mCustomGateTroopSeatDataList;
                    isCustomFighting = true;
                }
                break;
            // Fair arena swaps both sides to the arena-specific troop lists.
            case FightingWith.FairArena:
                troopData = userTroopData.mFairArenaTroopDic;
                enemyTroopData = userTroopData.mEnemyFairArenaTroopDic;
                break;
            default:
                break;
        }

        // Setup order matters: SetTroop fills allHero, SortHero orders it, InitHp reads the HP of
        // the placed heroes, and only then does the first turn start.
        SetTroop(selfHero, troopData, Camps.Self);
        SetTroop(enemyHero, enemyTroopData, Camps.Enemy);

        SortHero();
        InitHp();
        currentOrder = 1;

        StartCoroutine(StartFighting());

        Resources.UnloadUnusedAssets();
        // isAutoFighting is set again here from the level check and saved setting above, after the
        // first turn's coroutine has been started.
        isAutoFighting = currentLv >= autoOpenLv && Singleton<UserDataManager>.Instance.mUserAttr.tIsOpenAutoBattle == 1;

        // A fair arena battle entered when the arena view is not in its fight state reports a win
        // at once; the send still waits one second and can be cancelled by a result panel.
        if (GlobalModule.Instance.playerFightingWith == FightingWith.FairArena && Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaViewStatusEnum != FairArenaViewStatusEnum.FairArenaViewStatusEnumFight)
        {
            StartCoroutine(SendWinOrLoseToServer(true));
        }
    }

    /// <summary>
    /// Handler for the effect toggle. It copies the toggle into the property, which sends the
    /// packet, then calls SpeedUp, which opens the speed menu if closed and closes it if open.
    /// </summary>
    public void ChangeEffectState()
    {
        isShowSkillEffect = openEffect.value;

        SpeedUp(gameObject);
    }


    /// <summary>
    /// 初始化回血
    /// </summary>
    void InitHp()
    {
        // Starting HP for both bars is the sum of living heroes' HP as placed.
        GetTotalHp();
        selfInfo.initHp = selfTotalHp;
        enemyInfo.nameLabel.text = GlobalModule.Instance.fightingTargetUserNickName;
        enemyInfo.initHp = enemyTotalHp;

        // Boss modes replace the enemy's starting HP with the boss's full HP, so the bar shows the
        // remaining share of the whole boss rather than of this attempt. For example, 3000 left of
        // a 12000 boss gives a slider value of 0.25.
        switch (GlobalModule.Instance.playerFightingWith)
        {
            case FightingWith.LeagueBoss:
                enemyInfo.initHp = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.mLeagueBossPro.GetTotalHp();
                break;
            case FightingWith.MutiEliteBoss:
                enemyInfo.initHp = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetCurBossHp().mLeagueBossPro.GetTotalHp();
                break;
            case FightingWith.Actity:
                if (Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro != null && Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro.tType == EliteTypeEnum.ELITE_TYPE_TREASURE)
                {
                    enemyInfo.initHp = Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro.GetAllHp();
                }
                break;
            default:
                break;
        }

        selfInfo.UpdateHp(selfTotalHp);
        enemyInfo.UpdateHp(enemyTotalHp);
        // Set directly after UpdateHp so the slider uses the HP overridden in the switch above.
        enemyInfo.hpSlider.value = enemyTotalHp * 1.0f / enemyInfo.initHp;

        //自己的名称显示
        selfInfo.nameLabel.text = Singleton<UserDataManager>.Instance.mUserAttr.tNickName;
    }

    void SetBackground()
    {
        // Empty means "keep the scene's texture"; the table value "0" is read as empty too.
        string upTex = string.Empty;
        string downTex = string.Empty;

        switch (GlobalModule.Instance.playerFightingWith)
        {
            case FightingWith.Level:
            case FightingWith.GuideFighting:
                //设置背景音乐
                if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
                    AudioManager.Instance.PlayMusic(2000);
                else
                    AudioManager.Instance.PlayMusic(2002);

                var gate = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[GlobalModule.Instance.currentGate];
                if (gate.tBGUp != "0")
                {
                    upTex = gate.tBGUp;
                }

                if (gate.tBGDown != "0")
                {
                    downTex = gate.tBGDown;
                }
                break;
            case FightingWith.Elite:
                {
                    //设置背景音乐
                    AudioManager.Instance.PlayMusic(2002);
                    var eliteGate = Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteProList[GlobalModule.Instance.currentGate];
                    if (eliteGate.tBGUp != "0")
                    {
                        upTex = eliteGate.tBGUp;
                    }

                    if (eliteGate.tBGDown != "0")
                    {
                        downTex = eliteGate.tBGDown;
                    }
                }
                break;
            case FightingWith.Arena:
                upTex = "shang03";
                downTex = "xia08";

                //设置背景音乐
                AudioManager.Instance.PlayMusic(2000);
                break;
            case FightingWith.Plunder:
                upTex = "shang03";
                downTex = "xia07";

                //设置背景音乐
                AudioManager.Instance.PlayMusic(2001);
                break;
            case FightingWith.Actity:
                // Activity battles read textures from the current elite row (trimmed) and pick
                // music by elite type; with no elite row they use the default pair.
                if (Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro != null)
                {
                    upTex = Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro.tBGUp.Trim();
                    downTex = Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro.tBGDown.Trim();

                    if (Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro.tType == EliteTypeEnum.ELITE_TYPE_TREASURE)
                        AudioManager.Instance.PlayMusic(2001);
                    else
                        AudioManager.Instance.PlayMusic(2003);
                }
                else
                {
                    upTex = "shang03";
                    downTex = "xia07";

                    //设置背景音乐
                    AudioManager.Instance.PlayMusic(2003);
                }
                break;
            case FightingWith.LeagueBoss:
                //设置背景音乐
                AudioManager.Instance.PlayMusic(2002);
                upTex = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.mLeagueBossPro.tBGUp;
                downTex = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData.mLeagueBossPro.tBGDown;
                break;
            default:
                upTex = "shang03";
                downTex = "xia07";

                //设置背景音乐
                AudioManager.Instance.PlayMusic(2002);
                break;
        }

        // The upper name also serves as a base for an optional "_1" variant used as the title
        // texture. A missing resource leaves that texture unchanged.
        if (!string.IsNullOrEmpty(upTex))
        {
            Texture upTexture = Resources.Load("FightingBackground/" + upTex) as Texture;
            if (upTexture != null)
            {
                bgUpTex.mainTexture = upTexture;
            }

            upTexture = Resources.Load("FightingBackground/" + upTex + "_1") as Texture;
            if (upTexture != null)
            {
                bgTitleTex.mainTexture = upTexture;
            }
        }

        if (!string.IsNullOrEmpty(downTex))
        {
            Texture downTexture = Resources.Load("FightingBackground/" + downTex) as Texture;
            if (downTexture != null)
            {
                bgDownTex.mainTexture = downTexture;
            }
        }
    }

    /// <summary>
    /// A stored speed level of 0 is read as 1, and guide fights are forced to level 2. Level 3 also
    /// raises the frame target to 40.
    /// </summary>
    void InitSpeed()
    {
        int speedLv = 1;

        if (Singleton<UserDataManager>.Instance.mUserAttr.tBattleSpeedLv == 0)
        {
            speedLv = 1;
        }
        else
        {
            speedLv = Singleton<UserDataManager>.Instance.mUserAttr.tBattleSpeedLv;
        }

        if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
        {
            speedLv = 2;
        }

        if (speedLv == 3)
        {
            Application.targetFrameRate = 40;
        }

        fightingSpeed = 1 / GetSpeedValue(speedLv);

        // The first entry shows the active speed, and the other two start hidden along with the
        // effect toggle.
        speedUpInfoList[0].InitFirst(speedLv, false);
        speedUpInfoList[1].Hide();
        speedUpInfoList[2].Hide();
        HideEffectToggle();
    }

    /// <summary>
    /// Seat i + 1 is filled only when the troop has an entry for it with hero data and HP above
    /// zero. Filled heroes are shown, initialised, put into the camp's seat dictionary and added to
    /// allHero, and empty seats are initialised with null. A new dictionary is made on each call.
    /// </summary>
    void SetTroop(HeroFighting[] heroFightingList, Dictionary<int, TroopSeatData> troopSeatData, Camps camp)
    {
        Dictionary<int, HeroFighting> heroFightingDic;

        if (camp == Camps.Self)
        {
            selfHeroDic = new Dictionary<int, HeroFighting>();
            heroFightingDic = selfHeroDic;
        }
        else
        {
            enemyHeroDic = new Dictionary<int, HeroFighting>();
            heroFightingDic = enemyHeroDic;
        }

        for (int i = 0; i < heroFightingList.Length; i++)
        {
            if (troopSeatData.ContainsKey(i + 1) && troopSeatData[i + 1].mHeroData != null && troopSeatData[i + 1].mHeroData.Hp > 0)
            {
                heroFightingList[i].gameObject.SetActive(true);
                heroFightingList[i].Init(troopSeatData[i + 1], camp);
                // Guards against adding the same seat twice.
                if (!heroFightingDic.ContainsKey(i + 1))
                {
                    heroFightingDic.Add(i + 1, heroFightingList[i]);
                }
                allHero.Add(heroFightingList[i]);
            }
            else
            {
                //不上阵的武将不显示
                heroFightingList[i].Init(null, camp);
            }
        }
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    /// <returns></returns>
    IEnumerator StartFighting()
    {
        // A team boss may already be beaten from shared HP before the first turn; the panel is
        // then shown and the flag stops BeginFighting.
        if (GlobalModule.Instance.playerFightingWith == FightingWith.MutiEliteBoss)
        {
            if (WinOrLose())
            {
                PopViewManager.CreatePopPanel("Fighting/WinOfLosePanel");
                isShowWinOrLosePanel = true;
            }
        }

        // Yields once, so the first turn starts in a later frame after the rest of Init has run.
        yield return new WaitForSeconds(0f);

        BeginFighting();
    }

    /// <summary>
    /// 把剩余的将领数保存在troopData里
    /// </summary>
    public void SetRemainRankerToData()
    {
        // Writes each surviving self hero's remaining ranker count back to the player's troop
        // data, by seat. A seatId of -1, a missing seat or one with no hero data is skipped.
        var dict = Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList;

        if (isCustomFighting)
        {
            return;
        }

        foreach (var item in selfHeroDic.Values)
        {
            int seatId = item.seatId;
            if (seatId != -1 && dict.ContainsKey(seatId) && dict[seatId].mHeroData != null)
            {
                dict[seatId].tRankerNum = item.GetRemainRanker();
            }
        }
    }

    /// <summary>
    /// Copies each enemy seat's current HeroHp into the gate's saved HP array, whether that hero is
    /// alive or not. Seats with no enemy get 0.
    /// </summary>
    public void SetRemainGateRankerNum()
    {
        GateData gateData = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData;

        for (int i = 0; i < gateData.mGateHeroHp.Length; i++)
        {
            if (enemyHeroDic.ContainsKey(i + 1))
            {
                gateData.mGateHeroHp[i] = enemyHeroDic[i + 1].HeroHp;
            }
            else
            {
                gateData.mGateHeroHp[i] = 0;
            }
        }
    }

    
    /// <summary>
    /// Like SetRemainGateRankerNum but for the devil activity: dead enemies count as 0 HP as well
    /// as empty seats.
    /// </summary>
    public void SetRemainDevilRankerNum(ActivityDevilData p)
    {
        for (int i = 0; i < p.mHeroHp.Length; i++)
        {
            if (enemyHeroDic.ContainsKey(i + 1) && enemyHeroDic[i + 1].alive)
            {
                p.mHeroHp[i] = enemyHeroDic[i + 1].HeroHp;
            }
            else
            {
                p.mHeroHp[i] = 0;
            }
        }
    }

    /// <summary>
    /// Coroutine for one move; every delay scales with fightingSpeed through GetWaitTime. A normal
    /// attack moves, strikes, returns, clears isInFighting and calls GuideShow to start the next
    /// turn. A skill attack hands over to FightingWithSkill, and in that branch isInFighting stays
    /// true and BeginFighting is not called here.
    /// </summary>
    public IEnumerator StartMove(HeroFighting attacker, HeroFighting target)
    {
        // Only the very first move of the battle plays the opening: 0.5 s, the fight banner, then
        // 1 s more.
        if(round==1 && currentOrder == 1)
        {
            yield return new WaitForSeconds(0.5f);
            heroTexManager.ShowFighting();
            yield return new WaitForSeconds(1f);
        }
        // Increased before any waiting, so a dialogue lookup for the next turn sees the next order
        // number.
        currentOrder++;

        if (!attacker.isWaitSkill && !attacker.isSkillLink)
        {
            heroTexManager.ShowHero(attacker, target);
            yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_COMEOUT_WAITTIME));
            attacker.rankerLeader.MovePosition(target.rankerLeader, GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));

            // Bow units strike from where they stand: damage is applied through Fighting right
            // away, before the move-time wait. Melee units wait for the move to finish before
            // striking.
            if (attacker.heroData.mRankerPro.tRankerType == RankerTypeEnum.RANKER_TYPE_BOWS)
            {
                attacker.Fighting(target);
                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));
                //远程
                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));

                attacker.rankerLeader.StartFighting();
                target.rankerLeader.BeAttacked();
                row.gameObject.SetActive(false);

                attacker.rankerLeader.FightingOver();
                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));
                attacker.rankerLeader.MoveBackOver();
            }
            else
            {
                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_MOVETO_TIME));

                attacker.rankerLeader.StartFighting();
                attacker.Fighting(target);
                target.rankerLeader.BeAttacked();

                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));

               attacker.rankerLeader.FightingOver();
                row.gameObject.SetActive(false);


                yield return new WaitForSeconds(GetWaitTime(FightingTimeTypeEnum.HERO_MOVE_BACK_TIME));
                attacker.rankerLeader.MoveBackOver();
            }

            // Cleared before GuideShow, because BeginFighting returns at once while isInFighting
            // is set.
            isInFighting = false;
            GuideShow(attacker, target);
        }
        else
        {
            attacker.FightingWithSkill(target);
        }
    }


    #region 引导相关

    /// <summary>
    /// Continues the turn loop by asking BeginFighting for the next attacker.
    /// </summary>
    void GuideShow(HeroFighting attacker, HeroFighting target)
    {
        BeginFighting();
    }

    #endregion

    /// <summary>
    /// 设置自动战斗提示
    /// </summary>
    void SetAutoFightingTips()
    {
        // Shows the auto-battle hint only when auto is off, auto is unlocked by level, and some
        // living self hero can use a skill or has one waiting. Guide fights never show it.
        if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
        {
            return;
        }

        if (canAutoFightingSprite.gameObject.activeSelf)
        {
            canAutoFightingSprite.gameObject.SetActive(false);
        }

        int currentLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int autoOpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_BATTLE_AUTO_OPEN_LV].tValue;

        if (!isAutoFighting && currentLv >= autoOpenLv)
        {
            for (int i = 0; i < selfHero.Length; i++)
            {
                if (selfHero[i].alive)
                {
                    if (selfHero[i].canSkill || selfHero[i].isWaitSkill)
                    {
                        canAutoFightingSprite.gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 开始战斗逻辑
    /// </summary>
    public void BeginFighting()
    {
        if (isInFighting)
        {
            Debuger.Log(isInFighting);
            return;
        }

        SetAutoFightingTips();


        if (!WinOrLose() && !isWaitingQuit && !isShowWinOrLosePanel)
        {
            HeroFighting attacker = GetAttacker();
            // GetTarget looks the target up in the opposing camp's seat dictionary, starting from
            // the attacker's seat.
            HeroFighting target = GetTarget(attacker);

            isInFighting = true;

            // Level and guide fights may first play a dialogue keyed by gate, round and order.
            // When PlayDialogue returns true, the move starts from its callback; otherwise it
            // starts at once.
            if (GlobalModule.Instance.playerFightingWith == FightingWith.Level
                || GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
            {
                System.Action action = () => { StartCoroutine(StartMove(attacker, target)); };
                if (!LeadHelper.Instance.PlayDialogue(GlobalModule.Instance.currentGate, Round, currentOrder,action))
                {
                    StartCoroutine(StartMove(attacker, target));
                }
            }
            else
            {
                StartCoroutine(StartMove(attacker, target));
            }
        }
    }



    /// <summary>
    /// 英雄根据速度排序
    /// </summary>
    public void SortHero()
    {
        // Exchange sort into descending SortOrder. For each position, any later hero with a higher
        // SortOrder is swapped in. A passed hero at the position is skipped, and the inner scan
        // stops once a passed hero is swapped in. For example, SortOrders [3, 5, 4] become [5, 3,
        // 4] and then [5, 4, 3].
        if (needReSort)
        {
            HeroFighting temp = null;
            for (int i = 0; i < allHero.Count; i++)
            {
                temp = allHero[i];
                if (allHero[i].isPassed)
                {
                    continue;
                }
                for (int j = i + 1; j < allHero.Count; j++)
                {
                    if (allHero[i].SortOrder < allHero[j].SortOrder)
                    {
                        allHero[i] = allHero[j];
                        allHero[j] = temp;
                        temp = allHero[i];

                        if (temp.isPassed)
                        {
                            break;
                        }
                    }
                }
            }
        }

        // Cleared even when no sort ran.
        needReSort = false;
    }

    /// <summary>
    /// 获取下一个行动英雄
    /// </summary>
    /// <returns></returns>
    HeroFighting GetAttacker()
    {
        // Scans allHero from currentAttacker for a hero that is alive, not dizzy and not passed.
        // currentAttacker moves past every hero it checks, so that hero is not picked again this
        // round.
        if (allHero.Count == 0)
        {
            return null;
        }

        // Reaching the end of the list starts a new round: counters reset, the round label
        // updates, newRoundStart fires, and the next SortHero re-sorts the list.
        if (currentAttacker >= allHero.Count)
        {
            currentAttacker = 0;
            currentOrder = 1;
            round++;
            roundLabel.text = round.ToString();

            if (newRoundStart != null)
            {
                newRoundStart();
            }

            needReSort = true;
            roundProcess.fillAmount = 0;
        }

        SortHero();
        for (int i = currentAttacker; i < allHero.Count; i++)
        {
            currentAttacker++;
            if (allHero[i].alive && !allHero[i].IsDizzy &&!allHero[i].isPassed)
            {
                if (attackerChange != null)
                {
                    attackerChange();
                }

                return allHero[i];
            }
        }

        // No hero left qualifies in this round, so the call repeats, which wraps into the next
        // round through the check above.
        return GetAttacker();
    }

    /// <summary>
    /// 获取目标
    /// </summary>
    /// <param name="attacker">攻击着</param>
    /// <returns></returns>
    public HeroFighting GetTarget(HeroFighting attacker)
    {
        Dictionary<int, HeroFighting> targetFightingDic;
        if (attacker.heroCamps == Camps.Self)
        {
            targetFightingDic = enemyHeroDic;
        }
        else
        {
            targetFightingDic = selfHeroDic;
        }

        for (int i = 0; i < 9; i++)
        {
            // The matrix entry is a 0-based seat, and +1 turns it into the dictionary's seat key.
            // The first alive hero in priority order is returned, or null when all are dead or
            // absent.
            int fightingIndex = targetMatrix[attacker.seatId - 1, i] + 1;
            if (targetFightingDic.ContainsKey(fightingIndex) && targetFightingDic[fightingIndex].alive)
            {
                return targetFightingDic[fightingIndex];
            }
        }

        return null;
    }

    //检查双方的生命值是否为0
    public bool WinOrLose()
    {
        // Recomputes both totals and refreshes the HP bars. The enemy side is checked first, so if
        // both sides are at zero it counts as a win.
        GetTotalHp();
        if (enemyTotalHp == 0)
        {
            selfWin = true;
            if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting || GlobalModule.Instance.playerFightingWith == FightingWith.Level)
            {
                // Level and guide fights may play an end dialogue first. When PlayEndDialogue
                // returns true, the result send runs from its callback and true is returned right
                // away.
                if (LeadHelper.Instance.PlayEndDialogue(GlobalModule.Instance.currentGate, () => 
                {
                    StartCoroutine(SendWinOrLoseToServer(true));
                }))
                {
                    return true;
                }
            }
            StartCoroutine(SendWinOrLoseToServer(true));
            return true;
        }

        if (selfTotalHp == 0)
        {
            if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting || GlobalModule.Instance.playerFightingWith == FightingWith.Level)
            {
                if (LeadHelper.Instance.PlayEndDialogue(GlobalModule.Instance.currentGate, () =>
                {
                    StartCoroutine(SendWinOrLoseToServer(false));
                }))
                {
                    return true;
                }
            }
            StartCoroutine(SendWinOrLoseToServer(false));
            return true;
        }

        return false;
    }

    public int GetFightScore()
    {
        // Score comes from the table row matching deployed self heroes and how many died. For
        // example, with 5 deployed and 3 alive, the row with total 5 and dead 2 is used. When no
        // row matches, the score is 0.
        int totalCount = selfHeroDic.Count;
        
        int aliveCount = 0;

        foreach (var hero in selfHeroDic.Keys)
        {
            if (selfHeroDic[hero].alive)
            {
                aliveCount++;
            }
        }

        FightingScorePro fightPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mFightingScoreProList.Find(o => o.tTotalNum == totalCount && o.tDieNum == (totalCount - aliveCount));

        if (fightPro != null)
        {
            return fightPro.tScore;
        }
        return 0;
    }

    /// <summary>
    /// 发送战斗结果信息
    /// </summary>
    private IEnumerator SendWinOrLoseToServer(bool isWin)
    {
        // The panel flag is checked before and after the one-second delay, so a result shown in
        // between cancels this send.
        if (isShowWinOrLosePanel)
        {
            yield break;
        }

        //多波刷新延迟1秒
        yield return new WaitForSeconds(1);

        if (isShowWinOrLosePanel)
        {
            yield break;
        }

        // Finishing while the quit prompt is open closes the prompt and clears the flag, so the
        // quit flow does not go on.
        if (isWaitingQuit)
        {
            isWaitingQuit = false;
            PopViewManager.CloseSecondPop("WindowTips");
        }


        if (LeadHelper.Instance != null)
            LeadHelper.Instance.TipClick(null); 
        //检测战斗是否要进入引导
		if (GlobalModule.Instance.playerFightingWith == FightingWith.GuideFighting)
		{
			LeadHelper.Instance.ShowLaber(2);
		}
		else
		{
			var guideData = Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData;
			if (guideData.mGuildeProIdEnum != GuildeProIdEnum.GUIDE_NONE)
			{
				if (guideData.mGuidePro.mGuideSendTypeEnum == GuideSendTypeEnum.GUIDE_SEND_TYPE_BATTLE)
				{
					Singleton<UserDataManager>.Instance.mGuideDataManager.GuideProFinish(GuideSendTypeEnum.GUIDE_SEND_TYPE_BATTLE);
				}
			}
		}

        switch (GlobalModule.Instance.playerFightingWith)
        {
            case FightingWith.Arena:
                Singleton<SendPacket>.Instance.ARENA_BATTLE_OVER(isWin ? 1 : 0);
                break;
            case FightingWith.Level:
                SetRemainGateRankerNum();

                if (!GlobalModule.Instance.isTestLevel)
                {
                    Singleton<SendPacket>.Instance.GATE_WIN(GlobalModule.Instance.currentGate, isWin ? 1 : 0, GetFightScore());
                }
                else
                {
                    PopViewManager.CreatePopPanel("Fighting/WinOfLosePanel");
                }

                if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumQihoo360)
                {
                    if (isWin)
                        QihooBridge.FinishLevel(GlobalModule.Instance.currentGate.ToString());
                    else
                        QihooBridge.FailLevel(GlobalModule.Instance.currentGate.ToString());
                }
                break;
            case FightingWith.Elite:
                Singleton<SendPacket>.Instance.ELITE_BATTLE_OVER(GlobalModule.Instance.currentGate, isWin ? 1 : 0);
                break;
            case FightingWith.Plunder:
                // Remaining enemy HP in thousandths of its starting HP. For example, 2500 left of
                // 10000 sends 250.
                enemyHpRate = (int)(enemyTotalHp * 1.0f / enemyInfo.initHp * 1000);
                Singleton<SendPacket>.Instance.PLUNDER_BATTLE_OVER(isWin ? 1 : 0, enemyHpRate);
                break;
            case FightingWith.Actity:
                ActivityBattleOver(isWin);
                break;
            case FightingWith.LeagueBoss:
                LeagueBossBattleOver();
                break;
            case FightingWith.LeagueWar:
                Singleton<SendPacket>.Instance.LEAGUE_WAR_BATTLE_OVER(isWin ? 1 : 0);
                break;
            case FightingWith.MutiEliteBoss:
                // A team boss win is not sent here; a loss is sent only if no result panel is
                // shown yet.
                if (!isWin)
                {
                    if (!isShowWinOrLosePanel)
                        Singleton<SendPacket>.Instance.TEAM_BATTLE_FAIL();
                }
                break;
            case FightingWith.MutiEliteSmallBoss:
                Singleton<SendPacket>.Instance.TEAM_BATTLE_MONSTER_BATTLE_OVER(isWin ? 1 : 0);
                break;
            case FightingWith.ChipPlunder:
                Singleton<SendPacket>.Instance.CHIP_PLUNDER_BATTLE_OVER(isWin ? 1 : 0);
                break;
            case FightingWith.MagicChipPlunder:
                Singleton<SendPacket>.Instance.KIT_BAG_MAGIC_CHIP_PLUNDER_BATTLE_OVER(isWin ? 1 : 0);
                break;
            case FightingWith.PracticeGate:
                PracticeTowerWinOrLose(isWin);
                break;
            case FightingWith.FairArena:
                Singleton<SendPacket>.Instance.FAIR_ARENA_BATTLE_OVER(isWin ? 1 : 0);
                break;
            default:
                break;
        }
    }

    //练武塔是否满足条件
    private void PracticeTowerWinOrLose(bool isWin)
    {
        // A loss is always reported as 0. A win becomes 1 only if the layer's extra condition
        // holds; with no condition row it is sent as a plain win.
        if (isWin == false)
        {
            Singleton<SendPacket>.Instance.PRACTICE_TOWER_BATTLE_OVER(isWin ? 1 : 0);
            return;
        }

        // The indexer is used directly, so practiceLayerId must be a key in the layer table.
        var layerInfo = Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerLayerInfoDic[GlobalModule.Instance.practiceLayerId];
        var conditionPro = layerInfo.mPracticeTowerLayerConditionPro;
        if (conditionPro == null)
        {
            Singleton<SendPacket>.Instance.PRACTICE_TOWER_BATTLE_OVER(isWin ? 1 : 0);
            return;
        }

        switch (conditionPro.tConditionType)
        {
            case PracticeWinConditionType.KillAll:
                Singleton<SendPacket>.Instance.PRACTICE_TOWER_BATTLE_OVER(1);
                break;
            // The HP condition compares remaining self HP, in thousandths of the starting HP, with
            // tValue1. For example, 600 of 1000 gives 600, and a tValue1 of 500 sends 1. Condition
            // types not listed here send no packet.
            case PracticeWinConditionType.HpLimit:
                //千分比
                bool hpWin = selfTotalHp * 1.0f / selfInfo.initHp * 1000 >= conditionPro.tValue1 ? true : false;
                Singleton<SendPacket>.Instance.PRACTICE_TOWER_BATTLE_OVER(hpWin ? 1 : 0);
                break;
            case PracticeWinConditionType.RoundNum:
                // Passes when the battle ended within tValue1 rounds, the current round included.
                Singleton<SendPacket>.Instance.PRACTICE_TOWER_BATTLE_OVER(this.Round <= conditionPro.tValue1 ? 1 : 0);
                break;
            case PracticeWinConditionType.SurvivalNum:
                int selfLiveCount = allHero.FindAll(o => o.heroCamps == Camps.Self && o.alive).Count;
                Singleton<SendPacket>.Instance.PRACTICE_TOWER_BATTLE_OVER(selfLiveCount >= conditionPro.tValue1 ? 1 : 0);
                break;
        }
    }

    /// <summary>
    /// Sends remaining HP for all nine enemy seats, in seat order; empty seats and dead enemies
    /// send 0.
    /// </summary>
    void LeagueBossBattleOver() 
    {
        int[] bossHp = new int[9];
        for (int i = 0; i < 9; i++)
        {
            if (enemyHeroDic.ContainsKey(i + 1))
            {
                if (enemyHeroDic[i + 1].alive)
                {
                    bossHp[i] = enemyHeroDic[i + 1].HeroHp;
                }
                else
                {
                    bossHp[i] = 0;
                }
            }
            else
            {
                bossHp[i] = 0;
            }
        }
        Singleton<SendPacket>.Instance.LEAGUE_BOSS_BATTLE_OVER(bossHp);

    }

    /// <summary>
    /// Routes the result by the entered activity's type. A missing activity row or an unknown type
    /// only logs and sends nothing. A devil activity with no saved data shows a tip and loads the
    /// lobby instead.
    /// </summary>
    void ActivityBattleOver(bool isWin)
    {
        int activityId = Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId;
        ActivityPro activityPro = null;
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList.ContainsKey(activityId))
        {
            activityPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityProList[activityId];
        }
        else
        {
            Debuger.LogError("SendWinOrLoseToServer activityPro not found, activityProId = " + activityId);
            return;
        }
        switch (activityPro.tType)
        {
            case ActivityTypeEnum.ACTIVITY_TYPE_ADVANCE:
                int advanceId = Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterAdvanceId;
                int eliteId = Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterAdvanceEliteId;
                Singleton<SendPacket>.Instance.ADVACNE_BATTLE_OVER(advanceId, eliteId, isWin ? 1 : 0);
                break;
            case ActivityTypeEnum.ACTIVITY_TYPE_DEVIL:
                ActivityDevilData p = null;
                if (Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityDevilDataList.ContainsKey(activityPro.tModuleId))
                {
                    p = Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityDevilDataList[activityPro.tModuleId];
                }
                else
                {
                    GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("FightingManager_ActivityBattleOver"));
                    GlobalModule.Instance.LoadLevel("Lobby");
                    return;
                }

                // The devil data's HP array must be updated before the packet so that it reflects
                // this battle.
                SetRemainDevilRankerNum(p);
                Singleton<SendPacket>.Instance.DEVIL_BATTLE_OVER(p.tDevilId, isWin ? 1 : 0, GlobalModule.Instance.devilMuti);
                break;
            case ActivityTypeEnum.ACTIVITY_TYPE_TREASURE:
                Singleton<SendPacket>.Instance.TREASURE_BATTLE_OVER(Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterTreasureProId, isWin ? 1 : 0);
                break;
            default:
                Debuger.LogError("activityPro type err, type = " + activityPro.tType + " activityId = " + activityId);
                return;
        }
    }


    /// <summary>
    /// Sums HeroHp over living heroes in the scene arrays of both sides and pushes both totals to
    /// the HUD. Dead heroes add nothing whatever HP they hold.
    /// </summary>
    void GetTotalHp()
    {
        selfTotalHp = 0;
        enemyTotalHp = 0;
        for (int i = 0; i < selfHero.Length; i++)
        {
            if (selfHero[i].alive)
            {
                selfTotalHp += selfHero[i].HeroHp;
            }
        }
        for (int i = 0; i < enemyHero.Length; i++)
        {
            if (enemyHero[i].alive)
            {
                enemyTotalHp += enemyHero[i].HeroHp;
            }
        }

        selfInfo.UpdateHp(selfTotalHp);
        enemyInfo.UpdateHp(enemyTotalHp);
    }

    /// <summary>
    /// 退出战斗
    /// </summary>
    void QuitFighting(GameObject sender)
    {
        // The prompt opens only while some HP remains on either side, which is not the case once
        // both sides are at zero.
        GetTotalHp();
        if (selfTotalHp + enemyTotalHp != 0)
        {
            isWaitingQuit = true;
            QuitFightingManager qf = PopViewManager.CreatePopPanel(PopViewEnum.Fighting_EnsureQuitPanel).GetComponent<QuitFightingManager>();
            int count = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumIsShowBuyGemMap);
            // A configured value of zero or less falls back to 10 before it is handed to the quit
            // panel.
            if (count <= 0)
            {
                count = 10;
            }
            qf.Init(LabelDescManager.GetStr("FightingManager_QuitFighting"),
                count,
                EnsureQuitFighting,
                CancelQuit);
        }
    }

    /// <summary>
    /// Confirming a quit reports a loss unless the battle was already won.
    /// </summary>
    void EnsureQuitFighting()
    {
        isWaitingQuit = false;

        if (!IsWin)
            StartCoroutine(SendWinOrLoseToServer(false));
    }

    int currentQuitUseCount;
    /// <summary>
    /// Resumes the loop. If a move is still running, BeginFighting returns at once and that move
    /// chains the next turn itself. Each cancel counts toward the configured limit, where 0 means
    /// 1. Once the limit is reached, the quit button is hidden; with a limit of 1, the first cancel
    /// hides it.
    /// </summary>
    void CancelQuit()
    {
        isWaitingQuit = false;

        BeginFighting();
        currentQuitUseCount++;
        int count = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumCanQuitCount);
        if (count == 0)
        {
            count = 1;
        }
        if (currentQuitUseCount >= count)
        {
            quitFightingBtn.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Subscribed while enabled and removed on disable, so no packet handler outlives the
        // battle scene.
        PacketManager.OnReceiveEvent += OnReceive;
        Instance = this;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
        Instance = null;
    }

    public void ShakeCamera()
    {
        // The shake amount is the main camera's local point (30, 20, 0) in world space, and the
        // duration is the configured skill shake time.
        Vector3 vec =Camera.main.transform.TransformPoint(new Vector3(30, 20, 0));
        iTween.ShakePosition(Camera.main.gameObject, vec, GetWaitTime(FightingTimeTypeEnum.SKILL_SHAKETIME));
    }

    private void OnReceive(Opcodes protocolID)
    {
        // Any result panel already open is closed on every received packet; result packets below
        // open a new one.
        var panel = PopViewManager.Instance.gameObject.transform.FindChild("Fighting/WinOfLosePanel");
        if (panel != null)
        {
            PopViewManager.ClosePopPanel(panel.gameObject);
        }

        switch (protocolID)
        {
            case Opcodes.GATE_WIN:
            case Opcodes.ARENA_BATTLE_OVER:
            case Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_BATTLE_OVER:
            case Opcodes.ELITE_BATTLE_OVER:
            case Opcodes.PLUNDER_BATTLE_OVER:
            case Opcodes.ADVACNE_BATTLE_OVER:
            case Opcodes.DEVIL_BATTLE_OVER:
            case Opcodes.TREASURE_BATTLE_OVER:
            case Opcodes.CHIP_PLUNDER_BATTLE_OVER:
            case Opcodes.PRACTICE_TOWER_BATTLE_OVER:
                PopViewManager.CreatePopPanel("Fighting/WinOfLosePanel");
                isShowWinOrLosePanel = true;
                break;
            case Opcodes.LEAGUE_WAR_BATTLE_OVER:
                PopViewManager.CreatePopPanel("Fighting/WinOfLosePanel");
                isShowWinOrLosePanel = true;
                GuildWarManager.FightingOverSet();
                break;
            case Opcodes.TEAM_BATTLE_MONSTER_BATTLE_OVER:
                TeamBattleGame.OnFightingOver();
                PopViewManager.CreatePopPanel("Fighting/WinOfLosePanel");
                isShowWinOrLosePanel = true;
                break;
            case Opcodes.LEAGUE_BOSS_BATTLE_OVER:
                PopViewManager.CreatePopPanel("Fighting/WinOfLosePanel");
                isShowWinOrLosePanel = true;
                break;
            case Opcodes.TEAM_BATTLE_BATTLE_SYN_HP_EVENT:
                // Team boss HP sync from the server is applied to the living enemy heroes.
                UpdateBossHp();
                break;
            // A boss kill reported by the server ends a team boss battle as a win even while this
            // client is still fighting.
            case Opcodes.TEAM_BATTLE_BEAT_BOSS_DEAD:
                if (GlobalModule.Instance.playerFightingWith == FightingWith.MutiEliteBoss)
                {
                    selfWin = true;
                    PopViewManager.CreatePopPanel("Fighting/WinOfLosePanel");
                    isShowWinOrLosePanel = true;
                }
                break;
            case Opcodes.TEAM_BATTLE_FAIL:
                TeamBattleGame.OnFightingOver();
                PopViewManager.CreatePopPanel("Fighting/WinOfLosePanel");
                isShowWinOrLosePanel = true;
                break;
            case Opcodes.FAIR_ARENA_BATTLE_OVER:
                PopViewManager.CreatePopPanel("Fighting/WinOfLosePanel");
                isShowWinOrLosePanel = true;
                break;
            default:
                break;
        }
    }

    void Update()
    {
        // The progress bar shows the share of allHero already passed this round; for example, 3 of
        // 10 gives 0.3. It only rises, by 0.3 per second, until it is within 0.005 of that share.
        // GetAttacker sets it back to 0 at each new round.
        var position = (float)currentAttacker / (float)allHero.Count;
        if (Mathf.Abs(roundProcess.fillAmount - position) > 0.005f && roundProcess.fillAmount - position < 0)
        {
            roundProcess.fillAmount += 0.3f * Time.deltaTime;
        }
    }

    #region 加速设置

    /// <summary>
    /// Toggles the speed menu. Opening it works out the highest unlocked speed, which is the higher
    /// of the level unlocks and the VIP row's speed level. The other two speeds are then offered,
    /// each enabled only when at or below that level.
    /// </summary>
    void SpeedUp(GameObject sender)
    {
        if (speedUpInfoList[0].isOpen)
        {
            Debuger.Log(speedUpInfoList[0].isOpen + "Close");
            speedUpInfoList[0].isOpen = false;
            speedUpInfoList[1].Hide();
            speedUpInfoList[2].Hide();
            HideEffectToggle();
        }
        else
        {
            speedUpInfoList[0].isOpen = true;

            var vipLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
            VipLvPro vipPro = null;
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList.ContainsKey(vipLv))
            {
                vipPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList[vipLv];
            }
            int speedLevel = 1;
            int currentLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
            int speedLv2OpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BATTLE_AUTO_SPEED_LV2);
            int speedLv3OpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BATTLE_SPPED_LV3_OPEN_LV);

            if (currentLv >= speedLv2OpenLv)
            {
                speedLevel = 2;
            }
            if (currentLv >= speedLv3OpenLv)
            {
                speedLevel = 3;
            }

            if (vipPro != null)
            {
                speedLevel = speedLevel > vipPro.tSpeedLv ? speedLevel : vipPro.tSpeedLv;
            }

            var list = new List<int>() { 1, 2, 3 };
            //remove当前选择的速度
            list.RemoveAll(o => o == speedUpInfoList[0].currentValue);

            // For example, with speed 2 active, the entries are 1 and 3; with an unlocked level of
            // 2, 1 is enabled and 3 is locked.
            speedUpInfoList[1].Init(list[0], speedLevel >= list[0]);
            speedUpInfoList[2].Init(list[1], speedLevel >= list[1]);

            ShowEffectToggle();
        }
    }

    /// <summary>
    /// Rounds 1–14 return 1, rounds 15–29 return 2, and round 30 on returns 4.
    /// </summary>
    public int RoundAddAtkRate()
    {
        if (Round < 15)
        {
            return 1;
        }
        else if (Round < 30)
        {
            return 2;
        }

        return 4;
    }

    /// <summary>
    /// Reads the configured value for speed steps 1–3; any other step returns 0.
    /// </summary>
    float GetSpeedValue(int step)
    {
        var dic = Singleton<UserDataManager>.Instance.downLoadDataManager.mFightingValuePowerDic;

        switch (step)
        {
            case 1:
                return dic[FightingValuePowerEnum.FIGHTING_SPEEDONE].tValue;
            case 2:
                return dic[FightingValuePowerEnum.FIGHTING_SPEEDTWO].tValue;
            case 3:
                return dic[FightingValuePowerEnum.FIGHTING_SPEEDTHREE].tValue;
        }

        return 0;
    }

    /// <summary>
    /// An enabled choice becomes the active speed. It sets the wait multiplier and the frame target
    /// (40 for speed 3, else 30) and tells the server. A locked choice shows which VIP level and,
    /// for speeds 2 and 3, which player level unlocks it. Either way the menu closes.
    /// </summary>
    public void SpeedChange(SpeedUpInfo info)
    {
        if (info.isOpen)
        {
            speedUpInfoList[0].InitFirst(info.currentValue, false);
            speedUpInfoList[1].Hide();
            speedUpInfoList[2].Hide();

            fightingSpeed = 1 / GetSpeedValue(info.currentValue);
            Debuger.Log(GetSpeedValue(info.currentValue));

            if (info.currentValue == 3)
            {
                Application.targetFrameRate = 40;
            }
            else
            {
                Application.targetFrameRate = 30;
            }

            Singleton<SendPacket>.Instance.BATTLE_CHANGE_SPEED(info.currentValue);
        }
        else
        {
            string str1 = LabelDescManager.GetStr("FightingManager_SpeedChange_speed1");
            string str2 = LabelDescManager.GetStr("FightingManager_SpeedChange_speed2");

            var vipDic = Singleton<UserDataManager>.Instance.mVipDataManager.GetVipLvPro();
            // The tip uses the first VIP row whose speed level equals the chosen speed.
            VipLvPro needVipPro = vipDic.Find(o => o.tSpeedLv == info.currentValue);
            if (info.currentValue != 1)
            {
                int speedOpenLv = 0;
                if (info.currentValue == 2)
                {
                    speedOpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BATTLE_AUTO_SPEED_LV2);

                }
                else if (info.currentValue == 3)
                {
                    speedOpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BATTLE_SPPED_LV3_OPEN_LV);
                }

                Debuger.LogError(needVipPro);

                GlobalModule.Instance.ShowTextTips(
                    string.Format(str2, needVipPro.tLv, speedOpenLv, info.currentValue)
                    );
            }
            else
            {
                GlobalModule.Instance.ShowTextTips(
                    string.Format(str1, needVipPro.tLv, needVipPro.tSpeedLv)
                    );
            }

            speedUpInfoList[0].isOpen = false;
            speedUpInfoList[1].Hide();
            speedUpInfoList[2].Hide();
        }

        HideEffectToggle();
    }

    /// <summary>
    /// The tweens are fetched from the toggle on first use and cached. Each play restarts from the
    /// beginning, reversed to hide and forward to show.
    /// </summary>
    public void HideEffectToggle()
    {
        if (effectTa == null)
        {
            effectTa = openEffect.GetComponent<TweenAlpha>();
        }

        if (effectTP == null)
        {
            effectTP = openEffect.GetComponent<TweenPosition>();
        }

        effectTa.ResetToBeginning();
        effectTa.PlayReverse();

        effectTP.ResetToBeginning();
        effectTP.PlayReverse();
    }

    public void ShowEffectToggle()
    {
        if (effectTa == null)
        {
            effectTa = openEffect.GetComponent<TweenAlpha>();
        }

        if (effectTP == null)
        {
            effectTP = openEffect.GetComponent<TweenPosition>();
        }

        effectTa.ResetToBeginning();
        effectTa.PlayForward();

        effectTP.ResetToBeginning();
        effectTP.PlayForward();
    }

    #endregion

    /// <summary>
    /// Below the unlock level, a tip is shown and the toggle is forced back off. Otherwise the
    /// toggle's state is used, and turning auto on triggers ActiveSkill on each living self hero.
    /// The change packet is sent whether auto was turned on or off.
    /// </summary>
    void AutoFighting(GameObject sender)
    {
        int currentLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int autoOpenLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BATTLE_AUTO_OPEN_LV);

        if (currentLv < autoOpenLv)
        {
            string str = LabelDescManager.GetStr("FightingManager_AutoFighting");
            GlobalModule.Instance.ShowTextTips(string.Format(str, autoOpenLv));
            autoFightingBtn.value = false;
            return;
        }

        isAutoFighting = autoFightingBtn.value;
        if (isAutoFighting)
        {
            canAutoFightingSprite.gameObject.SetActive(false);

            for (int i = 0; i < selfHero.Length; i++)
            {
                if (selfHero[i].alive)
                {
                    selfHero[i].ActiveSkill();
                }
            }
        }
        Singleton<SendPacket>.Instance.BATTLE_CHANGE_AUTO();
    }

    /// <summary>
    /// Guide ids 1 to 5 map to the first five self seat objects; larger ids give null.
    /// </summary>
    public GameObject GetGuideObjById(int id)
    {
        if (id <= 5)
        {
            return selfHero[id - 1].gameObject;
        }

        return null;
    }

    /// <summary>
    /// Returns the configured duration times fightingSpeed, or 0 when the type has no entry. A
    /// fightingSpeed of 0 is replaced with 0.1 and kept.
    /// </summary>
    public static float GetWaitTime(FightingTimeTypeEnum typeEnum)
    {
        //加速为0处理
        if (Instance.fightingSpeed == 0)
        {
            Instance.fightingSpeed = 0.1f;
        }

        var dic = Singleton<UserDataManager>.Instance.downLoadDataManager.mFightingTimePro;
        if (dic.ContainsKey(typeEnum))
        {
            return dic[typeEnum].tValue * Instance.fightingSpeed;
        }

        return 0;
    }

    void UpdateHp()
    {
    }

    /// <summary>
    /// Only team boss fights track damage. Zero damage is ignored, and each hit is sent at once
    /// through SendHpToServer.
    /// </summary>
    public void BossHpChanged(int tSeatId, int costHp)
    {
        if (costHp == 0)
        {
            return;
        }
        if (GlobalModule.Instance.playerFightingWith == FightingWith.MutiEliteBoss)
        {
            costEnemyHp[tSeatId - 1] += costHp;
            SendHpToServer();
        }
    }

    /// <summary>
    /// Sends the damage built up on all nine seats and then zeroes it. While a result panel is up
    /// or the quit prompt is open, nothing is sent and the damage keeps building up.
    /// </summary>
    void SendHpToServer()
    {
        if (GlobalModule.Instance.playerFightingWith == FightingWith.MutiEliteBoss)
        {
            if (isShowWinOrLosePanel || isWaitingQuit)
            {
                return;
            }
            Singleton<SendPacket>.Instance.TEAM_BATTLE_BEAT_BOSS_SYN_HP(costEnemyHp);
            for (int i = 0; i < costEnemyHp.Length; i++)
            {
                costEnemyHp[i] = 0;
            }
        }
    }

    /// <summary>
    /// Sets each living enemy hero's HP from the server's synced array, by seat, then recomputes
    /// totals so the HUD bars follow.
    /// </summary>
    void UpdateBossHp()
    {
        if (GlobalModule.Instance.playerFightingWith == FightingWith.MutiEliteBoss)
        {
            int[] hpEvent = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mMinHpEvent.mHp;
            foreach (var hero in enemyHeroDic.Values)
            {
                if (hero.alive)
                {
                    hero.SetMutiBossHp(hpEvent[hero.seatId - 1]);
                }
            }
        }
        GetTotalHp();
    }
}
