/*
 * Displays one exchange offer: the goods it costs on the left with owned counts, the goods it
 * gives on the right, and how many of today's exchanges remain. A confirmation is shown before the
 * exchange request is sent.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GoodsExchangeList : MonoBehaviour {

    public GameObject exchangeBtn;
    public UILabel buyNumLab;
    public GoodsExchangeItem[] liftGoods;
    public GoodsExchangeItem[] rightGoods;
    private int count = 0;
    private GoodsExchangePro mGoodsExchangePro;

    public void Init(GoodsExchangePro mGoodsExchangePro)
    {
        count = 0;
        // Today's use count is 0 when the offer has no entry; with a limit of 5 and 2 uses, the
        // label ends in 3/5.
        var todayDataDic = Singleton<UserDataManager>.Instance.mGoodsExchangeDataManager.mGoodsTodayExchangeDataDic;
        if (todayDataDic.ContainsKey(mGoodsExchangePro.tId))
        {
            count = todayDataDic[mGoodsExchangePro.tId].tNum;
        }

        buyNumLab.text = LabelDescManager.GetStr("RobManager_InitGrid_robChance") + (mGoodsExchangePro.texchangeLimit-count).ToString() + "/" + mGoodsExchangePro.texchangeLimit.ToString();
        InitGoods(mGoodsExchangePro.mCostOfferPro.rewardGoodProList, liftGoods, true);
        InitGoods(mGoodsExchangePro.mRuleRewardPro.mRewardGoodProList, rightGoods, false);
        this.mGoodsExchangePro = mGoodsExchangePro;
    }

    /// <summary>
    /// Fills the slots in order and hides the slots beyond the list length; goods beyond the slot
    /// count are not shown.
    /// </summary>
    void InitGoods(List<RewardGoodPro> rewardGoodProList, GoodsExchangeItem[] goodsItems, bool isLift)
    {
        for (int i = 0; i < goodsItems.Length; i++)
        {
            if (i < rewardGoodProList.Count)
            {
                if (isLift)
                {
                    goodsItems[i].Init(rewardGoodProList[i], isLift);
                }
                else
                {
                    goodsItems[i].Init(rewardGoodProList[i]);
                }
                goodsItems[i].gameObject.SetActive(true);
            }
            else 
            {
                goodsItems[i].gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {
        UIEventListener.Get(exchangeBtn).onClick += EnsureBuyClick;
        // The button state is set only here, from the count stored by Init; later Init calls do
        // not change it.
        if (mGoodsExchangePro.texchangeLimit > count)
        {
            exchangeBtn.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            exchangeBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }

    void EnsureBuyClick(GameObject go)
    {
        int tmpCount = 0;
        // The limit is checked again from current data at click time. Only then is the
        // confirmation shown, with EnsureBuy as its callback.
        if (Singleton<UserDataManager>.Instance.mGoodsExchangeDataManager.mGoodsTodayExchangeDataDic.ContainsKey(mGoodsExchangePro.tId))
        {
            tmpCount = Singleton<UserDataManager>.Instance.mGoodsExchangeDataManager.mGoodsTodayExchangeDataDic[mGoodsExchangePro.tId].tNum;
        }
        if (mGoodsExchangePro.texchangeLimit > tmpCount)
        {

            string str = LabelDescManager.GetStr("GoodExchange_EnsureExchange");
            GlobalModule.Instance.ShowTips(str, EnsureBuy);
        }
        else 
        {
            string str = LabelDescManager.GetStr("GoodExchange_ExchangeTmesLimit");
            GlobalModule.Instance.ShowTextTips(str);
        }
    }

    void EnsureBuy()
    {
        Singleton<SendPacket>.Instance.FORGING_STONE_GOODS_EXCHANGE(mGoodsExchangePro.tId);
    }

	// Update is called once per frame
	void Update () {

	}
}
