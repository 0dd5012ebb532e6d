/*
 * Drives the guild main panel. On Start it hides its three sub-panels, wires each button to a
 * handler that opens another panel or shows a tip, and fills the guild labels from the shared
 * league data. It also starts two countdown coroutines that tick once per second. Init reads
 * Singleton<UserDataManager> league data and the level table, and runs again whenever a
 * LEAGUE_DONATE packet arrives; other packets refresh only the notice, the task badge or the
 * request badge. The static instance lets other guild components reach this panel and its lazily
 * created application panel. Closing plays the panel tween backward and removes the panel 0.3
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildManager : MonoBehaviour {
    public UILabel mingcheng, jifen, Announcement, jinriduizhan, enemyLeagueLabel, leagueTaskNumLabel, leagueWarTimeOutLabel, leagueBossTimeOutLabel, requestCountLabel;

    public UIButton juanxian, gonghuishezhi, gonghuizhan, tiaozhanBoss, hufuguan, suipianjitan, gonghuirenwu;
    private GuildApplication application;
    /// <summary>
    /// The application panel is created on first access as a child of guildApplicationTrans and
    /// reused after that. The member list's request button reaches it through instance.
    /// </summary>
    public GuildApplication Application {
        get {
            if (application == null) {
                application = PopViewManager.CreateChildPopPanel("Lobby/GuildApplication", guildApplicationTrans).GetComponent<GuildApplication>();
            }
            return application;
        }
    }
    public GameObject CloseBtn;

    public UILabel ID, paiming, huizhang, gerenjifen, gonghuidengji, gongxian, chengyuanshu, zijin;
    public UIProgressBar proGressBar;
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so other guild components can use it only between
    /// those two calls. GuildMember relies on it to open the application panel and to close this
    /// panel.
    /// </summary>
    public static GuildManager instance;
    public GuildMemberDetail Detail;	
    public Transform guildApplicationTrans;
    public GuildSetting GuildSetting;
    public Donations donations;
    private Dictionary<int, LeagueLvPro> mLeagueLvProDic;
    private int maxNum;
    /// <summary>
    /// Filled by Init in the order the level table is enumerated, then indexed by position to total
    /// the contributions of lower levels.
    /// </summary>
    private List<LeagueLvPro> mLeagueLvProList = new List<LeagueLvPro>();
    /// <summary>
    /// The sub-panels are hidden before any handler can open them. Init runs before the countdowns
    /// start, and instance is set here rather than in Awake.
    /// </summary>
    void Start() {
        Detail.gameObject.SetActive(false);
        GuildSetting.gameObject.SetActive(false);
        donations.gameObject.SetActive(false);
        instance = this;
        UIEventListener.Get(CloseBtn).onClick = Close;
        EventDelegate.Add(hufuguan.onClick,OpenHufu);
        EventDelegate.Add(gonghuishezhi.onClick,Shezhi);
        EventDelegate.Add(suipianjitan.onClick,SuiPian);
        EventDelegate.Add(gonghuizhan.onClick,GongHuiZhan);
        EventDelegate.Add(juanxian.onClick,JuanXian);
        EventDelegate.Add(tiaozhanBoss.onClick,GuildBoss);
        EventDelegate.Add(gonghuirenwu.onClick,RenWu);
        Init(); 
        StartCoroutine("LeagueBossTimeOut");
        StartCoroutine("LeagueWarTimeOut");
    }
    private void JuanXian() {
        donations.gameObject.SetActive(true);
    }
    private void RenWu() {
        PopViewManager.CreatePopPanel("Lobby/MissionPanel").GetComponent<MissionManager>().mEnum = MissionEnum.League;
    }
    private void GuildBoss()
    {
        PopViewManager.CreatePopPanel("Lobby/GuildBossPanel");
        PopViewManager.ClosePopPanel(gameObject);
    }
    /// <summary>
    /// The badge's parent object is hidden for zero or negative counts, so the label never shows
    /// "0".
    /// </summary>
    private void ResetRequestCount() { 
        int requestCount = Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueRequestCount();
        if (requestCount <= 0) {
            requestCountLabel.transform.parent.gameObject.SetActive(false);
        } else {
            requestCountLabel.transform.parent.gameObject.SetActive(true);
            requestCountLabel.text = requestCount.ToString();
        }
    }
    /// <summary>
    /// Redraws the countdown each second by starting itself again after the wait rather than
    /// looping. Once the start time has passed it shows the open text and the enemy guild name;
    /// the name is shown only when mEnemyWarData is set.
    /// </summary>
    IEnumerator LeagueWarTimeOut() {
        DateActionData data = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetDateActionData(DateActionProIdEnum.DateActionProIdEnumLeagueWarStartTime);
        int timeCount = TimeManager.GetFitureSyn(data.mStartTime);
        if (timeCount <= 0) {
            leagueWarTimeOutLabel.text = LabelDescManager.GetStr("HeroSkill_select_nameText1") + "!!";
            if (Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mEnemyWarData != null) {
                enemyLeagueLabel.text = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mEnemyWarData.tLeagueName;
            }
            StopCoroutine("LeagueWarTimeOut");
        } else {
            string str = TimeManager.GetTimeString(timeCount, "HH:mm:ss");
            leagueWarTimeOutLabel.text = str;
            yield return new WaitForSeconds(1f);
            StartCoroutine("LeagueWarTimeOut");
        }
    }
    /// <summary>
    /// Uses the same pattern as LeagueWarTimeOut: it starts itself again by name after each
    /// one-second wait, and stops itself by name once the boss start time is reached.
    /// </summary>
    IEnumerator LeagueBossTimeOut() {
        DateActionData data = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetDateActionData(DateActionProIdEnum.DateActionProIdEnumLeagueBattle);
        int timeCount = TimeManager.GetFitureSyn(data.mStartTime);
        if (timeCount <= 0) {
            leagueBossTimeOutLabel.text = LabelDescManager.GetStr("HeroSkill_select_nameText1") + "!!";
            StopCoroutine("LeagueBossTimeOut");
        } else {
            string str = TimeManager.GetTimeString(timeCount, "HH:mm:ss");
            leagueBossTimeOutLabel.text = str;
            yield return new WaitForSeconds(1f);
            StartCoroutine("LeagueBossTimeOut");
        }
    }

    /// <summary>
    /// Each enter status maps to either a panel change or a tip. Any status not listed does
    /// nothing. Even when entry is allowed, the war panel opens only once the start time has
    /// passed; before that, the player gets a tip naming the opening time.
    /// </summary>
    private void GongHuiZhan() {
        switch (Singleton<UserDataManager>.Instance.mLeagueWarDataManager.GetEnterLeagueBoss()) {
            case LeagueWarEnterStatus.LeagueWarEnterStatusCanEnter:
                DateActionData data = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetDateActionData(DateActionProIdEnum.DateActionProIdEnumLeagueWarStartTime);
                 int timeCount = TimeManager.GetFitureSyn(data.mStartTime);
            if (timeCount <= 0)
            {
                PopViewManager.CreatePopPanel("Lobby/GuildWar");
                PopViewManager.ClosePopPanel(gameObject);
            }
            else {
                string str = LabelDescManager.GetStr("GuildManager_GuildWarOpenTime");
                // The start time is turned back into a time value and formatted as hours and
                // minutes to fill the localized template.
                string time = string.Format(str, TimeManager.GetTime(data.mStartTime.ToString()).ToString("HH:mm"));
                GlobalModule.Instance.ShowTextTips(time);
            }
                break;
            case LeagueWarEnterStatus.LeagueWarEnterStatusCreateLater:
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildManager_EnterWarCreateLater"));
                break;
            case LeagueWarEnterStatus.LeagueWarEnterStatusDismiss:
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildManager_EnterWar"));
                break;
            case LeagueWarEnterStatus.LeagueWarEnterStatusSelfEnterLater:
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildManager_EnterSelfEnterLater"));
                break;
            case LeagueWarEnterStatus.LeagueWarEnterStatusMissMatch:
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildManager_MissMatch"));
                break;
        }

    }
    private void SuiPian() {
        PopViewManager.CreatePopPanel("Lobby/DebSwap");
        PopViewManager.ClosePopPanel(gameObject);
    }
    private void Shezhi() {
        GuildSetting.gameObject.SetActive(true);
    }
    private void OpenHufu() {
        PopViewManager.ClosePopPanel(gameObject);
        PopViewManager.CreatePopPanel("Lobby/TigerRune");
    }

    private LeagueDataManager manager ;
    /// <summary>
    /// Clears the level list first, because a LEAGUE_DONATE packet reruns this method and would
    /// otherwise append the table a second time.
    /// </summary>
    private void Init() {
        mLeagueLvProList.Clear();//清除等级龙表数据
        manager= Singleton<UserDataManager>.Instance.mLeagueDataManager;
        mLeagueLvProDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueLvProDic;

        // The loop indexes mLeagueLvProList, which holds only the entries added so far. For that
        // to work, the levels below the guild's own level must be enumerated before it.
        foreach (LeagueLvPro item in mLeagueLvProDic.Values)
        {
            mLeagueLvProList.Add(item);
            int LeagueFouds = manager.mLeague.tFouds;
            if (item.tLeagueId == manager.mLeague.tLv)//找到自己所在的等级描述
            {
                chengyuanshu.text = manager.mLeague.tNowUserNum.ToString() + "/" + item.tMaxMember.ToString();
                // The funds spent on earlier levels are subtracted to get progress within the
                // current level. For example, with tLv 3, tFouds 500 and level contributions 100,
                // 200 and 400, the result is 500-100-200=200, and the bar shows 200/400=0.5.
                for (int i = 0; i < manager.mLeague.tLv - 1; i++)
                {
                    LeagueFouds -= mLeagueLvProList[i].tContribution;
                }
                // Float casts avoid integer division, which would leave the bar at 0 until the
                // level is full.
                proGressBar.value = (float)LeagueFouds / (float)item.tContribution;
            }
        }
        mingcheng.text = manager.mLeague.tName;
        jifen.text = manager.mLeague.tScore.ToString();
        ID.text = manager.mLeague.tLeagueId.ToString();
        paiming.text = manager.mLeague.tRankId.ToString();
        huizhang.text = manager.mLeague.mLeaderNickName;
        gerenjifen.text = Singleton<UserDataManager>.Instance.mLeagueDataManager.tLeaguewarTodayScore.ToString();
        gonghuidengji.text =manager.mLeague.tLv.ToString();
        gongxian.text = manager.GetSelfLeagueUser().tContribute.ToString();
        zijin.text = manager.mLeague.tFouds.ToString();
        Announcement.text = manager.mLeague.tNoticeStr;
        gonghuishezhi.isEnabled = manager.GetSelfLeagueUser().mLeaguePositionPro.tPermissionOfSettings;

        LeagueRefreshNum();

        ShowProGressBar();

        // The enemy guild name is shown only when enemy data exists and the war start time has
        // passed; otherwise the label is blanked.
        if (Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mEnemyWarData != null) {
            DateActionData data = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetDateActionData(DateActionProIdEnum.DateActionProIdEnumLeagueWarStartTime);
            int timeCount = TimeManager.GetFitureSyn(data.mStartTime);
            if (timeCount <= 0) {
                enemyLeagueLabel.text = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mEnemyWarData.tLeagueName;
            } else {
                enemyLeagueLabel.text = string.Empty;
            }
        } else {
            enemyLeagueLabel.text = string.Empty;
        }
        ResetRequestCount();
    }
    private void ShowProGressBar() {
        if (proGressBar.value <= 0) {
            proGressBar.gameObject.SetActive(false);
        } else {
            proGressBar.gameObject.SetActive(true);
        }
    }
    private void LeagueRefreshNum() {
        int awardNum = Singleton<UserDataManager>.Instance.mLeagueTaskDataManager.GetDailyTaskWaitRewardNum();
        if (awardNum == 0) {
            leagueTaskNumLabel.transform.parent.gameObject.SetActive(false);
        } else {
            leagueTaskNumLabel.transform.parent.gameObject.SetActive(true);
            leagueTaskNumLabel.text = awardNum.ToString();
        }
    }

    /// <summary>
    /// The menu scroll view and the backward tween both take 0.3 seconds. GetClose waits that long
    /// before the panel is removed.
    /// </summary>
    void Close(GameObject go) {
        LobbyManager.Instance.ShowMenuScrollView(0.3f);
        GetComponent<UIPlayTween>().Play(false);
        StartCoroutine("GetClose");
    }
    IEnumerator GetClose() {
        yield return new WaitForSeconds(0.3f);
        PopViewManager.ClosePopPanel(this.gameObject);
    }
    void OnDestroy() {
        instance = null;
    }
    /// <summary>
    /// Packet handling is active only while the panel is enabled, because OnDisable removes the
    /// same handler.
    /// </summary>
    void OnEnable() {
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    void OnReceive(Opcodes opCode) {
        switch (opCode) {
            case Opcodes.LEAGUE_SET_CHANGE:
                Announcement.text = manager.mLeague.tNoticeStr;
                break;
            case Opcodes.LEAGUE_USER_TROOP:
                // A troop reply shows the member detail panel, and that panel's OnEnable builds
                // its troop grid.
                instance.Detail.gameObject.SetActive(true);
                break;
            //捐献之后更新界面数据
            case Opcodes.LEAGUE_DONATE:
                Init();
                break;
            case Opcodes.LEAGUE_TASK_CHANGE:
                LeagueRefreshNum();
                break;
            case Opcodes.LEAGUE_AGREE_REQ:
                ResetRequestCount();
                break;
           
        }
    }
}
