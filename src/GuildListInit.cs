/*
 * Fills one six-row page of the shared other-league list. It reuses existing GuildListElem
 * children and instantiates the prefab only when the page needs more rows than already exist.
 * GuildListPageControl owns two of these panels and marks the visible one through isCenter. Init
 * stores the page number and controller, then calls Refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildListInit : MonoBehaviour {

	public bool isCenter;
	private List<GuildListElem> tmpGuildList;
	public GameObject guildElemPrefab;
	private GuildListPageControl guildListPageControl;
	private int currentPage;
	private UIGrid grid;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(int currentPage, GuildListPageControl guildListPageControl)
	{
		this.currentPage = currentPage;
		this.guildListPageControl = guildListPageControl;
		Refresh();
	}

	public void Refresh()
	{
		List<League> mList = Singleton<UserDataManager>.Instance.mLeagueDataManager.mOtherLeagueList;
		
		// Pages are 1-based. Page 3 covers indices 12 through 17, and with 14 leagues fetched,
		// maxCount is clamped to 14, so the page shows two rows.
		int minCount = (currentPage-1) * 6;
		
		int maxCount = currentPage * 6;
		
		maxCount = maxCount > mList.Count ? mList.Count : maxCount;
		
		if(grid == null)
		{
			grid = GetComponent<UIGrid>();
		}
		
		if(tmpGuildList == null)
		{
			tmpGuildList = new List<GuildListElem>();
		}
		
		int index = 0;		
		
		for(int i = minCount; i < maxCount; ++i)
		{
			if(index < tmpGuildList.Count)
			{
				tmpGuildList[index].gameObject.SetActive(true);
			}
			else
			{
				GameObject tmp = NGUITools.AddChild(gameObject, guildElemPrefab);
				GuildListElem tmpElem = tmp.GetComponent<GuildListElem>();
				tmpGuildList.Add(tmpElem);
			}
			tmpGuildList[index].Init(guildListPageControl, mList[i]);
			// Zero-padded names keep list order under name-based sorting; index 7 becomes
			// "000007".
			tmpGuildList[index].name = i.ToString("000000");
			++index;
		}
		
		// Children left over from a fuller page are hidden, not destroyed, so later pages can
		// reuse them.
		for(int i = index; i < tmpGuildList.Count; ++i)
		{
			tmpGuildList[i].gameObject.SetActive(false);
		}
		
		grid.repositionNow = true;
	}
}
