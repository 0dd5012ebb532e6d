/*
 * Shows a pooled list of players to rob, built from ArenaShowData by the public Init overloads,
 * which record the calling manager and set mType before the shared private Init. The refresh
 * button asks that manager for a new list, which comes back through Init; the close button only
 * hides the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RobingScript : MonoBehaviour
{
    public UIGrid grid;
    public GameObject prefab;
    public UILabel effectLab;
    public GameObject reFresh;
    public GameObject closeBtn;
    public UIScrollView scrollView;

    /// <summary>
    /// Item pool that grows as needed and is never shrunk; items beyond the current list are hidden
    /// rather than destroyed.
    /// </summary>
    List<RobPlayerItem> mRobPlayerItemList;
    RobManager mManager;
    MagicManager mMagicManager;
    public ManagerType mType = ManagerType.mManager;

    public enum ManagerType
    {
        mManager,
        mMagicManager
    }

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = ClosePanel;
        UIEventListener.Get(reFresh).onClick = ReFresh;
    }
    void Init(List<ArenaShowData> proList)
    {
        if (mRobPlayerItemList == null)
        {
            mRobPlayerItemList = new List<RobPlayerItem>();
        }

        int i = 0;
        foreach (var item in proList)
        {
            // Existing items are reused and reset to the origin; a new prefab instance is made
            // only when the list is longer than the pool.
            if (i < mRobPlayerItemList.Count)
            {
                mRobPlayerItemList[i].gameObject.SetActive(true);
                mRobPlayerItemList[i].gameObject.transform.localPosition = Vector3.zero;
                mRobPlayerItemList[i].Init(item, mType);
            }
            else
            {
                GameObject go = Instantiate(prefab) as GameObject;
                go.transform.parent = grid.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                // Names are zero-padded from the index, for example 7 becomes "0007".
                go.name = i.ToString("0000");
                RobPlayerItem item2 = go.GetComponent<RobPlayerItem>();
                item2.Init(item, mType);
                mRobPlayerItemList.Add(item2);
            }
            i++;
        }

        // With 3 entries and 5 pooled items, items 3 and 4 are hidden.
        for (int j = proList.Count; j < mRobPlayerItemList.Count; j++)
        {
            mRobPlayerItemList[j].gameObject.SetActive(false);
        }
        // The grid is laid out again and the scroll view reset so the list starts at its top.
        grid.repositionNow = true;
        scrollView.ResetPosition();

        // Also shows the troop's total battle effect from GetSumBattleEffect(true).
        effectLab.text = Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(true).ToString();
    }

    public void Init(List<ArenaShowData> proList,RobManager manager)
    {
        mManager = manager;
        mType = ManagerType.mManager;
        Init(proList);
    }

    /// <summary>
    /// Either overload keeps the manager field set by the other; ReFresh calls only the manager
    /// named by mType.
    /// </summary>
    public void Init(List<ArenaShowData> proList,MagicManager mMagicManager)
    {
        this.mMagicManager = mMagicManager;
        mType = ManagerType.mMagicManager;
        Init(proList);
    }

    void ReFresh(GameObject go)
    {
        // For mManager the list is requested again from the manager's instance with its
        // mHeroNameProId; for mMagicManager RefreshPluderList is called.
        if (mType == ManagerType.mManager && mManager != null) { mManager.instance.RobingEnter(mManager.instance.mHeroNameProId); }  
        if (mType == ManagerType.mMagicManager && mMagicManager != null) { mMagicManager.RefreshPluderList(); }  
    }

    void ClosePanel(GameObject go)
    {
        gameObject.SetActive(false);
    }

}
