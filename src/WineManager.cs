/*
 * Lucky box panel. Start wires the buttons, and Init builds one box entry per LuckyBoxData from
 * the prefab, then shows the two side buttons according to config and the animation toggle
 * according to VIP level. ClickAgainBtn repeats a single or ten-draw of mLuckBoxPro after a
 * currency check. While the panel is enabled, a draw response opens the chest panel with the same
 * settings.
 */
using UnityEngine;
using System.Collections.Generic;
using BRANELOR.Rpc.Packets;

public class WineManager : MonoBehaviour
{

    public GameObject box;
    public UIGrid gird;
    public GameObject chostPanel;
    public GameObject closeBtn;
    public ChostScript chostScript;
    public GameObject luckBoxBtn;
    public GameObject scorBoxBtn;
    public GameObject ShowAminBtn;
    public UILabel aminSwitchLab;
    /// <summary>
    /// Starts as the player's tIsSkipLuckyBox setting and is flipped locally by the toggle.
    /// </summary>
    public bool isShowAmin;
    /// <summary>
    /// Draw settings read by ClickAgainBtn and passed to the chest panel. This class never assigns
    /// them, so they hold whatever was set on it before.
    /// </summary>
    public bool gold;
    public int price;
    public bool one;
    public WineManager mWineManager;
    /// <summary>
    /// Overwritten for each box, so after Init it refers to the last box created.
    /// </summary>
    private GoldBoxScript mCommoScript;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.Getclose);
        UIEventListener.Get(this.luckBoxBtn).onClick = new UIEventListener.VoidDelegate(this.ShowLuckBox);
        UIEventListener.Get(this.scorBoxBtn).onClick = new UIEventListener.VoidDelegate(this.ShowScorBox);
        UIEventListener.Get(this.ShowAminBtn).onClick = new UIEventListener.VoidDelegate(this.AminBtnChange);
        Init();
    }

    private void OnEnable()
    {
        PacketManager.OnReceiveEvent += this.OnReceive;
    }
    private void OnDisable()
    {
        PacketManager.OnReceiveEvent -= this.OnReceive;
    }
    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {

            case Opcodes.LUCKY_BOX_GET_REWARD_ONE:
            case Opcodes.LUCKY_BOX_GET_REWARD_TEN:
                chostPanel.SetActive(true);
                // Passes the fields as they stand when the response arrives.
                chostScript.Init(mLuckBoxPro, gold,price,one);
                break;

        }
    }
    private void Init()
    {
        Dictionary<int, LuckyBoxData> mLuckyBoxDataDic = Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.mLuckyBoxDataDic;
        
               
            foreach (LuckyBoxData VARIABLE in mLuckyBoxDataDic.Values)
            {
                GameObject temp = Instantiate(box) as GameObject;
                mCommoScript = temp.GetComponent<GoldBoxScript>();
                // Each box receives the serialized mWineManager reference, not this.
                mCommoScript.Init(VARIABLE, mWineManager);
                temp.transform.parent = gird.transform;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = box.transform.localScale;
                // The id is zero-padded to eight digits, so id 12 becomes "00000012" and name
                // order matches id order.
                temp.name = VARIABLE.mLuckyBoxPro.tId.ToString("00000000");
                gird.GetComponent<UIGrid>().repositionNow = true;
            }
        isShowAmin = Singleton<UserDataManager>.Instance.mUserAttr.tIsSkipLuckyBox;
        // Only a config value of exactly 1 shows the button, and any other value hides it.
        bool tLuckBtnIsOpen = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LUCKBOX_BTN_IS_NEED_SHOW) == 1 ? true : false;
        bool tScorBtnIsOpen = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_SCORBOX_BTN_IS_NEED_SHOW) == 1 ? true : false;
        this.luckBoxBtn.SetActive(tLuckBtnIsOpen);
        this.scorBoxBtn.SetActive(tScorBtnIsOpen);
        Refash();
    }

    public LuckyBoxData mLuckBoxPro;
    public void ClickAgainBtn()
    {
        // A single draw takes its currency from the box's own attribute (gold or silver), while a
        // ten-draw uses the gold flag.
        if (this.one == true)
        {
            if (mLuckBoxPro.mLuckyBoxPro.mUserAttrPro.tId == AttrType.ATTR_GOLD)
            {
                if (GlobalModule.Instance.IsGoldEnough(mLuckBoxPro.GetPriceOne()))
                {
                    // A request is sent only when the currency check passes.
                    Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_ONE(mLuckBoxPro.mLuckyBoxPro.tId);
                }
            }
            else
            {
                if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, mLuckBoxPro.GetPriceOne()))
                {
                    Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_ONE(mLuckBoxPro.mLuckyBoxPro.tId);
                }
            }
        }
        else if(gold == true)
        {
            if(GlobalModule.Instance.IsGoldEnough(mLuckBoxPro.GetPriceTen()))
            {
                Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_TEN(mLuckBoxPro.mLuckyBoxPro.tId);
            }
        }
        else
        {
            if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, mLuckBoxPro.GetPriceTen()))
            {
                Singleton<SendPacket>.Instance.LUCKY_BOX_GET_REWARD_TEN(mLuckBoxPro.mLuckyBoxPro.tId);
            }
        }
    }

    private void Refash()
    {
        // The toggle appears only from the configured VIP level upward.
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV) >=
           Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LUCKY_BOX_SKIP_ANIMATION_VIP_LV))
        {
            ShowAminBtn.SetActive(true);
            // The red colour code is used while isShowAmin is true, and green otherwise.
            if (isShowAmin)
                aminSwitchLab.text = string.Format(LabelDescManager.GetStr("WineManager_Refash_aminSwitchLab1"),"[FF0000]");
            else
                aminSwitchLab.text = string.Format(LabelDescManager.GetStr("WineManager_Refash_aminSwitchLab2"),"[00FF00]");
        }
        else
        {
            ShowAminBtn.SetActive(false);
        }
    }
    private void ShowLuckBox(GameObject sender)
    {
        // Closes this panel before opening the other popup in its place.
        PopViewManager.ClosePopPanel(this.gameObject);
        PopViewManager.CreatePopPanel("Lobby/LuckyBoxPanel");
    }
    private void ShowScorBox(GameObject sender)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
        PopViewManager.CreatePopPanel("Lobby/BoxIntPanel");
    }
    private void AminBtnChange(GameObject sneder)
    {
        // The flag is flipped locally right after sending, without waiting for a response.
        Singleton<SendPacket>.Instance.LUCKY_BOX_SET_IS_SKIP_LUCKY_BOX();
        isShowAmin = !isShowAmin;
        Refash();
    }
    private void Getclose(GameObject sender)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
}
