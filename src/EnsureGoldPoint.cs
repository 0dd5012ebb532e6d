/*
 * Confirmation panel for buying one or more gold exchanges. Init fills it for a number of
 * purchases starting after the current buy number and shows it by setting the panel alpha to 1.
 * Confirming sends the buy request if gold suffices, and quitting or tapping the background hides
 * the panel with alpha 0. The panel is only faded, never moved or deactivated.
 */
using UnityEngine;

public class EnsureGoldPoint : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel costCountLabel;
    public UILabel getCountLabel;
    public UISprite getTypeSprite;
    private int totalCostGold;
    private int buyCount;
    public GameObject ensureBtn;
    public GameObject quitBtn;
    public GameObject background;
    private GoldExchangeData exchangeData;
    private UIPanel mPanel;

    private void Awake()
    {
        mPanel = GetComponent<UIPanel>();
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(ensureBtn).onClick += EnsureUse;
        UIEventListener.Get(quitBtn).onClick += QuitUse;
        UIEventListener.Get(background).onClick += QuitUse;
    }

    public void Init(GoldExchangeData exchangeData, int count)
    {
        buyCount = count;
        mPanel.alpha = 1f;
        this.exchangeData = exchangeData;
        string desc = LabelDescManager.GetStr("EnsureGoldPoint_Init_titleStr");
        var exPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeProDic[exchangeData.tGoldExchangeProId];
        // An attribute id of 3 picks the first sprite and the default title; any other id uses the
        // other sprite and the exploit title.
        if (exPro.tUserAttrId == 3)
        {
            getTypeSprite.spriteName = "biaozi001";
        }
        else
        {
            getTypeSprite.spriteName = "biaozi03";
            desc = LabelDescManager.GetStr("EnsureGoldPoint_Init_titleStr_Exp");
        }
        titleLabel.text =string.Format(desc, "[D9D919]", count);
        getTypeSprite.MakePixelPerfect();
        int getCount = 0;
        totalCostGold = 0;
        // Sums the costs and gains of the tiers after the current buy number; with tBuyNum 2 and
        // count 3 it adds tiers 3, 4 and 5.
        for (int i = 1; i <= count; i++)
        {
            var numPro =
                Singleton<UserDataManager>.Instance.downLoadDataManager.mGoldExchangeNumProList.Find(
                    o => o.tGoldExchangeProId == exchangeData.tGoldExchangeProId && o.tBuyNum == exchangeData.tBuyNum + i);
            totalCostGold += numPro.tCostGold;
            getCount += numPro.goldExchangePro.GetNum(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV),
                                                      numPro.tBuyNum);
        }

        costCountLabel.text = "x" + totalCostGold;
        getCountLabel.text = "x" + getCount;
        Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumGoldExchange, exPro.tUserAttrId);
    }

    private void EnsureUse(GameObject sender)
    {
        // When gold is short, nothing is sent and the panel stays visible.
        if (GlobalModule.Instance.IsGoldEnough(totalCostGold))
        {
            Singleton<SendPacket>.Instance.GOLD_EXCHANGE_BUY(exchangeData.tGoldExchangeProId, buyCount);
            mPanel.alpha = 0f;
        }
    }

    private void QuitUse(GameObject sender)
    {
        mPanel.alpha = 0f;
    }
}
