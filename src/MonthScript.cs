/*
 * Shows the month-card panel. Init fills in the description, the amount of gold that can be
 * claimed, the remaining days, the gold split and the button state from UserDataManager. Init also
 * caches the card status that GetBuy later uses to decide between buying and claiming. Packet
 * events are handled only while the object is enabled, and both the init and reward responses
 * refresh the panel through Init. When the direct-buying flag is 1, both the buy and add buttons
 * open the parent recharge view; otherwise they ask for confirmation and then call EnsureBuy.
 */
using UnityEngine;
using XmlConfig;


public class MonthScript : MonoBehaviour 
{
    public UILabel descLab;
    public UITexture heroTexture;
    public UILabel pNumLab;
    public UILabel timeLabel;

    public GameObject addBtn;
    public GameObject buyBtn;
    public UILabel buyBtnLab;
    public GameObject tipsPanel;
    public GameObject tipsBtn;
    public GameObject shan;
    public GameObject myGoldObj;
    public GameObject sysGoldObj;
    public RechargeManager parent;
    public UILabel myGold;
    public UILabel sysGold;

    MonthCardStatusEnum isGetReward;

    void Start()
    {
        UIEventListener.Get(tipsBtn).onClick = CloseTips;
        UIEventListener.Get(addBtn).onClick = GetAddBtn;
        UIEventListener.Get(buyBtn).onClick = GetBuy;
    }

    void OnEnable()
    {
        // This is paired with the removal in OnDisable, so a disabled panel ignores packets and
        // re-enabling it does not add a second handler.
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    void OnReceive(Opcodes opcode)
    {
        switch (opcode)
        {
            case Opcodes.MONTH_CARD_INIT:
                Init();
                AudioManager.Instance.PlayAudio(1024);
                break;
            case Opcodes.MONTH_CARD_GET_REWARD:
                // The reward response refreshes the panel first, so the button changes to its
                // claimed state before the tips panel appears.
                Init();
                tipsPanel.SetActive(true);
                AudioManager.Instance.PlayAudio(1024);
                break;
        }
    }

    public void Init()
    {
        // 描述
        string SItemStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_PAY_MONTH_CARD_COST).ToString();
        string AItemStr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_MONTH_CARD_ADD_GOLD).ToString();
        // The localized format receives the card cost as {0} and the added gold as {1}.
        descLab.text = string.Format(LabelDescManager.GetStr("MonthCardDataManager_GetMonthPriceStr_Monthcard"), SItemStr, AItemStr);

        // 可领灵玉数
        pNumLab.text = "X" + Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetCanGetGold().ToString();
 

        // 剩余天数
        timeLabel.text = string.Format(LabelDescManager.GetStr("MonthScript_Validity"), Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetRemainDay());

        // A flag value of 1 hides the gold split rows; any other value fills them in.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumDirectBuyingMonthCard) == 1)
        {
            myGoldObj.SetActive(false);
            sysGoldObj.SetActive(false);
        }
        else
        {
            myGold.text = LabelDescManager.GetStr("MonthScript_Init_myGold") + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_DAILY_ATTR_CAN_USE);
            // The system gold is total gold minus daily usable gold. For example, 500 total with
            // 120 usable shows 380.
            sysGold.text = LabelDescManager.GetStr("MonthScript_Init_sysGold") + (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD) - Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_DAILY_ATTR_CAN_USE));
        }

        // 购买或领取状态
        buyBtn.GetComponent<UIButton>().isEnabled = true;
        // The button and flash are reset before the status is checked, so a disabled or flashing
        // state left from an earlier Init does not carry over.
        shan.SetActive(false);
        // The cached status drives GetBuy, so clicks follow the status from the last Init. Before
        // any Init runs, it holds the enum's default value.
        isGetReward = Singleton<UserDataManager>.Instance.mMonthCardDataManager.GetMonthCardStatusEnum();
        if (isGetReward == MonthCardStatusEnum.MonthCardStatusEnumUnBuy)
        {
            buyBtnLab.text = LabelDescManager.GetStr("MonthScript_BuyMounthCard");
        }
        else if (isGetReward == MonthCardStatusEnum.MonthCardStatusEnumCanGetReward)
        {
            buyBtnLab.text = LabelDescManager.GetStr("MonthScript_GetReward");
            shan.SetActive(true);
        }
        else if (isGetReward == MonthCardStatusEnum.MonthCardStatusEnumHasGetReward)
        {
            buyBtn.GetComponent<UIButton>().isEnabled = false;
            buyBtnLab.text = LabelDescManager.GetStr("MonthScript_GetedReward"); 
        }
    }

    void GetBuy(GameObject sender)
    {
        // Any status other than unbought or claimable does nothing here, which matches the
        // disabled button that Init sets for the claimed state.
        if (isGetReward == MonthCardStatusEnum.MonthCardStatusEnumUnBuy)
        {
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumDirectBuyingMonthCard) == 1)
            {
                parent.ShowAddByMonth();
            }
            else
            {
                GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("MonthScript_GetBuy_ShowTips"), EnsureBuy);
            }
        
        }
        else if (isGetReward == MonthCardStatusEnum.MonthCardStatusEnumCanGetReward)
        {
            // Only the request is sent here; the panel updates when OnReceive gets
            // MONTH_CARD_GET_REWARD back.
            Singleton<SendPacket>.Instance.MONTH_CARD_GET_REWARD();
        }
    }


    // 购买月卡
    void EnsureBuy()
    {

        Singleton<UserDataManager>.Instance.mPaymentDataManager.ClickMonthCardBtn();
    }

    void GetAddBtn(GameObject sender)
    {
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumDirectBuyingMonthCard) == 1)
        {
            parent.ShowAddByMonth();
        }
        else
        {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("MonthScript_GetBuy_ShowTips"), EnsureBuy);
        }
       
    }

    void CloseTips(GameObject sender)
    {
        tipsPanel.SetActive(false);
    }
}
