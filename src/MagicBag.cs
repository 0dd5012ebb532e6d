/*
 * Lists the player's magic items as reusable rows in a scrollable grid, in one of two modes. In
 * Normal mode Start wires both close buttons, and Init lists GetAllMagicDataList(true) with an
 * owned/max count label. In Sthengthen mode Init lists GetAllMagicDataList(false) and skips worn
 * items. Init hides every cached row, then reactivates, renames and refills only the rows in the
 * current list, creating missing ones from the prefab. While the object is enabled, a
 * KIT_BAG_MAGIC_UPGRADE packet rebuilds the list; in Sthengthen mode the rebuild waits until the
 * strengthen effect has finished.
 */
using System.Collections.Generic;
using UnityEngine; 
public class MagicBag : MonoBehaviour
{
    public enum BagCondition
    {
        Normal = 0  ,
        Sthengthen = 1
    }

    /// <summary>
    /// Set on the object itself and read by Start, Init and OnReceive to choose the mode's
    /// behaviour.
    /// </summary>
    public BagCondition curCondition;

    public GameObject mQuitBagBtn;
    public UIGrid mBagGrid;
    public GameObject mMagicBagItem;
    private MagicDataManager mMagicDataManager;
    public GameObject mCloseBtn;
    /// <summary>
    /// Caches rows by tMagicId across Init calls. Entries are never removed; rows whose items are
    /// no longer listed just stay hidden.
    /// </summary>
    public Dictionary<int, MagicItemInBag> mMagicItemDic;
    private UIScrollView mScrollView;
    public UILabel mHaveMagicNum; 

    void Start()
    {
        switch (curCondition)
        {
            case BagCondition.Normal:
                UIEventListener.Get(mQuitBagBtn).onClick = Getclose;
                UIEventListener.Get(mCloseBtn).onClick = Getclose;
                 
                break;
            default:
              
                break;
        }
    }

    public void Init()
    {
        if (mMagicItemDic == null)
        {
            mMagicItemDic = new Dictionary<int, MagicItemInBag>();
        }

        if (mScrollView == null)
        {
            mScrollView = mBagGrid.GetComponentInParent<UIScrollView>();
        } 
        mMagicDataManager = Singleton<UserDataManager>.Instance.mMagicDataManager;
        //先隐藏 
        foreach (MagicItemInBag mMagicItemInBag in mMagicItemDic.Values)
        {
            // Hiding every row first means that items gone from the new list stay hidden, while
            // their rows remain available for reuse.
            mMagicItemInBag.gameObject.SetActive(false);
        }
        int nameIndex = 0;
        List<MagicData> magicDatas = new List<MagicData>();
        if (curCondition == BagCondition.Normal)
        {
            magicDatas = mMagicDataManager.GetAllMagicDataList(true);
            // The count is the size of the returned list, taken before entries with tMagicProId 0
            // are skipped below.
            mHaveMagicNum.text = LabelDescManager.GetStr("MagicBag_HaveMagicNum") + ":" + magicDatas.Count + "/" +
                                 Singleton<UserDataManager>.Instance.downLoadDataManager
                                     .GetIntBaseProValue(
                                         IntBaseProEnum.IntBaseProEnumMagicBagMaxNum);
        }
        else
        {
            magicDatas = mMagicDataManager.GetAllMagicDataList(false);
        }
        foreach (MagicData magicdata in magicDatas)
        {
            // Worn items (tIsWear not 0) are left out only in Sthengthen mode. Normal mode lists
            // them.
            if (magicdata.tIsWear != 0 && curCondition != BagCondition.Normal)
            {
                continue;
            }
             
            if (magicdata.tMagicProId == 0)
            {
                continue;
            }
            if (!mMagicItemDic.ContainsKey(magicdata.tMagicId))
            {
                GameObject go = Instantiate(mMagicBagItem) as GameObject;
                go.transform.parent = mBagGrid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = mMagicBagItem.transform.localScale;
                mMagicItemDic.Add(magicdata.tMagicId, go.GetComponent<MagicItemInBag>());
            }
            // Names are zero-padded to seven digits, such as 0000012, so that the grid's
            // Alphabetic sort keeps the list order. Without the padding, "10" would sort before
            // "2".
            mMagicItemDic[magicdata.tMagicId].name = nameIndex.ToString("0000000");
            nameIndex++;
            mMagicItemDic[magicdata.tMagicId].Init(magicdata); 
            mMagicItemDic[magicdata.tMagicId].gameObject.SetActive(true);
        }
        mBagGrid.sorting = UIGrid.Sorting.Alphabetic;
        // A coroutine cannot start on an inactive object. When the bag is hidden, OnEnable
        // repositions the grid instead once it is shown.
        if (gameObject.activeSelf)
        {
            StartCoroutine("ResetPositon");

        }


    }

    private System.Collections.IEnumerator ResetPositon()
    {
        // Waits one frame before repositioning and another before resetting the scroll view, so
        // the newly activated rows are laid out before the view measures them.
        yield return null;
        mBagGrid.repositionNow = true;
        yield return null;
        mScrollView.ResetPosition();
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means only a visible bag reacts to
        // packets.
        PacketManager.OnReceiveEvent += OnReceive;
        if (mScrollView == null)
        {
            mScrollView = mBagGrid.GetComponentInParent<UIScrollView>();
        }
        mBagGrid.repositionNow = true;
        mScrollView.ResetPosition();
    }

    private void OnDisable()
    {

        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(global::Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.KIT_BAG_MAGIC_UPGRADE:
                if (curCondition == BagCondition.Normal)
                {
                    Init();
                }
                else if (curCondition == BagCondition.Sthengthen)
                {
                    // In Sthengthen mode the effect plays first. Only its completion callback
                    // rebuilds the list and resets the strengthen panel with null.
                    MagicSthengthen mMagicSthengthen = GetComponent<MagicSthengthen>();
                    
                     
                    mMagicSthengthen.mMagicSthenthenEffect.gameObject.SetActive(true);
                    mMagicSthengthen.mMagicSthenthenEffect.Init(mMagicSthengthen, () =>
                    {
                        Init();
                        mMagicSthengthen.Init(null);

                    });
                      
                }
                break;

        }
    }


    private void Getclose(GameObject sender)
    {
        // Deactivating the bag also unsubscribes it from packets through OnDisable.
        gameObject.SetActive(false);
    }
}
