/*
 * Describes the composition for the entry centered in the selector. It shows the target gem and,
 * from the gem one level lower (beforeData), the required gem count and scroll item against what
 * the bag holds. It also offers quick-buy buttons for both inputs. Finish reruns Init whenever
 * centering ends, so the pane follows the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemCompose_Des : MonoBehaviour {

    public UISprite GemAfter;
    public UILabel GemAfterLv;
    public UILabel GemAfterName;
    public UILabel GemAfterDes;

    public GemPro GemAfterPro;
    public GameObject maxLvTips;

    public UISprite GemBefore;
    public UILabel GemBeforeNum;
    public UILabel GemBeforeLv;
    public UILabel GemBeforeName;


    public UISprite ReelBefore;
    public UILabel ReelBeforeNum;
    public UILabel ReelBeforeLv;
    public UILabel ReelBeforeName;


    public GameObject buyGemBtn;
    public GameObject drawingBtn;

    public UICenterOnChild center;

    /// <summary>
    /// Last gem passed to Init; Refesh redraws from it.
    /// </summary>
    private GemPro gemData;
    /// <summary>
    /// The gem one level below the target. GemInit sets it, and both quick-buy handlers look up
    /// their goods by it.
    /// </summary>
    private GemPro beforeData;

    void Start()
    {
        center.onFinished += Finish;
        UIEventListener.Get(buyGemBtn).onClick = QuickBuyGem;
        UIEventListener.Get(drawingBtn).onClick = QuickBuyDraing;
    }

    /// <summary>
    /// Runs after centering completes; re-renders for the centered GemSelect and moves the
    /// highlight to it.
    /// </summary>
    public void Finish()
    {
        if (center.centeredObject != null)
        { 
        	Init(center.centeredObject.GetComponent<GemSelect>().pro); 
        	CenterLight();
        }
    }

    /// <summary>
    /// Clears the highlight on every selector child, then lights only the centered one.
    /// </summary>
    void CenterLight()
    {
        foreach (Transform ts in center.transform)
        {
            ts.GetComponent<GemSelect>().JinBian.gameObject.SetActive(false);
        }

        center.centeredObject.GetComponent<GemSelect>().JinBian.gameObject.SetActive(true);
    }

    /// <summary>
    /// A null gem hides the pane and shows the max-level tip; GemInit is skipped for null.
    /// </summary>
    public void Init(GemPro data)
    {
        if (data == null)
        {
            gameObject.SetActive(false);
            maxLvTips.gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(true);
            maxLvTips.gameObject.SetActive(false);
        }
        gemData = data;
        if (data != null)
            GemInit(data);
    }

    public void Refesh()
    {
        GemInit(gemData);
    }

    /// <summary>
    /// Items in the selector start at level 2, so the centered target normally has a lower level to
    /// read costs from. Owned counts default to 0 when the bag has no entry and are shown red when
    /// short. For example, holding 2 of a cost of 3 shows "[FF0000]2[-]/3".
    /// </summary>
    private void GemInit(GemPro data)
    {
        KitBagAtlasManager.Instance.SetSprite(GemAfter, data.GetImg());
        GemAfter.spriteName = data.GetImg();
        GemAfterLv.text = "LV." + data.tLevel;
        // On the isHG platform the target's name is left blank.
        if (GlobalModule.Instance.mPlatDataManager.isHG())
        {
            GemAfterName.text = string.Empty;
    
        }
        else
        {
            GemAfterName.text = data.GetName();
        }
        GemAfterDes.text = data.GetDesc();
        GemAfterPro = data;

        List<GemPro> mGemProList = new List<GemPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
        List<GemData> mBagGemDataList = new List<GemData>(Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.Values);

        beforeData = mGemProList.Find(delegate(GemPro a) { return a.tGemTypeId == data.tGemTypeId && a.tLevel == data.tLevel - 1; });

        KitBagAtlasManager.Instance.SetSprite(GemBefore, beforeData.GetImg());
        GemBefore.spriteName = beforeData.GetImg();

        GemData gemdata = mBagGemDataList.Find(delegate(GemData a) { return a.mGemPro.GetId() == beforeData.GetId(); });

        if ((gemdata != null ? gemdata.mNum : 0) >= beforeData.tTurnCostGemNum)
        {
            GemBeforeNum.text = (gemdata != null ? gemdata.mNum : 0) + "/" + beforeData.tTurnCostGemNum;
        }
        else
        {
            GemBeforeNum.text = "[FF0000]" + (gemdata != null ? gemdata.mNum : 0) + "[-]/" + beforeData.tTurnCostGemNum;
        }

        GemBeforeLv.text = "LV." + beforeData.tLevel;
        GemBeforeName.text = beforeData.GetName();

        KitBagAtlasManager.Instance.SetSprite(ReelBefore, beforeData.tTurnCostItem.GetImg());
        ReelBefore.spriteName = beforeData.tTurnCostItem.GetImg();

        List<ItemData> tItemDateList = new List<ItemData>(Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList.Values);

        ItemData item = tItemDateList.Find(delegate(ItemData a) { return a.mItemPro.GetId() == beforeData.tTurnCostItem.GetId(); });

        if ((item != null ? item.tNum : 0) >= beforeData.tTurnCostNum)
        {
            ReelBeforeNum.text = (item != null ? item.tNum : 0) + "/" + beforeData.tTurnCostNum;
        }
        else
        {
            ReelBeforeNum.text = "[FF0000]" + (item != null ? item.tNum : 0) + "[-]/" + beforeData.tTurnCostNum;
        }

        // Shows beforeData's level plus one, which is the target's level.
        ReelBeforeLv.text = "LV." + (beforeData.tLevel + 1);
        ReelBeforeName.text = beforeData.tTurnCostItem.GetName();

    }

	/// <summary>
	/// Opens the buy dialog for the lower-level gem only when a quick-buy entry with a reward
	/// exists; otherwise nothing happens.
	/// </summary>
	private void QuickBuyGem (GameObject sender)
	{
        QuickBuyPro QuickBuyPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mQuickBuyProList.Find(delegate(QuickBuyPro o) { return o.tGoodsId == beforeData.GetId(); });
        if (QuickBuyPro != null && QuickBuyPro.mRewardGoodPro != null)
        {
            GameObject go = PopViewManager.CreatePopPanel("Lobby/BuyEnsurePanel");
            go.GetComponent<BuyManager>().Init(QuickBuyPro);
        }

	}
	
	/// <summary>
	/// Same lookup for the scroll item, but a missing entry shows a tip instead.
	/// </summary>
	private void QuickBuyDraing(GameObject sender)
	{
        QuickBuyPro QuickBuyPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mQuickBuyProList.Find(delegate(QuickBuyPro o) { return o.tGoodsId == beforeData.tTurnCostItem.GetId(); });
        if (QuickBuyPro != null && QuickBuyPro.mRewardGoodPro != null)
        {
            GameObject go = PopViewManager.CreatePopPanel("Lobby/BuyEnsurePanel");
            go.GetComponent<BuyManager>().Init(QuickBuyPro);
        }
        else 
        { 
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GemCompossQuicklyBuyTips")); 
		}
	}
}
