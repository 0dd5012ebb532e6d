/*
 * Builds the guild war screen: one GuildWarCityPair row per index up to the longer member list,
 * both guilds' lives and scores, the player's attack count, a battle log and a countdown to the
 * war's end time. CreateGuildWarList does the heavy work as a coroutine behind a loading indicator
 * and runs on Start and after attacks are bought. A static flag outlives the component, so when
 * the screen opens after a fight the player's latest score gain is shown once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GuildWarManager : MonoBehaviour {
    public UIButton CloseBtn;
    public UIButton helpBtn;
    public GameObject addCountBtn;
    public UIToggle battleLogBtn;
    public UILabel battleLogLabel;
    public TweenScale tweenScale;
    public UILabel selfNameLabel;
    public UILabel enemyNameLabel;
    public UILabel selfTotalLivesLabel;
    public UILabel enemyTotalLivesLabel;
    public UILabel selfScoreLabel;
    public UILabel enemyScoreLabel;
    public UILabel Time;
    public UILabel CiShuLabel;
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it is null before Start and after the manager is
    /// destroyed.
    /// </summary>
    public static GuildWarManager Instance;
    public GameObject cityPairsPrefab;
    public LeagueWarUserData mLeagueWarUserData;
    public UIGrid grid;
    public UITexture texture;

    /// <summary>
    /// Static so it persists across instances; FightingOverSet and FightingStartSet both set it,
    /// and Start reads and clears it.
    /// </summary>
    static bool backFromFighting;
    public List<GuildWarCityPair> guildWarCityInfoList;
    public GameObject CloseInfoBtn;

    public void Init() {
        StartCoroutine(CreateGuildWarList());
    }

    private IEnumerator CreateGuildWarList() {
        int totalCount = 60;
        if (guildWarCityInfoList == null) {
            guildWarCityInfoList = new List<GuildWarCityPair>();
        }
        GlobalModule.Instance.ShowLoading();
        int count = 0;
        int selfCount = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarUserDataList.Count;
        int enemyCount = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mEnemyLeagueWarUserDataList.Count;
        // Both member lists are sorted in place on the shared data, highest battle effect first,
        // so index i refers to the i-th strongest member of each side.
        Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarUserDataList.Sort(GuildSort);
        Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mEnemyLeagueWarUserDataList.Sort(GuildSort);
        totalCount = selfCount > enemyCount ? selfCount : enemyCount;
        // Background height follows the row count with a floor: 10 rows of height 100 give (1000 +
        // 480) / 2 = 740, while 2 rows fall back to 768 / 2 = 384.
        texture.height = Mathf.Max((int)(totalCount * grid.cellHeight + 480), 768) / 2;
        selfTotalLivesLabel.text = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.GetTotalLives(true).ToString();
        enemyTotalLivesLabel.text = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.GetTotalLives(false).ToString();
        // This yield and the next split the setup over several frames while the loading indicator
        // is up.
        yield return null;
        selfNameLabel.text = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarData.tLeagueName;
        enemyNameLabel.text = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mEnemyWarData.tLeagueName;

        selfScoreLabel.text = string.Format(LabelDescManager.GetStr("GuildWarManager_Score"), Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarData.tTodaySumScore);
        enemyScoreLabel.text = string.Format(LabelDescManager.GetStr("GuildWarManager_Score"), Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mEnemyWarData.tTodaySumScore);

        CiShuLabel.text = string.Format(LabelDescManager.GetStr("GuildBossManager_SelfChallengeTime"), Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LEAGUE_WAR_ATK_NUM));
        int selfGuildId = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tLeagueId;
        yield return null;

        for (int i = 0; i < totalCount; i++) {
            // Existing rows are reactivated before new ones are created, so the pool only grows to
            // the largest count seen.
            if (count < guildWarCityInfoList.Count) {
                guildWarCityInfoList[count].gameObject.SetActive(true);
            } else {
                GuildWarCityPair info = NGUITools.AddChild(grid.gameObject, cityPairsPrefab).GetComponent<GuildWarCityPair>();
                guildWarCityInfoList.Add(info);
            }
            guildWarCityInfoList[count].Init(count);
            count++;
            // Every fourth row the grid is repositioned and the coroutine yields a frame, so a
            // long list is built in batches of four.
            if (count % 4 == 0) {
                grid.repositionNow = true;
                yield return null;
            }
        }
        for (int i = count; i < totalCount; i++) {
            guildWarCityInfoList[i].gameObject.SetActive(false);
        }
        grid.repositionNow = true;
        string str = string.Empty;
        if (Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarBattleReportList.Count > 0) {
            // Reports are sorted oldest first; the text starts with the oldest report and then
            // appends those from index max(0, count - 20) to the end, each after a blank line, so
            // 25 reports add indices 5 to 24.
            Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarBattleReportList.Sort((a, b) => { return a.mTime.CompareTo(b.mTime); });
            str = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarBattleReportList[0].GetStr(selfGuildId);
            int maxCount = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarBattleReportList.Count;
            for (int i = maxCount - 20 < 0 ? 0 : maxCount - 20; i < maxCount; i++) {
                str += "\n\n" + Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarBattleReportList[i].GetStr(selfGuildId);
            }
        }
        battleLogLabel.text = str;
        // The loading indicator opened at the start is closed only here, after the whole list is
        // built.
        GlobalModule.Instance.CloseLoading();
    }

    void Start() {
        Instance = this;

        EventDelegate.Add(CloseBtn.onClick, Close);
        UIEventListener.Get(addCountBtn).onClick += AddFightingCount;
        UIEventListener.Get(CloseInfoBtn).onClick += CloseInfo;
        Init();

        if (backFromFighting) {
            List<LeagueWarBattleReport> list = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarBattleReportList;
            // Sorting by time lets FindLast return the player's most recent attack; a gain is
            // shown only when that report's score is positive.
            list.Sort((a, b) => { return a.mTime.CompareTo(b.mTime); });
            int userId = Singleton<UserDataManager>.Instance.mUserAttr.tUserId;
            LeagueWarBattleReport report = list.FindLast((o) => { return o.mAtkUserId == userId; });
            if (report != null) {
                int addScore = report.mAddScore;
                if (addScore > 0) {
                    GlobalModule.Instance.ShowTextTips(string.Format(LabelDescManager.GetStr("GuildWarManager_Score"), "+" + addScore));
                }
            }
            backFromFighting = false;
        }
        StartCoroutine(SettlementTimeCountDown());
    }

    public static void FightingOverSet() {
        backFromFighting = true;
    }

    public static void FightingStartSet() {
        backFromFighting = true;
    }

    void AddFightingCount(GameObject go) {
        int gold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_WAR_ATK_NUM_COST_GOLD);
        // The buy packet is sent from the tips callback and only when IsGoldEnough passes; its
        // LEAGUE_WAR_BUY_ATK_NUM reply rebuilds the screen through Init.
        GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("GuildBossManager_BuyChallengeCountTips"), gold), () => {
            if (GlobalModule.Instance.IsGoldEnough(gold)) {
                Singleton<SendPacket>.Instance.LEAGUE_WAR_BUY_ATK_NUM();
            }
        });
        // Sent on every click, outside the callback.
        Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyLeagueWarAtkNum, 1);
    }

    void OnEnable() {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void Close() {
        PopViewManager.ClosePopPanel(gameObject);
        // Closing returns to the guild manager panel by opening it as a new popup.
        PopViewManager.CreatePopPanel("Lobby/guildManager");
    }

    void CloseInfo(GameObject sender) {
        // Turns off whichever toggle is currently active in NGUI toggle group 10, if any.
        UIToggle toggle = UIToggle.GetActiveToggle(10);
        if (toggle != null) {
            toggle.value = false;
        }
    }

    void OnDestroy() {
        Instance = null;
    }

    IEnumerator SettlementTimeCountDown() {
        int time = Singleton<UserDataManager>.Instance.mLeagueDataManager.mDateActionDataDic[DateActionProIdEnum.DateActionProIdEnumLeagueWarStartTime].mEndTime;
        // The label is refreshed from this value; while it is above zero a fresh coroutine starts
        // after one second, and the chain ends once it reaches zero or below.
        int featureTime = TimeManager.GetFitureSyn(time);
        string str = TimeManager.GetTimeString(featureTime, "HH:mm:ss");
        Time.text = string.Format(LabelDescManager.GetStr("GuildWarManager_FightingOverTime"), str);
        if (featureTime > 0) {
            yield return new WaitForSeconds(1);
            StartCoroutine(SettlementTimeCountDown());
        }
    }

    void OnReceive(Opcodes code) {
        switch (code) {
            case Opcodes.ARENA_BATTLE_ENEMY:
                // Copies the nickname of whatever mLeagueWarUserData holds at this moment into
                // GlobalModule before opening the confirm popup, so that field must be set by
                // then.
                GlobalModule.Instance.fightingTargetUserNickName = mLeagueWarUserData.tNickName;
                EnsurePopManager ep = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
                ep.InitLeagueWar();
                break;
            case Opcodes.LEAGUE_WAR_BUY_ATK_NUM:
                Init();
                break;
        }
    }

    /// <summary>
    /// Puts the higher tBattleEffect first; lower values return 1 and equal values return 0.
    /// </summary>
    int GuildSort(LeagueWarUserData a, LeagueWarUserData b) {
        if (a.tBattleEffect > b.tBattleEffect) {
            return -1;
        }
        return a.tBattleEffect < b.tBattleEffect ? 1 : 0;
    }
}
