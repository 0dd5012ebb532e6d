/*
 * Shows the daily discounted goods offer and handles its purchase. Init reads the offer from the
 * discount data manager and fills the price, purchase-count, reward and VIP labels. It also loads
 * the hero texture and restarts a once-a-second countdown to the daily refresh. A buy click is
 * checked against VIP level, remaining purchases and gold before a confirmation dialog opens, and
 * that dialog's callback sends the buy packet. While the object is enabled, the server's
 * DAILY_GOODS_DISCOUNT_BUY reply shows a success tip and runs Init again so the counts refresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using AppDataExample;
public class DailyDiscountManager : MonoBehaviour
{
    public UILabel vipLimitLab;
    public UILabel countDownLab;
    public UILabel nowPriceLab;
    public UILabel everPriceLab;
    public UILabel goodNumlab;
    public UILabel buyNumlab;
    public UILabel discountNamelab;
    public GameObject buyBtn;

    public UITexture heroTex;
    public RewardItem item;

    public void Init()
    {
        DailyGoodsDiscountPro tDailyGoodsDiscountPro = Singleton<UserDataManager>.Instance.mDailyDiscountDataManager.GetDailyGoodsDiscountPro();
        // A null offer leaves every label untouched and starts no countdown.
        if (tDailyGoodsDiscountPro == null)
        {
            return;
        }
        nowPriceLab.text = tDailyGoodsDiscountPro.tNowCostGold.ToString();
        everPriceLab.text = tDailyGoodsDiscountPro.tSrcCostGold.ToString();
        // Shown as purchases made today over the daily allowance, for example 1/3.
        buyNumlab.text = Singleton<UserDataManager>.Instance.mDailyDiscountDataManager.tDailyGoodsDiscountCount + "/" + tDailyGoodsDiscountPro.tDailyCanBuyNum.ToString();

        item.Init(tDailyGoodsDiscountPro.mRewardGoodPro);
        discountNamelab.text = tDailyGoodsDiscountPro.mRewardGoodPro.mCard.GetName();
        goodNumlab.text = tDailyGoodsDiscountPro.mRewardGoodPro.mRewardNum.ToString();

        string tTemp = tDailyGoodsDiscountPro.tVipLimit.ToString();
        // The VIP limit is inserted into a localized format string.
        vipLimitLab.text = string.Format(LabelDescManager.GetStr("DailyDiscount_VipLimit"), tTemp);

        // The texture is looked up under HeroTex in Resources by the offer's tShowImg name; the as
        // cast gives null if no Texture is loaded.
        heroTex.mainTexture = Resources.Load("HeroTex/" + tDailyGoodsDiscountPro.tShowImg, typeof(Texture)) as Texture;

        // Stopping by name first keeps repeated Init calls, from Start and from each purchase
        // reply, from running two countdown loops at once. Unity's string-based StopCoroutine only
        // stops coroutines started with the same string, so both calls use the name.
        StopCoroutine("TimeCountDown");
        StartCoroutine("TimeCountDown");
    }
    void Start()
    {
        // The += keeps any other click handlers already on the button.
        UIEventListener.Get(buyBtn).onClick += EnsureBuyClick;
        Init();
    }
    void OnEnable()
    {
        // Packets are handled only while enabled; the matching unsubscribe in OnDisable stops the
        // static event from calling a disabled panel.
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    void OnReceive(Opcodes aOpCodes)
    {
        switch (aOpCodes)
        {
            case Opcodes.DAILY_GOODS_DISCOUNT_BUY:
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("DailyDiscount_ShowTip_BuySuccess"));
                // Init rereads the purchase count so the x/y label includes the new purchase.
                Init();
                break;
        }
    }
    void EnsureBuyClick(GameObject aSender)
    {
        DailyGoodsDiscountPro tDailyGoodsDiscountPro = Singleton<UserDataManager>.Instance.mDailyDiscountDataManager.GetDailyGoodsDiscountPro();
        if (tDailyGoodsDiscountPro == null)
        {
            return;
        }
        int tNowPrice = tDailyGoodsDiscountPro.tNowCostGold;
        int tVipLimit = tDailyGoodsDiscountPro.tVipLimit;
        // The purchase is refused unless the VIP level is strictly above tVipLimit. For example, a
        // limit of 3 needs level 4 or more.
        if (Singleton<UserDataManager>.Instance.mVipDataManager.GetVipLv() <= tVipLimit)
        {
            string tTip = LabelDescManager.GetStr("DailyDiscount_ShowTip_VipNotConform");
            GlobalModule.Instance.ShowTextTips(tTip);
            return;
        }
        // Once today's purchases reach tDailyCanBuyNum, no more are allowed.
        if (Singleton<UserDataManager>.Instance.mDailyDiscountDataManager.tDailyGoodsDiscountCount >= tDailyGoodsDiscountPro.tDailyCanBuyNum)
        {
            string tTip = LabelDescManager.GetStr("DailyDiscount_ShowTip_BuyTimesNotEnough");
            GlobalModule.Instance.ShowTextTips(tTip);

            return;
        }
        // The confirmation opens only when there is enough gold. Its callback EnsureBuy sends the
        // purchase, but the tracking click packet is sent as soon as the dialog opens, whether or
        // not the player confirms.
        if (GlobalModule.Instance.IsGoldEnough(tNowPrice))
        {
            string str = string.Format(LabelDescManager.GetStr("DailyDiscount_ShowTip_EnsureBuy"), tNowPrice, tDailyGoodsDiscountPro.mRewardGoodPro.mRewardNum, tDailyGoodsDiscountPro.mRewardGoodPro.mCard.GetName());
            GlobalModule.Instance.ShowTips(str, EnsureBuy);
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumDailyGoodsDiscount,1);
        }
    }
    void EnsureBuy()
    {
        Singleton<SendPacket>.Instance.DAILY_GOODS_DISCOUNT_BUY();
    }
    void Update()
    {
  
    }
    IEnumerator TimeCountDown()
    {
        // The target is the stored daily refresh time plus two. GetFitureSyn's result for it
        // drives both the displayed text and the loop condition.
        int refreshTime = Singleton<UserDataManager>.Instance.mDailyRefreshManager.tDailyTimeRefresh + 2;
        int remainTime = TimeManager.GetFitureSyn(refreshTime);
        string timeString = TimeManager.GetTimeString(remainTime, LabelDescManager.GetStr("DailyDiscountManager_TimeCountDownTips"));

        // For LanguageEnumEnglishSanguo, the remaining time is formatted as HH:mm:ss and placed
        // into a different localized string.
        if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo)
        {
            timeString = string.Format(LabelDescManager.GetStr("DailyDiscountManager_TimeCountDownTips_New"), TimeManager.GetTimeString(remainTime, "HH:mm:ss"));
        }

        countDownLab.text = timeString;
        // While time remains, the coroutine waits one second and then restarts itself by name, so
        // each tick recomputes the remaining time from scratch. At zero or below it ends, and the
        // label keeps its last value.
        if (remainTime > 0)
        {
            yield return new WaitForSeconds(1f);
            StopCoroutine("TimeCountDown");
            StartCoroutine("TimeCountDown");
        }
    }
}
