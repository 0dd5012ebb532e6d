/*
 * Builds a ranking panel with three lists (score, story progress and battle effect), each filled
 * from the shared sort data manager into its own UIGrid. Start wires the close button and three
 * toggles, sends a SORT_INTO request and shows loading. When PacketManager reports the SORT_INTO
 * reply, loading is closed and only the battle-effect grid is built. The other two grids are built
 * the first time their toggle is clicked. Each builder coroutine adds one row per entry, spreads
 * the work over frames, and writes the current user's rank into nameLab and descLab when it meets
 * that user's entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankManager : MonoBehaviour
{
    public GameObject GrayBagd;//背景    

    public GameObject closeBtn;//关闭按钮    
    public GameObject sObj;
    public GameObject jObj;
    public GameObject zObj;

    public UIGrid sGrid;
    public UIGrid jGrid;
    public UIGrid zGrid;

    public GameObject toggle0;
    public GameObject toggle1;
    public GameObject toggle2;

    public UILabel nameLab;
    public UILabel descLab;
    /// <summary>
    /// Set in Start after the request is sent. The LEAGUE_USER_TROOP case reaches TroopScript
    /// through it.
    /// </summary>
    public static RankManager instance;
    public RankShowTroopScript TroopScript;

    /// <summary>
    /// Taken from the parent of sGrid, and reset by all three toggle handlers.
    /// </summary>
    private UIScrollView mScroollView;
    void Awake()
    {
        mScroollView = sGrid.transform.parent.GetComponent<UIScrollView>();
    }

    void Start()
    {
        // Assigning with = replaces any onClick handler already on these objects rather than
        // adding to it.
        UIEventListener.Get(this.closeBtn).onClick = GetClose;
        UIEventListener.Get(this.toggle0).onClick = ClickToggle0;
        UIEventListener.Get(this.toggle1).onClick = ClickToggle1;
        UIEventListener.Get(this.toggle2).onClick = ClickToggle2;
        
        Singleton<SendPacket>.Instance.SORT_INTO();
        GlobalModule.Instance.ShowLoading();
        instance = this;
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means replies are handled only while the
        // panel is active.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.SORT_INTO:
                GlobalModule.Instance.CloseLoading();
                Init();
                break;
            case Opcodes.LEAGUE_USER_TROOP:
                instance.TroopScript.gameObject.SetActive(true);
                instance.TroopScript.SetHead();
                break;
        }
    }

    void Init()
    {
        // Only the battle-effect list is built when the reply arrives. The score and story lists
        // wait for their toggles.
        StartCoroutine(InitSortBattleEffectList());
    }

    IEnumerator InitRankOfScoreList()
    {
        List<SortScoreData> RankOfScoreList = Singleton<UserDataManager>.Instance.mSortDataManager.mSortScoreDataList;
        int count = 0;
        foreach (var s in RankOfScoreList)
        {
            GameObject commo = Instantiate(sObj) as GameObject;
            commo.GetComponent<SObjScript>().Init(s);
            commo.transform.parent = this.sGrid.transform;
            commo.transform.localPosition = Vector3.zero;
            commo.transform.localScale = this.sGrid.transform.localScale;
            // When a row matches the logged-in user, the labels show that row's rank and score. A
            // later list that is built afterwards overwrites them.
            if (s.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
            {
                Debuger.LogError("0000");
                nameLab.text = s.mSortId.ToString();
                descLab.text = "声望积分：" + s.mScore.ToString();
            }
            count++;
            // Repositions and yields one frame after every fifth row. For 12 rows it yields after
            // rows 5 and 10, and the final reposition below places the last two.
            if (count % 5 == 0)
            {
                sGrid.repositionNow = true;
                yield return null;
            }
        }
        sGrid.repositionNow = true;
    }
    IEnumerator InitRankOfCourseList()
    {
        List<SortGateData> RankOfCourseList = Singleton<UserDataManager>.Instance.mSortDataManager.mSortGateData;
        int count = 0;
        foreach (var j in RankOfCourseList)
        {
            GameObject commo = Instantiate(jObj) as GameObject;
            commo.GetComponent<JObjScript>().Init(j);
            commo.transform.parent = this.jGrid.transform;
            commo.transform.localPosition = Vector3.zero;
            commo.transform.localScale = this.jGrid.transform.localScale;
            if (j.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
            {
                Debuger.LogError("1111");
                nameLab.text = j.mSortId.ToString();
                descLab.text = "剧情进度：" + j.mGatePro.tName;
            }
            count++;
            // The count < 5 test also yields after each of the first four rows, so the first rows
            // show up quickly. For 12 rows it yields after rows 1, 2, 3, 4, 5 and 10.
            if (count % 5 == 0 || count < 5)
            {
                jGrid.repositionNow = true;
                yield return null;
            }
        }
        jGrid.repositionNow = true;
    }
    IEnumerator InitSortBattleEffectList()
    {
        List<SortBattleEffect> SortBattleEffectList = Singleton<UserDataManager>.Instance.mSortDataManager.mSortBattleEffectList;
        int count = 0;
        foreach (var z in SortBattleEffectList)
        {
            GameObject commo = Instantiate(zObj) as GameObject;
            commo.GetComponent<ZOBJScript>().Init(z);
            commo.transform.parent = this.zGrid.transform;
            commo.transform.localPosition = Vector3.zero;
            commo.transform.localScale = this.zGrid.transform.localScale;
            if (z.mUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
            {
                nameLab.text = z.mSortId.ToString();
                descLab.text = "战斗力：" + z.mBattleEffect.ToString();
            }
            count++;
            if (count % 5 == 0 || count < 5)
            {
                zGrid.repositionNow = true;
                yield return null;
            }
        }
        zGrid.repositionNow = true;
    }
    void ClickToggle0(GameObject sender)
    {
        // An empty grid means the list has not been built yet. Later clicks only reset the scroll
        // position.
        if (sGrid.transform.childCount == 0)
        {
            StartCoroutine(InitRankOfScoreList());
        }
        mScroollView.ResetPosition();
    }
    void ClickToggle1(GameObject sender)
    {
        if (jGrid.transform.childCount == 0)
        {
            StartCoroutine(InitRankOfCourseList());
        }
        mScroollView.ResetPosition();
    }
    void ClickToggle2(GameObject sender)
    {
        if (zGrid.transform.childCount == 0)
        {
            StartCoroutine(InitSortBattleEffectList());
        }
        mScroollView.ResetPosition();
    }

    private void GetClose(GameObject sender)
    {
        // Stops any running builder so that no rows are added while the panel closes.
        this.StopAllCoroutines();
        // Only the story and score lists are cleared here. The battle-effect list is left as it
        // is.
        Singleton<UserDataManager>.Instance.mSortDataManager.mSortGateData.Clear();
        Singleton<UserDataManager>.Instance.mSortDataManager.mSortScoreDataList.Clear();
        LobbyManager.Instance.ShowMenuScrollView(0.3f);
        // Play(false) runs the panel's tween in reverse.
        this.GetComponent<UIPlayTween>().Play(false);
    }

    public void ClosePanel()
    {
        // Hands this panel's GameObject to PopViewManager to be closed.
        PopViewManager.ClosePopPanel(gameObject);
    }
}
