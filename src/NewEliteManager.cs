using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Elite panel (Lobby/ElitePanel): the stages of one elite chapter, with buttons to the previous and
/// next elite chapter and the sweep popup its stage buttons open. Instance is the live panel.
/// </summary>
public class NewEliteManager : MonoBehaviour
{
    public LevelListManager eliteListManager;
    public SweepPop sweepPanel;
    public GameObject prevBtn;
    public GameObject nextBtn;

    public static NewEliteManager Instance = null;

    private List<int> openChapterIdList = new List<int>();
    private int chapterIndex;

    void Awake()
    {
        Instance = this;
        UIEventListener.Get(prevBtn).onClick = OnPrevBtn;
        UIEventListener.Get(nextBtn).onClick = OnNextBtn;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Collects the elite chapters with at least one stage the player can open and shows the last
    /// of them. Opening the panel clears the elite chapter "new" marker.
    /// </summary>
    public void InitElite()
    {
        if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteChapter].tIsEnter == (int)FeatureEnterResultEnum.FeatureEnterResultEnumNo)
        {
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumEliteChapter);
        }
        int maxGateId = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tGateId;
        openChapterIdList.Clear();
        foreach (EliteChapterPro chapterPro in Singleton<UserDataManager>.Instance.downLoadDataManager.mEliteChapterPro.Values)
        {
            foreach (ElitePro elitePro in chapterPro.mEliteProList.Values)
            {
                if (elitePro.tOpenCondition <= maxGateId)
                {
                    openChapterIdList.Add(chapterPro.tId);
                    break;
                }
            }
        }
        openChapterIdList.Sort();
        ShowChapter(openChapterIdList.Count - 1);
    }

    /// <summary>
    /// Back from an elite battle: shows the chapter of the stage just fought.
    /// </summary>
    public void FightingBack()
    {
        int index = openChapterIdList.IndexOf(GlobalModule.Instance.currentChpater);
        if (index >= 0)
        {
            ShowChapter(index);
        }
    }

    public void PlayIn()
    {
        eliteListManager.Show();
    }

    public void PlayOut()
    {
        eliteListManager.Hide();
    }

    void ShowChapter(int index)
    {
        if (index < 0)
        {
            return;
        }
        chapterIndex = index;
        eliteListManager.InitElite(openChapterIdList[index]);
        prevBtn.SetActive(index > 0);
        nextBtn.SetActive(index < openChapterIdList.Count - 1);
    }

    void OnPrevBtn(GameObject sender)
    {
        ShowChapter(chapterIndex - 1);
    }

    void OnNextBtn(GameObject sender)
    {
        ShowChapter(chapterIndex + 1);
    }
}
