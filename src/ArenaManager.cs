/*
 * Drives the arena panel. On start it hides the reward popup, wires the close button, fills the
 * header labels from the user data singleton and builds the opponent list one row per frame. Each
 * new row triggers an NGUI grid reposition, and the grid's callback scrolls the panel towards the
 * player's own row once that row exists. A self-restarting coroutine counts down to the daily
 * reward and feeds the own row's label. While the panel is enabled, server replies arrive through
 * the static PacketManager event and refresh labels or open popups.
 */
using UnityEngine;
using System.Collections;

public class ArenaManager : MonoBehaviour
{
    public UIGrid grid;
    public GameObject playerItem;
    public GameObject closeBtn;

    public ArenaGetReward arenaGetReward;

    public UILabel challengeTimeLabel;
    public UILabel currentPrestigeLabel;

    public UILabel currentRanklistLabel;

    public UILabel timeLabel;
    public UILabel rewardTimeLabel;
    public UIScrollView mScrollView;
    /// <summary>
    /// Row built for the player's own entry. It stays null until InitArena reaches that entry, and
    /// MoveToSelf, UpdateTimeCount and OnReceive read it.
    /// </summary>
    ArenaPlayerItem selfPlayerItem;
    public ArenaShowData selectArenaData;
    /// <summary>
    /// Zero-based index of the own row in the list, set together with selfPlayerItem.
    /// </summary>
    int selfPos;
    /// <summary>
    /// Row at index Count - 3, recorded only if the own row has not been built before it.
    /// MoveToSelf scrolls to it when the own row is among the last two.
    /// </summary>
    GameObject lastButOne;


    void Start()
    {
        // 初始化面板
        arenaGetReward.gameObject.SetActive(false);

        UIEventListener.Get(closeBtn).onClick = ClosePop;

        Init();
    }

    public static bool isReturnFromFighting = false;


    /// <summary>
    /// Each pass reads the remaining seconds afresh and writes them to timeLabel and the own row.
    /// It then waits one second and starts a new run of itself by name, so the countdown is a chain
    /// of one-shot coroutines. At zero it shows the own row's reward button and stops the by-name
    /// runs. OnReceive starts it again after the reward is collected.
    /// </summary>
    IEnumerator UpdateTimeCount()
    {
        int second = Singleton<UserDataManager>.Instance.mArenaDataManager.GetRewardCoundDown();
        if (second > 0)
        {
            timeLabel.text = TimeManager.GetTimeString(second, "HH:mm:ss");
            if (selfPlayerItem != null)
            {
                selfPlayerItem.timeCountLabel.text = timeLabel.text;
            }
            yield return new WaitForSeconds(1);
            StartCoroutine("UpdateTimeCount");
        }
        else
        {
            if (selfPlayerItem != null)
            {
                selfPlayerItem.ShowRewardBtn();
            }
            StopCoroutine("UpdateTimeCount");
        }
    }



    public UILabel areanTime;
    public float springStrength = 8f;


    void Init()
    {
        ArenaDataManager tArenaDataManager = Singleton<UserDataManager>.Instance.mArenaDataManager;
        System.Collections.Generic.List<ArenaShowData> arenaShowDataList = tArenaDataManager.mArenaShowData;
        ArenaShowData selfArenaShowData = Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData;

        // Shows the remaining attack count over the configured initial count, e.g. the prefix text
        // followed by 3/5.
        challengeTimeLabel.text = LabelDescManager.GetStr("ArenaManager_Init_challengeTimeLabel") + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM) + "/" + Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_ARENA_INIT_ATK_NUM].tValue;
        currentPrestigeLabel.text = LabelDescManager.GetStr("ArenaManager_Init_currentPrestigeLabel") + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE).ToString();
        currentRanklistLabel.text = selfArenaShowData.mRanking.ToString();


        int second = tArenaDataManager.GetRewardCoundDown();
        timeLabel.text = TimeManager.GetTimeString(second, "HH:mm:ss"); ;
        rewardTimeLabel.text = string.Format(LabelDescManager.GetStr("ArenaManager_Init_rewardTimeLabel"), Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_ARENA_GER_REWARD_HOUR].tValue);
        // Rows are built asynchronously, so these labels are set before any row exists. MoveToSelf
        // is the grid's reposition callback, so it runs after each layout pass the coroutine
        // requests.
        StartCoroutine(InitArena());
        grid.repositionNow = true;

        grid.onReposition = MoveToSelf;
    }

    public IEnumerator InitArena()
    {
        // Waits one frame, then adds one row per frame. Each row is named by its zero-padded index
        // ("000", "001", ...) so that neighbouring rows can be found by name.
        yield return null;
        System.Collections.Generic.List<ArenaShowData> arenaShowDataList = Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaShowData;
        ArenaShowData selfArenaShowData = Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData;


        int count = 0;

        foreach (ArenaShowData arenaShowData in arenaShowDataList)
        {
            GameObject temp = Instantiate(playerItem) as GameObject;
            temp.transform.parent = grid.transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
            temp.name = count.ToString("000");
            ArenaPlayerItem mArenaPlayerItem = temp.GetComponent<ArenaPlayerItem>();
            mArenaPlayerItem.Init(arenaShowData);

            // Reference comparison: the own row belongs to the list element that is the same
            // object as selfArenaShowData.
            if (arenaShowData == selfArenaShowData)
            {
                selfPlayerItem = mArenaPlayerItem;
                selfPos = count;

                // Tags the fight button of the row just above the own row as "Gate". If the own
                // row is at index 0, the name looked up is "-001", nothing is found and the step
                // is skipped.
                Transform FightingBtnTransform = grid.transform.FindChild((count - 1).ToString("000"));
                if (FightingBtnTransform != null)
                {
                    Transform btn = FightingBtnTransform.FindChild("FightingBtn");
                    btn.gameObject.tag = "Gate";
                }

                StartCoroutine(UpdateTimeCount());
            }

            // Example with 10 entries: lastButOne is the row at index 7, recorded only if the own
            // row was not built earlier in the list.
            if (selfPlayerItem == null)
            {
                if (count == arenaShowDataList.Count - 3)
                {
                    lastButOne = temp;
                }
            }

            count++;
            yield return null;
            // Layout is requested after the frame yield, and each layout pass fires MoveToSelf.
            grid.repositionNow = true;
            ;
        }
    }

    /// <summary>
    /// Scrolls by starting an NGUI SpringPanel at strength 6 towards the negated panel-space
    /// position of the target, which brings that row to the panel origin. With 10 entries, an own
    /// index of 3 to 7 centres the own row, index 8 or 9 centres lastButOne (index 7), and index 0
    /// to 2 does not scroll. Lists with fewer than 4 entries never scroll.
    /// </summary>
    public void MoveToSelf()
    {
        System.Collections.Generic.List<ArenaShowData> arenaShowDataList = Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaShowData;
        if (arenaShowDataList.Count < 4)
            return;


        if (selfPlayerItem != null)
        {
            if (selfPos > 2 && selfPos < (arenaShowDataList.Count - 2))
            {
                Vector3 position = -mScrollView.panel.cachedTransform.InverseTransformPoint(selfPlayerItem.transform.position);
                SpringPanel.Begin(mScrollView.panel.cachedGameObject, position, 6);
            }
            else if (selfPos >= (arenaShowDataList.Count - 2))
            {
                SpringPanel.Begin(mScrollView.panel.cachedGameObject, -mScrollView.panel.cachedTransform.InverseTransformPoint(lastButOne.transform.position), 6);
            }
        }
        // Runs even when no spring was started above.
        StartCoroutine(EnableSpring());
    }

    /// <summary>
    /// One frame later it re-enables the SpringPanel on the scroll view, if one is attached.
    /// </summary>
    IEnumerator EnableSpring()
    {
        yield return null;
        if (mScrollView.GetComponent<SpringPanel>() != null)
        {
            mScrollView.GetComponent<SpringPanel>().enabled = true;
        }
    }


    void ClosePop(GameObject sender)
    {
        // Fades the panel out over 0.5 seconds, passing the parent object and "ShowMenu" to the
        // animation manager.
        PopViewAnimManager.PlayOut(gameObject, PopViewInOutAnim.FadeOut, 0.5f, transform.parent.gameObject, "ShowMenu");
    }


    /// <summary>
    /// Attack purchase is offered only while fewer than 5 attacks remain. It logs a purchase click,
    /// then asks for confirmation showing the configured gold cost, and confirming calls the
    /// parameterless overload.
    /// </summary>
    void AddFightingCount(GameObject sender)
    {
        int fightCount = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM);
        if (fightCount < 5)
        {
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyArenaAtkNum, 1);
            GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("ArenaManager_AddFightingCount_ShowTips"), Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY)), AddFightingCount);
        }
    }

    /// <summary>
    /// Sends the purchase request only if IsGoldEnough accepts the configured cost; otherwise
    /// nothing is sent.
    /// </summary>
    public void AddFightingCount()
    {
        if (GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY)))
        {
            Singleton<SendPacket>.Instance.ARENA_BUY_ATK_NUM();
        }

    }

    /// <summary>
    /// Rewrites the header labels and countdown text from current data, as Init does, but leaves
    /// the rows and coroutines untouched. Here the prestige label gets the bare number.
    /// </summary>
    public void RefreshBaseInfo()
    {
        Debuger.Log(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM));
        ArenaDataManager tArenaDataManager = Singleton<UserDataManager>.Instance.mArenaDataManager;
        ArenaShowData selfArenaShowData = tArenaDataManager.selfArenaShowData;
        challengeTimeLabel.text = LabelDescManager.GetStr("ArenaManager_RefreshBaseInfo_challengeTimeLabel") + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM) + "/" + Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_ARENA_INIT_ATK_NUM].tValue;
        currentPrestigeLabel.text = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE).ToString();
        currentRanklistLabel.text = selfArenaShowData.mRanking.ToString();
        int second = tArenaDataManager.GetRewardCoundDown();
        timeLabel.text = TimeManager.GetTimeString(second, "HH:mm:ss");
    }

    void OnEnable()
    {
        // Subscribing on enable and removing on disable means packets are handled only while the
        // panel is active, and the static event does not keep a disabled panel attached.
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
            // Daily reward collected: refreshes the own row from the updated data, shows the
            // reward popup with the silver and prestige amounts, and restarts the countdown, which
            // had stopped at zero.
            case Opcodes.ARENA_GET_DAILY_REWARD:
                ArenaShowData tArenaShowData = Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData;
                selfPlayerItem.Init(tArenaShowData);
                arenaGetReward.gameObject.SetActive(true);
                arenaGetReward.Init(tArenaShowData.mRewardSliver, tArenaShowData.mRewardPrestige);
                StartCoroutine(UpdateTimeCount());
                currentPrestigeLabel.text = LabelDescManager.GetStr("ArenaManager_OnReceive_currentPrestigeLabel") + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE).ToString();
                break;
            // The server accepted the battle: this marks the fight as an arena fight and opens the
            // fight confirmation popup.
            case Opcodes.ARENA_START_BATTLE:
                GlobalModule.Instance.playerFightingWith = FightingWith.Arena;
                EnsurePopManager ensurePopManager = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
                ensurePopManager.InitArenaFighting();
                break;
            // Prestige was spent in the shop, so only the prestige label changes.
            case Opcodes.PRESTIGE_SHOP_BUY:
                currentPrestigeLabel.text = LabelDescManager.GetStr("ArenaManager_OnReceive_currentPrestigeLabel") + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE).ToString();
                break;
        }
    }

}
