using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chapter list of the gate panel: one button per chapter the player has reached (a chapter is
/// reached once one of its gates is in the gate data), showing its name and stars. A click opens
/// the chapter's level list through GateManager.GoLevel.
/// </summary>
public class ChapterListManger : MonoBehaviour
{
    public UIGrid grid;
    public GameObject chapterPrefab;

    private List<GameObject> chapterBtnList = new List<GameObject>();

    /// <summary>
    /// Rebuilds the buttons in chapter id order. Each button is named after its chapter id and
    /// shows "name now/sum" stars.
    /// </summary>
    public void InitChapter()
    {
        foreach (GameObject go in chapterBtnList)
        {
            Destroy(go);
        }
        chapterBtnList.Clear();

        GateDataManager gateDataManager = Singleton<UserDataManager>.Instance.mGateDataManager;
        Dictionary<int, GateChapterReward> rewardDic = gateDataManager.mGateChapterRewardDic;
        List<int> chapterIdList = new List<int>();
        foreach (GateData gateData in gateDataManager.mGateDataDic.Values)
        {
            if (gateData.mGatePro != null && !chapterIdList.Contains(gateData.mGatePro.tChapterId))
            {
                chapterIdList.Add(gateData.mGatePro.tChapterId);
            }
        }
        chapterIdList.Sort();
        foreach (int chapterId in chapterIdList)
        {
            GateChapterReward chapterReward = rewardDic[chapterId];
            GameObject go = NGUITools.AddChild(grid.gameObject, chapterPrefab);
            go.name = chapterId.ToString();
            go.GetComponent<UILabel>().text = chapterReward.mGateChapterPro.tName + " " + chapterReward.GetNowStar() + "/" + chapterReward.GetSumStar();
            UIEventListener.Get(go).onClick = OnChapterClick;
            chapterBtnList.Add(go);
        }
        grid.repositionNow = true;
    }

    /// <summary>
    /// The first chapter opened clears the chapter "new" marker of the gate entry.
    /// </summary>
    void OnChapterClick(GameObject sender)
    {
        if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumGateChapter].tIsEnter == (int)FeatureEnterResultEnum.FeatureEnterResultEnumNo)
        {
            Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumGateChapter);
        }
        GateManager.Instance.GoLevel(int.Parse(sender.name));
    }
}
