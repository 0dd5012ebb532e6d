using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Prestige shop of the arena (Lobby/HonorPop). The goods of the prestige shop table (rows marked to
/// show) are grouped into top categories (tShowType) and subcategories (tShowType2); one category
/// button per top category, one subcategory button per subcategory plus "all", and the goods of the
/// chosen pair. Buying goes through HonorGoodsBtn.
/// </summary>
public class NewHonorManager : MonoBehaviour
{
    public GameObject closeBtn;
    public UILabel prestigeLabel;
    public UIGrid typeGrid;
    public GameObject typeBtnPrefab;
    public UIGrid type2Grid;
    public GameObject type2BtnPrefab;
    public UIGrid goodsGrid;
    public GameObject goodsPrefab;

    /// <summary>
    /// Subcategory value meaning every subcategory of the top category.
    /// </summary>
    [HideInInspector]
    public int mAllShowType2 = 0;
    [HideInInspector]
    public PrestigeShowTypePro mCurPrestigeShowTypePro;

    private List<PrestigeShowTypePro> showTypeList;
    private List<HonorShowTypeBtn> typeBtnList = new List<HonorShowTypeBtn>();

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Shown again from the arena menu: builds the categories the first time, refreshes the prestige
    /// and selects the first category with all its goods.
    /// </summary>
    public void Change()
    {
        if (showTypeList == null)
        {
            InitShowType();
        }
        ShowPrestige();
        if (showTypeList.Count > 0)
        {
            SetCurShowType(showTypeList[0], mAllShowType2);
        }
    }

    public void SetCurShowType(PrestigeShowTypePro showTypePro, int showType2)
    {
        mCurPrestigeShowTypePro = showTypePro;
        foreach (HonorShowTypeBtn btn in typeBtnList)
        {
            if (btn.mPrestigeShowTypePro == showTypePro)
            {
                btn.Show();
            }
            else
            {
                btn.Hide();
            }
        }

        ClearGrid(type2Grid);
        NGUITools.AddChild(type2Grid.gameObject, type2BtnPrefab).GetComponent<HonorSelectShowType2>().InitAll(this);
        foreach (PrestigeShowType2Pro type2Pro in showTypePro.mPrestigeShowType2ProDic.Values)
        {
            NGUITools.AddChild(type2Grid.gameObject, type2BtnPrefab).GetComponent<HonorSelectShowType2>().Init(type2Pro, this);
        }
        type2Grid.repositionNow = true;

        ClearGrid(goodsGrid);
        foreach (PrestigeShowType2Pro type2Pro in showTypePro.mPrestigeShowType2ProDic.Values)
        {
            if (showType2 != mAllShowType2 && type2Pro.mShowType2 != showType2)
            {
                continue;
            }
            foreach (PrestigeShopPro shopPro in type2Pro.mPreStigeShopProList)
            {
                NGUITools.AddChild(goodsGrid.gameObject, goodsPrefab).GetComponent<HonorGoodsBtn>().Init(shopPro);
            }
        }
        goodsGrid.repositionNow = true;
    }

    /// <summary>
    /// Groups the shown rows in table order and makes one button per top category.
    /// </summary>
    void InitShowType()
    {
        showTypeList = new List<PrestigeShowTypePro>();
        Dictionary<int, PrestigeShowTypePro> typeDic = new Dictionary<int, PrestigeShowTypePro>();
        foreach (PrestigeShopPro shopPro in Singleton<UserDataManager>.Instance.downLoadDataManager.mPrestigeShopProList)
        {
            if (shopPro.tIsNeedShow != 1)
            {
                continue;
            }
            PrestigeShowTypePro typePro;
            if (!typeDic.TryGetValue(shopPro.tShowType, out typePro))
            {
                typePro = new PrestigeShowTypePro();
                typePro.mShowType = shopPro.tShowType;
                typePro.mName = shopPro.tShowTypeName;
                typeDic[shopPro.tShowType] = typePro;
                showTypeList.Add(typePro);
            }
            PrestigeShowType2Pro type2Pro;
            if (!typePro.mPrestigeShowType2ProDic.TryGetValue(shopPro.tShowType2, out type2Pro))
            {
                type2Pro = new PrestigeShowType2Pro();
                type2Pro.mShowType2 = shopPro.tShowType2;
                type2Pro.mName = shopPro.tShowType2Name;
                typePro.mPrestigeShowType2ProDic[shopPro.tShowType2] = type2Pro;
            }
            type2Pro.mPreStigeShopProList.Add(shopPro);
        }
        foreach (PrestigeShowTypePro typePro in showTypeList)
        {
            HonorShowTypeBtn btn = NGUITools.AddChild(typeGrid.gameObject, typeBtnPrefab).GetComponent<HonorShowTypeBtn>();
            btn.Init(this, typePro);
            typeBtnList.Add(btn);
        }
        typeGrid.repositionNow = true;
    }

    void ShowPrestige()
    {
        prestigeLabel.text = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PRESTIGE).ToString();
    }

    /// <summary>
    /// Children are destroyed at the end of the frame, so they are detached first to leave the grid
    /// to the new ones at once.
    /// </summary>
    void ClearGrid(UIGrid grid)
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in grid.transform)
        {
            children.Add(child);
        }
        foreach (Transform child in children)
        {
            child.parent = null;
            Destroy(child.gameObject);
        }
    }

    void OnReceive(Opcodes opCode)
    {
        if (opCode == Opcodes.PRESTIGE_SHOP_BUY)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("NewHonorManager_OnReceive_ShowTextTips"));
            ShowPrestige();
        }
    }
}
