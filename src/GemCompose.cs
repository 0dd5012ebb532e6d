/*
 * Runs the gem composition screen. The bag grid lists owned gems through a pool of reused GemIcon
 * objects. The select grid holds GemSelect entries for one gem type, and GemCompose_Des.center is
 * the control that centers one of them. Compose sends the id of the gem one level below the
 * centered entry. The static instance lets GemIcon rebuild the selector from a bag click. Compose
 * and shop replies arrive through PacketManager while the screen is enabled and trigger a redraw
 * of the bag and description.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GemCompose : MonoBehaviour {

    public UIGrid selectGrid;
    public GameObject selectPrefab ;

    public UIGrid bagGrid;
    public GameObject IconPrefab ;
    /// <summary>
    /// Bag icons are kept across redraws; InitBag reuses them by index and only creates new ones
    /// when more gems exist than pooled objects.
    /// </summary>
    private List<GameObject> mBagItemPool = new List<GameObject>();

    public GemCompose_Des ComposeDes;

    /// <summary>
    /// Set in Start only when empty, and cleared in OnDestroy and Close.
    /// </summary>
    public static GemCompose instance;

    public GameObject back;
    public GameObject btn;

    public BagManager mBagManager;

    void OnDestroy()
    {
        instance = null;
    }

    void Start()
    {

        if (instance == null)
        {
            instance = this;
        }

        UIEventListener.Get(back).onClick = Close;
        UIEventListener.Get(btn).onClick = Compose;

		InitBag ();
	
        List<GemPro> mGemProList_static = new List<GemPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
    }

    /// <summary>
    /// The centered entry is the target level, so the request carries the id of the same type one
    /// level lower. For example, centered level 3 sends the level-2 gem's id. When no lower level
    /// exists nothing is sent.
    /// </summary>
    void Compose(GameObject go)
    {
        if (ComposeDes.center.centeredObject == null)
        {
			return;
		}

        GemSelect select = ComposeDes.center.centeredObject.GetComponent<GemSelect>();
		if( select == null)
        {
			return;
		}
        
        List<GemPro> mGemProList_static = new List<GemPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
        GemPro pro = mGemProList_static.Find(delegate(GemPro a) { return a.tGemTypeId == select.pro.tGemTypeId && a.tLevel == select.pro.tLevel - 1; });

        if (pro == null)
        {
            return;
        }

        Singleton<SendPacket>.Instance.KIT_BAG_GEM_COMPOSE(pro.GetId());
    }

    /// <summary>
    /// Closing also reactivates the bag and hero views when they still exist.
    /// </summary>
    void Close(GameObject go)
    {
        instance = null;
        PopViewManager.ClosePopPanel(gameObject);

        if (BagManager.instance != null)
        {
            BagManager.instance.gameObject.SetActive(true);
        }
        if (HeroShowManger.instance != null)
        {
            HeroShowManger.instance.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// A null gem falls back to the second entry of the gem table and logs an error. Otherwise the
    /// selector is built around the next level up when one exists. Centering uses the original
    /// gem's level.
    /// </summary>
    public void InitSelect(GemPro data)
    {
        List<GemPro> mGemProList_static = new List<GemPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
        GemPro pro = null;
        if (data == null)
        {
            data = mGemProList_static[1];
			Debuger.LogError("select is null");
        }
        else 
        {
            pro = mGemProList_static.Find(delegate(GemPro o) { return o.tGemTypeId == data.tGemTypeId && o.tLevel == data.tLevel + 1; });
        }


        Init(pro == null ? data : pro);
        ComposeDes.Init(pro == null ? data : pro);

        StartCoroutine(Fresh(data));
    }

    /// <summary>
    /// Waits a frame so the grid has its new children before recentering. It then centers on the
    /// child at index level-1, clamped to the last child. Example: a level-2 gem builds entries for
    /// levels 2, 3 and 4, and index 1 is the level-3 entry, the result of composing it.
    /// </summary>
    IEnumerator Fresh(GemPro mGemPro)
    {
        yield return null;

        ComposeDes.center.Recenter();
        Transform ts = instance.ComposeDes.center.transform.GetChild(Mathf.Min(mGemPro.tLevel - 1, instance.ComposeDes.center.transform.childCount - 1));
        ComposeDes.center.CenterOn(ts);
    }


    /// <summary>
    /// Rebuilds the selector with every level of the gem's type up to one above it, sorted
    /// ascending. Level 1 is left out because nothing composes into it, so the first child is level
    /// 2, which gets the highlight.
    /// </summary>
    public void Init(GemPro data)
    {
        foreach (Transform ts in selectGrid.transform)
        {
            Destroy(ts.gameObject);
        }

        List<GemPro> mGemProList = new List<GemPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);

        mGemProList = mGemProList.FindAll(delegate(GemPro a) { return a.tGemTypeId == data.tGemTypeId && a.tLevel <= data.tLevel + 1; });

        mGemProList.Sort(delegate(GemPro a, GemPro b)
        {
            return a.tLevel.CompareTo(b.tLevel);
        });

        foreach (GemPro pro in mGemProList)
        {
            if (pro.tLevel == 1)
            {
                continue;
            }

            GameObject select = NGUITools.AddChild(selectGrid.gameObject, selectPrefab);
            select.GetComponent<GemSelect>().Init(pro);
            if (pro.tLevel == 2)
            {
                ComposeDes.center.Recenter();
                select.GetComponent<GemSelect>().JinBian.gameObject.SetActive(true);
            }
        }
        selectGrid.GetComponent<UIGrid>().repositionNow = true;

        selectGrid.transform.GetChild(0).GetComponent<GemSelect>().JinBian.gameObject.SetActive(true);
    }


    /// <summary>
    /// Hides every pooled icon first, so icons past the current gem count stay hidden. Then gems
    /// sorted by tId are written into pool slots in order.
    /// </summary>
    public void InitBag()
    {
        List<GemData> mDataList = new List<GemData>(Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.Values);
        mDataList.Sort(delegate(GemData a, GemData b) { return a.mGemPro.tId.CompareTo(b.mGemPro.tId); });

        int index = 0;
        foreach (GameObject go in mBagItemPool)
        {
            go.SetActive(false);
        }

        foreach (GemData item in mDataList)
        {           
            if (index >= mBagItemPool.Count)
	        {
                GameObject go = NGUITools.AddChild(bagGrid.gameObject, IconPrefab);
                mBagItemPool.Add(go);
                go.GetComponent<GemIcon>().Init(item);
	        }
            else
            {
                GameObject go = mBagItemPool[index];
                go.transform.SetParent(bagGrid.transform, false);
                go.SetActive(true);
                go.GetComponent<GemIcon>().Init(item);
            }

            ++index;
        }

        bagGrid.GetComponent<UIGrid>().repositionNow = true;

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
    /// After a compose reply the bag is redrawn and the description is recomputed for the centered
    /// entry. A success popup then shows GemAfterPro, which GemCompose_Des.GemInit sets. The shared
    /// BagManager is refreshed as well.
    /// </summary>
    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.KIT_BAG_GEM_COMPOSE:
                InitBag();
                ComposeDes.Init(ComposeDes.center.centeredObject.GetComponent<GemSelect>().pro);
                GameObject go = PopViewManager.CreatePopPanel("Lobby/GemComposeSuccess");
                go.GetComponent<GemComposeSuccess>().Init(ComposeDes.GemAfterPro);
                RefreshBag();
                break;
            case Opcodes.SHOP_QUICK_BUY:
                RefreshBag();
                InitBag();
                ComposeDes.Init(ComposeDes.center.centeredObject.GetComponent<GemSelect>().pro);
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("RuneGame_RunesBuy"));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// mBagManager may be unassigned, in which case the shared bag is not refreshed.
    /// </summary>
    private void RefreshBag()
    {
        if (null == mBagManager)
        {
            return;
        }
        mBagManager.RefeshBag();
        mBagManager.RefreshBagNum();
    }


}
