using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gate list of one chapter (gate panel) or stage list of one elite chapter (elite panel), with the
/// chapter's star chests and the sweep popup its buttons open. Gates are shown up to the newest one
/// the player has reached.
/// </summary>
public class LevelListManager : MonoBehaviour
{
    public UILabel chapterLabel;
    public UILabel passTipsLabel;
    public UIGrid grid;
    public GameObject gatePrefab;
    public SweepPop sweepPop;
    public StarRewardManager starRewardManager;

    /// <summary>
    /// Set by the result screen's "next gate": the next Init opens the fight popup of the gate after
    /// GlobalModule.currentGate, then clears the flag.
    /// </summary>
    public static bool enterNextGateFighting = false;

    private List<GateBtn> gateBtnList = new List<GateBtn>();
    private int chapterId;
    private bool isElite;

    /// <summary>
    /// Lists the chapter's gates that are in the gate data, in id order. A won gate is shown as
    /// passed; the not yet won one is marked new while the gate feature has not been entered.
    /// passTipsLabel shows once every gate of the chapter is won.
    /// </summary>
    public void Init(int chapterId)
    {
        this.chapterId = chapterId;
        isElite = false;
        GateChapterPro chapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[chapterId];
        chapterLabel.text = chapterPro.tName;
        Dictionary<int, GateData> gateDataDic = Singleton<UserDataManager>.Instance.mGateDataManager.mGateDataDic;
        bool isGateEntered = Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGate].tIsEnter != (int)FeatureEnterResultEnum.FeatureEnterResultEnumNo;

        List<int> gateIdList = new List<int>(chapterPro.gateProPool.Keys);
        gateIdList.Sort();
        int count = 0;
        int passCount = 0;
        foreach (int gateId in gateIdList)
        {
            if (!gateDataDic.ContainsKey(gateId))
            {
                continue;
            }
            bool isPass = gateDataDic[gateId].tIsWin == 1;
            if (isPass)
            {
                passCount++;
            }
            GetGateBtn(count++).Init(chapterPro.gateProPool[gateId], isPass, !isPass && !isGateEntered);
        }
        HideRest(count);

        passTipsLabel.gameObject.SetActive(passCount == gateIdList.Count);
        starRewardManager.gameObject.SetActive(Singleton<UserDataManager>.Instance.mGateDataManager.mGateChapterRewardDic.ContainsKey(chapterId));
        if (starRewardManager.gameObject.activeSelf)
        {
            starRewardManager.Init(Singleton<UserDataManager>.Instance.mGateDataManager.mGateChapterRewardDic[chapterId]);
        }

        if (enterNextGateFighting)
        {
            enterNextGateFighting = false;
            EnterNextGate(gateIdList);
        }
    }

    /// <summary>
    /// Lists the elite chapter's stages whose opening gate (tOpenCondition) the player has reached,
    /// in id order.
    /// </summary>
    public void InitElite(int eliteChapterId)
    {
        chapterId = eliteChapterId;
        isElite = true;
        EliteChapterPro chapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteChapterPro[eliteChapterId];
        chapterLabel.text = chapterPro.tName;
        int maxGateId = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tGateId;
        Dictionary<int, EliteData> eliteDataDic = Singleton<UserDataManager>.Instance.mEliteDataManager.mEliteDataList;

        List<int> eliteIdList = new List<int>(chapterPro.mEliteProList.Keys);
        eliteIdList.Sort();
        int count = 0;
        foreach (int eliteId in eliteIdList)
        {
            if (!eliteDataDic.ContainsKey(eliteId) || chapterPro.mEliteProList[eliteId].tOpenCondition > maxGateId)
            {
                continue;
            }
            GetGateBtn(count++).InitElite(eliteDataDic[eliteId]);
        }
        HideRest(count);
        passTipsLabel.gameObject.SetActive(false);
        starRewardManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// Redraws the list last shown, e.g. after a sweep changed the attempt counts.
    /// </summary>
    public void Refresh()
    {
        if (isElite)
        {
            InitElite(chapterId);
        }
        else
        {
            Init(chapterId);
        }
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// A gate sweep sent from this list's sweep popup shows its results (elite sweeps are shown by
    /// GateInManager).
    /// </summary>
    void OnReceive(Opcodes protocolID)
    {
        if (protocolID == Opcodes.GATE_SWEEP && !isElite)
        {
            PopViewManager.CreatePopPanel("Lobby/SweepResultPanel");
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        PopViewAnimManager.PlayIn(gameObject, PopViewInOutAnim.RightToLeft, 0.5f, null, string.Empty);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Buttons are pooled by index and only created when the list grows.
    /// </summary>
    GateBtn GetGateBtn(int index)
    {
        if (index >= gateBtnList.Count)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, gatePrefab);
            go.name = index.ToString("000");
            gateBtnList.Add(go.GetComponent<GateBtn>());
        }
        gateBtnList[index].gameObject.SetActive(true);
        return gateBtnList[index];
    }

    void HideRest(int count)
    {
        for (int i = count; i < gateBtnList.Count; i++)
        {
            gateBtnList[i].gameObject.SetActive(false);
        }
        grid.repositionNow = true;
    }

    /// <summary>
    /// Opens the fight popup of the first listed gate after the one just fought.
    /// </summary>
    void EnterNextGate(List<int> gateIdList)
    {
        int nextGateId = gateIdList.Find(id => id > GlobalModule.Instance.currentGate);
        foreach (GateBtn gateBtn in gateBtnList)
        {
            if (nextGateId != 0 && gateBtn.gameObject.activeSelf && gateBtn.isNeededGate(nextGateId))
            {
                gateBtn.EnterLevel();
                return;
            }
        }
    }
}
