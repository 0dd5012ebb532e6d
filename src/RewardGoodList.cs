using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A grid of RewardItem made from itemPrefab, one per reward. Items are kept and reused; the ones
/// not needed are hidden. The list is read at once, so the caller may clear it afterwards.
/// </summary>
public class RewardGoodList : MonoBehaviour
{
    public UIGrid grid;
    public GameObject itemPrefab;

    private List<RewardItem> mItemList = new List<RewardItem>();

    public void Init(List<RewardGoodPro> rewardGoodProList)
    {
        for (int i = 0; i < rewardGoodProList.Count; i++)
        {
            if (i >= mItemList.Count)
            {
                mItemList.Add(NGUITools.AddChild(grid.gameObject, itemPrefab).GetComponent<RewardItem>());
            }
            mItemList[i].gameObject.SetActive(true);
            mItemList[i].Init(rewardGoodProList[i]);
        }
        for (int i = rewardGoodProList.Count; i < mItemList.Count; i++)
        {
            mItemList[i].gameObject.SetActive(false);
        }
        grid.repositionNow = true;
    }
}
