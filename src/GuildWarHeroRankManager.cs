/*
 * Builds the hero ranking on Start. Entries are sorted by mAddScoreSum, highest first. Each entry
 * gets a reused or newly created row numbered from 1, and rows left over are hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GuildWarHeroRankManager : MonoBehaviour {

	public GameObject prefab;

	List<GuildWarHeroRankElem> tmpList;

	public UIGrid grid;
	// Use this for initialization
	void Start () {
		Init ();
	}

	public void Init()
	{
		if(tmpList == null)
		{
			tmpList = new List<GuildWarHeroRankElem>();

		}
		// Requires the user to belong to a league; the id decides which league name each row
		// shows.
		int selfLeagueId =	Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tLeagueId;

		List<LeagueWarBattleRank> tmpListRank = Singleton<UserDataManager>.Instance.mLeagueWarDataManager.GetLeagueWarBattleRankList();

		// Comparing b with a gives descending order. List.Sort is unstable, so equal scores may
		// appear in any order.
		tmpListRank.Sort(delegate(LeagueWarBattleRank a, LeagueWarBattleRank b) {
			return b.mAddScoreSum.CompareTo(a.mAddScoreSum);
		});

		int maxLength = 0;
		for(int i = 0; i<tmpListRank.Count;++i)
		{
			if(i<tmpList.Count)
			{
				tmpList[i].gameObject.SetActive(true);
			}
			else
			{
				tmpList.Add(NGUITools.AddChild(grid.gameObject, prefab).GetComponent<GuildWarHeroRankElem>());
			}
			tmpList[i].Init(i+1,tmpListRank[i], selfLeagueId);
			++maxLength;
		}

		for(int i = maxLength; i<tmpList.Count; ++i)
		{
			tmpList[i].gameObject.SetActive(false);
		}
	}
}
