/*
 * Lists the guild's members in a grid and handles the member-panel buttons. Start asks the server
 * for member info. When that reply, a position change or a request approval arrives, the Init
 * coroutine restarts: it sets the buttons for the player's own position, rebuilds the rows a few
 * per frame, and updates the join-request badge. The five rank buttons re-sort the shared member
 * list with the chosen comparer and rebuild the grid at once; a disabled button and green label
 * mark the active sort. Quitting asks for confirmation, then sends the exit packet and closes the
 * guild panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildMember : MonoBehaviour {

    public GameObject prefab;
    public UIGrid grid;
    public UIButton tuichu;
    public UIButton tanhe;
    public UIButton shenqing;
    public UILabel quitBtnLabel;
    public GameObject tanheBlack;
    public GameObject tanhePanel;
    public GameObject lvRank, jobRank, fightRank, contributeRank, timeRank;
    public UILabel lvRankLabel, jobRankLabel, fightRankLabel, contributeRankLabel, timeRankLabel, requestCountLabel;
    private string shi = LabelDescManager.GetStr("GuildMember_shi");

    void Start() {
        Singleton<SendPacket>.Instance.LEAGUE_GET_USER_INFO();
        EventDelegate.Add(shenqing.onClick, ShowApp);
        EventDelegate.Add(tuichu.onClick, TuiChu);
        UIEventListener.Get(tanheBlack).onClick += OnTanhe;
        UIEventListener.Get(tanhe.gameObject).onClick += OnTanhe;
        UIEventListener.Get(lvRank).onClick += OnRankBtn;
        UIEventListener.Get(jobRank).onClick += OnRankBtn;
        UIEventListener.Get(fightRank).onClick += OnRankBtn;
        UIEventListener.Get(contributeRank).onClick += OnRankBtn;
        UIEventListener.Get(timeRank).onClick += OnRankBtn;
    }
    private void OnTanhe(GameObject btn) {
        tanhePanel.SetActive(!tanhePanel.activeSelf);
    }

    /// <summary>
    /// The exit cooldown read from the downloaded settings is formatted as hours and put into the
    /// confirmation text. Only confirming sends the exit packet.
    /// </summary>
    void TuiChu() {
        string temp = string.Empty;
        int time = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_EXIT_TIME_CD);
        string newTime = TimeManager.GetTimeString(time, "hh");
        // Position id 1001 gets the leader-specific quit message.
        if (Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tId == 1001) {
            temp = string.Format(LabelDescManager.GetStr("GuildMember_LeaderQuitTips"), newTime);
        } else {
            temp = string.Format(LabelDescManager.GetStr("GuildMember_tuiChu"), newTime);
        }

        GlobalModule.Instance.ShowTips(temp, () =>
        {
            Singleton<SendPacket>.Instance.LEAGUE_EXIT();
            // Closes the whole guild panel through GuildManager.instance, not just this member
            // list.
            PopViewManager.ClosePopPanel(GuildManager.instance.gameObject);
        });
    }

    /// <summary>
    /// Opens the lazily created application panel owned by GuildManager.
    /// </summary>
    void ShowApp() {
        GuildManager.instance.Application.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs as a coroutine so a long member list is built over several frames. OnReceive stops and
    /// restarts it by name, so only one build runs at a time.
    /// </summary>
    IEnumerator Init() {
        LeagueUser user = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser();

        shenqing.isEnabled = user.mLeaguePositionPro.tPermissionOfCheckRequestList;
        if (user.mLeaguePositionPro.tId == 1001) {
            quitBtnLabel.text = LabelDescManager.GetStr("GuildMember_LeaderQuitBtn");
            tanhe.gameObject.SetActive(false);
        } else {
            quitBtnLabel.text = LabelDescManager.GetStr("guildManager_Member_tuichugonghui");
        }

        // Old rows are destroyed before new ones are added. Unity removes destroyed objects only
        // at the end of the frame.
        foreach (Transform tran in grid.transform) {
            Destroy(tran.gameObject);
        }
        List<LeagueUser> dic = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueUserList;
        int count = 0;
        // Sorts the shared list in place, so the level sort also becomes the order other users of
        // mLeagueUserList see. The level button is then marked as the active sort.
        dic.Sort(Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueSortByLvAndAtt);
        lvRank.GetComponent<UIButton>().isEnabled = false;
        lvRankLabel.color = Color.green;

        foreach (LeagueUser user1 in dic) {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
            go.GetComponent<MemberPrefab>().Init(user1);
            // The coroutine yields after the 1st, 6th, 11th row and so on, because count is tested
            // before it is incremented. After each yield it asks the grid to lay out the rows
            // added so far.
            if (count % 5 == 0) {
                yield return null;
                grid.repositionNow = true;
            }
            count++;
        }
        grid.repositionNow = true;
        int requestCount = Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueRequestCount();
        if (requestCount <= 0) {
            requestCountLabel.transform.parent.gameObject.SetActive(false);
            // The rotation is reset in both branches so the button stays upright whether or not
            // its Animator is running.
            shenqing.GetComponent<Animator>().enabled = false;
            shenqing.transform.localRotation = Quaternion.identity;
        } else {
            shenqing.GetComponent<Animator>().enabled = true;
            requestCountLabel.transform.parent.gameObject.SetActive(true);
            requestCountLabel.text = requestCount.ToString();
            shenqing.transform.localRotation = Quaternion.identity;
        }
    }
    void OnEnable() {
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    void OnReceive(Opcodes opCode) {
        switch (opCode) {
            case Opcodes.LEAGUE_POSITION_UP:
            case Opcodes.LEAGUE_POSITION_DOWN:
            case Opcodes.LEAGUE_GET_USER_INFO:
            case Opcodes.LEAGUE_AGREE_REQ:
                // Stopping first prevents two builds from adding rows to the grid at the same
                // time.
                StopCoroutine("Init");
                StartCoroutine("Init");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// All five rank buttons are re-enabled with white labels, then the clicked one is disabled and
    /// turned green, so exactly one button marks the current sort.
    /// </summary>
    void OnRankBtn(GameObject btn) {
        lvRank.GetComponent<UIButton>().isEnabled = true;
        lvRankLabel.color = Color.white;

        jobRank.GetComponent<UIButton>().isEnabled = true;
        jobRankLabel.color = Color.white;

        fightRank.GetComponent<UIButton>().isEnabled = true;
        fightRankLabel.color = Color.white;

        contributeRank.GetComponent<UIButton>().isEnabled = true;
        contributeRankLabel.color = Color.white;

        timeRank.GetComponent<UIButton>().isEnabled = true;
        timeRankLabel.color = Color.white;


        btn.GetComponent<UIButton>().isEnabled = false;
        // Stops any Init build still in progress, so its later frames don't add rows to the grid
        // rebuilt here.
        StopCoroutine("Init");
        LeagueUser user = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser();
        foreach (Transform tran in grid.transform) {
            Destroy(tran.gameObject);
        }
        List<LeagueUser> dic = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueUserList;
        int count = 0;
        if (btn == lvRank) {
            lvRankLabel.color = Color.green;
            dic.Sort(Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueSortByLvAndAtt);
        } else if (btn == jobRank) {
            jobRankLabel.color = Color.green;
            dic.Sort(Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueSortByJob);
        } else if (btn == fightRank) {
            fightRankLabel.color = Color.green;
            dic.Sort(Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueSortByFight);
        } else if (btn == contributeRank) {
            contributeRankLabel.color = Color.green;
            dic.Sort(Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueSortByContribute);
        } else if (btn == timeRank) {
            timeRankLabel.color = Color.green;
            dic.Sort(Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueSortByTime);
        }
        foreach (LeagueUser user1 in dic) {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
            go.GetComponent<MemberPrefab>().Init(user1);
            count++;
        }
        grid.repositionNow = true;
    }
}
