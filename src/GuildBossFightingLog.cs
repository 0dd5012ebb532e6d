/*
 * Shows the guild boss damage log: the player's own damage, or 0 without a record, and one row per
 * member result ranked by damage. Row objects are reused across calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GuildBossFightingLog : MonoBehaviour 
{
    public UIGrid mGrid;
    public UILabel selfResultLabel;
    public GameObject resultPrefab;
    private List<BossBattleResult> tmpList;

	// Use this for initialization
	void Start () 
	{
	}

    public void Init()
    {
        if (Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfBattleHistory() != null)
        {
            selfResultLabel.text = string.Format(LabelDescManager.GetStr("GuildBossFightingLog_SelfBattleValue"),
                                      Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfBattleHistory().
                                          tBossAtkHp);
        }
        else
        {
            selfResultLabel.text = string.Format(LabelDescManager.GetStr("GuildBossFightingLog_SelfBattleValue"), 0);
        }
        if (tmpList == null)
        {
            tmpList = new List<BossBattleResult>();
        }
        int count = Singleton<UserDataManager>.Instance.mLeagueDataManager.mBossBattleHistoryList.Count;
        // Sorts the shared history list in place, highest tBossAtkHp first, so its order also
        // changes for other code that reads it.
        Singleton<UserDataManager>.Instance.mLeagueDataManager.mBossBattleHistoryList.Sort((a, b) => b.tBossAtkHp.CompareTo(a.tBossAtkHp));
        for(int i= 0;i<count;i++)
        {
            // Existing rows are reactivated, and new ones are added only past the current row
            // count.
            if (i < tmpList.Count)
            {
                tmpList[i].gameObject.SetActive(true);
            }
            else
            {
                BossBattleResult tmp = NGUITools.AddChild(mGrid.gameObject, resultPrefab).GetComponent<BossBattleResult>();
                tmpList.Add(tmp);
            }
            tmpList[i].Init(Singleton<UserDataManager>.Instance.mLeagueDataManager.mBossBattleHistoryList[i]);
        }
        // Rows left over from a longer earlier list are hidden.
        for (int i = count; i < tmpList.Count; i++)
        {
            tmpList[i].gameObject.SetActive(false);
        }
    }
}
