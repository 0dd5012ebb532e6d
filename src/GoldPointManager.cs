/*
 * Runs the gold exchange window for silver or exploit. Init picks the exchange record and art for
 * the chosen type. InfoChange shows the price and gain of the next purchase and the remaining
 * purchase count. The use buttons open EnsureGoldPoint for one or several purchases. When a
 * GOLD_EXCHANGE_BUY reply arrives, the display is refreshed and each newly bought tier is added to
 * a scrolling history list, half a second apart.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GoldPointManager : MonoBehaviour
{
    public UISprite typeSprite;
    public UILabel nameLabel;
    private UISprite nameSprite;
    public UILabel canUsedTimeLabel;
    public UILabel desciptionLabel;
    public UILabel needGold;
    public UISprite getTypeSprite;
    public UILabel getNumLabel;
    public GameObject useBtn;
    public GameObject multiUseBtn;
    public GameObject closeBtn;
    public GameObject discountSprite;
    public GameObject closeBg;
    public UIPanel historyPanel;
    public EnsureGoldPoint ensureGoldPoint;
    private GoldExchangeData exchangeData;
    private UIScrollView scrollView;
    /// <summary>
    /// Holds the live history rows, oldest first; GetOnePoint keeps the queue at most 10 long by
    /// recycling rows.
    /// </summary>
    private Queue<GoldPointHistoryElem> historyQueue = new Queue<GoldPointHistoryElem>();
    public GameObject historyElemPrefab;
    public UIGrid historyGrid;
    private AttrType goldPointType;
    private GoldExchangeNumPro goldExchangeNumPro;
    /// <summary>
    /// The buy number already reflected in the history list; GetResult adds rows only for the tiers
    /// after it.
    /// </summary>
    private int lastBuyNum;

    private void Awake()
    {
        scrollView = historyPanel.GetComponent<UIScrollView>();
        nameSprite = nameLabel.transform.parent.GetComponent<UISprite>();
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(useBtn).onClick += EnsureGetOne;
        UIEventListener.Get(multiUseBtn).onClick += EnsureGetMulti;
        UIEventListener.Get(closeBtn).onClick += CLose;
        UIEventListener.Get(closeBg).onClick += CLose;
    }

    public void Init(AttrType goldPointType)
    {
        UIPanel panel = GetComponent<UIPanel>();
        // The window takes the next free depth, the history panel sits one above it and the
        // confirm panel one above that, so the confirm panel draws on top. The confirm panel
        // starts hidden through alpha 0.
        panel.depth = UIPanel.nextUnusedDepth;
        historyPanel.depth = panel.depth + 1;

        UIPanel ensurePanel = ensureGoldPoint.GetComponent<UIPanel>();
        ensurePanel.depth = historyPanel.depth + 1;
        ensurePanel.alpha = 0f;
        this.goldPointType = goldPointType;
        if (!Singleton<UserDataManager>.Instance.mGoldExchangeDataManager.mGoldExchangeDataDic.ContainsKey(
            (int)goldPointType))
        {
            // With no stored record, the type gets a fresh one with zero purchases, keyed by the
            // attribute type's int value.
            exchangeData = new GoldExchangeData();
            exchangeData.tBuyNum = 0;
            exchangeData.tGoldExchangeProId = (int) goldPointType;
        }
        else
        {
            exchangeData =
                Singleton<UserDataManager>.Instance.mGoldExchangeDataManager.mGoldExchangeDataDic[(int) goldPointType];
        }
        lastBuyNum = exchangeData.tBuyNum;
        // Silver uses the silver discount flag and art, and every other type uses the exploit flag
        // and art. The discount marker shows only when the flag equals 1.
        if (goldPointType == AttrType.ATTR_SILVER)
        {
            bool isDisCount =
                Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(
                    IntProEnum.INT_SILVER_DISCOUNT_IS_NEED_SHOW) == 1;
            discountSprite.SetActive(isDisCount);

            getTypeSprite.spriteName = "biaozi001";
            nameSprite.spriteName = "biaozi001";
            desciptionLabel.text = LabelDescManager.GetStr("GoldPointManager_Init_duihuan1");
            nameLabel.text = LabelDescManager.GetStr("GoldPointManager_Init_dianjin1");
        }
        else
        {
            bool isDisCount =
                Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(
                    IntProEnum.INT_EXPLOIT_DISCOUNT_IS_NEED_SHOW) == 1;
            discountSprite.SetActive(isDisCount);

            getTypeSprite.spriteName = "biaozi03";
            nameSprite.spriteName = "biaozi03";
            desciptionLabel.text = LabelDescManager.GetStr("GoldPointManager_Init_duihuan2");
            nameLabel.text = LabelDescManager.GetStr("GoldPointManager_Init_diangong2");
        }
        getTypeSprite.MakePixelPerfect();
        nameSprite.MakePixelPerfect();
        InfoChange();
    }

    private void InfoChange()
    {
        // Looks up the next tier, tBuyNum + 1. If none exists, for example when every tier is
        // bought, it falls back to the current tier so the price label still has a value.
        goldExchangeNumPro =
            Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeNumProList.Find(
                o => o.tGoldExchangeProId == (int)goldPointType && o.tBuyNum == exchangeData.tBuyNum + 1);
        if (goldExchangeNumPro == null)
        {
            goldExchangeNumPro =
                Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeNumProList.Find(
                    o => o.tGoldExchangeProId == (int)goldPointType && o.tBuyNum == exchangeData.tBuyNum);
        }
        needGold.text = goldExchangeNumPro.tCostGold.ToString();
        // The gain is computed for buy number tBuyNum + 1 at the player's current level.
        getNumLabel.text = goldExchangeNumPro.goldExchangePro.GetNum(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV),
                                                                     exchangeData.tBuyNum + 1).ToString();
        int vipLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
        // Only tiers whose VIP requirement the player meets are counted; with 10 such tiers and
        // tBuyNum 4, the label gets 6 and 10.
        var list = Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeNumProList.FindAll(
                o => o.tGoldExchangeProId == (int)goldPointType && o.tNeedVipLv <= vipLv);
        canUsedTimeLabel.text = string.Format(LabelDescManager.GetStr("GoldPointManager_InfoChange_canUsedTimeLabel"), list.Count-exchangeData.tBuyNum, list.Count);
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            // The refresh runs first, then GetResult adds history rows for the tiers from
            // lastBuyNum + 1 up to the current tBuyNum.
            case Opcodes.GOLD_EXCHANGE_BUY:
                InfoChange();
                StartCoroutine(GetResult());
                break;
        }
    }

    private void EnsureGetOne(GameObject sender)
    {
        int vipLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
        var list = Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeNumProList.FindAll(
                o => o.tGoldExchangeProId == (int)goldPointType && o.tNeedVipLv <= vipLv);
        // No confirmation opens once the bought count reaches or passes the VIP-allowed tier
        // count.
        if (list.Count - exchangeData.tBuyNum <= 0)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GoldPointManager_EnsureGetOne_ShowTextTips"));
            return;
        }    
        ensureGoldPoint.Init(exchangeData, 1);
    }

    private void EnsureGetMulti(GameObject sender)
    {
        int vipLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
        var list = Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeNumProList.FindAll(
                o => o.tGoldExchangeProId == (int)goldPointType && o.tNeedVipLv <= vipLv);
        if (list.Count - exchangeData.tBuyNum <= 0)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GoldPointManager_EnsureGetOne_ShowTextTips"));
            return;
        }    
        goldExchangeNumPro =
            Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeNumProList.Find(
                o => o.tGoldExchangeProId == (int)goldPointType && o.tBuyNum == exchangeData.tBuyNum + 1);
        // Counts the VIP-allowed tiers, from the next one on, that cost the same as the next one.
        // With tiers 5 to 7 at 20 gold and tier 8 at 40, buying from tier 5 gives 3.
        var nums = Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeNumProList.FindAll(o=>o.tGoldExchangeProId==exchangeData.tGoldExchangeProId&&o.tNeedVipLv <= Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV)&&o.tCostGold==goldExchangeNumPro.tCostGold&&o.tBuyNum>=goldExchangeNumPro.tBuyNum);
        ensureGoldPoint.Init(exchangeData, nums.Count);
    }

    IEnumerator GetResult()
    {
        // With lastBuyNum 3 and tBuyNum 6, this adds rows for tiers 4, 5 and 6 half a second
        // apart, then records 6 as shown.
        for (int i = lastBuyNum + 1; i <= exchangeData.tBuyNum; i++)
        {
            var tmp = Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeNumProList.Find(
                o => o.tGoldExchangeProId == (int) goldPointType && o.tBuyNum == i);

            GetOnePoint(tmp);
            yield return new WaitForSeconds(0.5f);
        }
        lastBuyNum = exchangeData.tBuyNum;
    }

    void GetOnePoint(GoldExchangeNumPro numPro)
    {
        GoldPointHistoryElem tmp;
        // While there are fewer than 10 rows, a new one is instantiated under the grid. After
        // that, the oldest row is taken from the queue head, refilled and requeued as the newest.
        if (historyQueue.Count < 10)
        {
            var obj = NGUITools.AddChild(historyGrid.gameObject, historyElemPrefab);

            tmp = obj.GetComponent<GoldPointHistoryElem>();
        }
        else
        {
            tmp = historyQueue.Dequeue();
        }
        tmp.Init(numPro, exchangeData);
        // The zero-padded seven-digit name, such as 0000012 for tier 12, makes name order match
        // buy order.
        tmp.name = numPro.tBuyNum.ToString("0000000");
        historyQueue.Enqueue(tmp);
        historyGrid.Reposition();
        // Scrolling starts only once more than 3 rows exist.
        if (historyQueue.Count > 3)
        {
            StartCoroutine(SpringPos(tmp.gameObject));
        }
    }

    IEnumerator SpringPos(GameObject obj)
    {
        // Waits one frame so the repositioned row has its final position before it is measured.
        yield return null;
        GameObject go = historyPanel.cachedGameObject;
        Vector3[] corners = historyPanel.worldCorners;
        Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
        // The target point is the horizontal centre, one third of the way up from the bottom
        // corner to the top. The row's offset from that point, in panel space, becomes the amount
        // to scroll.
        panelCenter = new Vector3((corners[0].x + corners[2].x) * 0.5f, (2f * corners[0].y / 3f + corners[2].y / 3f));
        Vector3 cp = (historyPanel.transform.InverseTransformPoint(obj.transform.position));
        Vector3 cc = (historyPanel.transform.InverseTransformPoint(panelCenter));
        Vector3 localOffset = cp - cc;

        // SpringPanel moves the panel back by that offset with strength 7, bringing the row to the
        // target point.
        SpringPanel.Begin(go, historyPanel.transform.localPosition - localOffset, 7f);
    }



    void OnEnable()
    {
        // Packet replies are handled only while the window is enabled.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void CLose(GameObject sender)
    {
        PopViewManager.CloseSecondPopPanel(gameObject);
    }
}
