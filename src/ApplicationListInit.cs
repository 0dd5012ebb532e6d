/*
 * Fills one page of guild join requests into a grid and reuses row objects across calls. Init
 * slices the shared request list by page, creates rows only when the pool is too small,
 * re-initialises pooled rows, hides the ones left over and asks the grid to reposition.
 */
using UnityEngine;
using System.Collections.Generic;

public class ApplicationListInit : MonoBehaviour {
    public static int onePageCount = 20;
    public UIGrid mGrid;
    public bool isCenter;
    public GameObject prefab;

    List<ApplicationPrefab> tmpList;

	void Start () {
	
	}

    public void Init(int currentPage,GuildApplication manager)
    {
        if (tmpList == null)
        {
            tmpList = new List<ApplicationPrefab>();
        }
        List<LeagueReq> mList = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueReqList;
        int commStartIndex = (currentPage - 1) * onePageCount;
        // Clamps the end to the list size: with 45 requests, page 2 spans indices 20 to 40 and
        // page 3 spans 40 to 45.
        int commEndIndex = (currentPage * onePageCount) > mList.Count ? mList.Count : commStartIndex + onePageCount;
        int k = 0;
        for (int i = commStartIndex; i < commEndIndex; i++)
        {
            if (tmpList.Count <= k)
            {
                GameObject go=NGUITools.AddChild(mGrid.gameObject, prefab);
                ApplicationPrefab comp = go.GetComponent<ApplicationPrefab>();
                comp.Init(mList[i]);
                tmpList.Add(comp);
            }
            else
            {
                tmpList[k].gameObject.SetActive(true);
                tmpList[k].Init(mList[i]);
            }
            k++;
        }

        for (int i = k; i < tmpList.Count; i++)
        {
            tmpList[i].gameObject.SetActive(false);
        }
        mGrid.repositionNow = true;
    }
}
