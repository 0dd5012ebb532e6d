/*
 * Runs the popup panel that leads into team battle and plunder, working through shared singletons
 * and packets rather than calling other panels directly. Start wires the buttons, dims the
 * unopened fragments button, slides the two panels in, fills the attack count and shows the
 * new-feature tip until team battle has been entered once. A team battle click sends a lobby
 * request, and the TEAM_BATTLE_ENTER_LOBBY reply arriving in OnReceive opens Lobby/TeamBattle and
 * closes this panel. Buying attacks goes from a confirm dialog to a gold check to a request, and
 * the PLUNDER_BUY_ATK_NUM reply refreshes the count.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LogicResult;

public class MutiFightingInManager : MonoBehaviour {

    public GameObject fragmentsBattleBtn;
    public UIButton MutiEliteBtn;
    public GameObject buyCountBtn;
    public GameObject buyProtectBtn;
    public GameObject backBtn;

    public UILabel countLabel;
    public UILabel timeLabel;
    public UILabel protectTimeLabel;
    public GameObject downPanel;
    public GameObject centerPanel;
    public GameObject mutiEliteNewTips;

    //当前目标
    private GameObject currentShow;
    private CountryWarManager mCountryWarManager;

    void Start()
    {
        // Both entry buttons share EnterFunc, which picks its branch by the clicked GameObject's
        // name, so those objects must keep the exact names used in its cases.
        UIEventListener.Get(fragmentsBattleBtn).onClick += EnterFunc;
        UIEventListener.Get(MutiEliteBtn.gameObject).onClick += EnterFunc;
        UIEventListener.Get(buyCountBtn).onClick += AddPlunder;
        UIEventListener.Get(backBtn).onClick += Close;

        // currentShow starts as the team battle button's parent, so IsNeedShow returns false for
        // that target until some other target has been recorded.
        currentShow = MutiEliteBtn.transform.parent.gameObject;

        //表示暂时未开启按钮透明度设置
        SetBtnAlpha(fragmentsBattleBtn.GetComponent<UIButton>(), 0.5f);

        // The panels slide in from opposite edges, and Close plays them out in the reverse
        // directions.
        PopViewAnimManager.PlayIn(downPanel, PopViewInOutAnim.DownToUp, 0.5f);
        PopViewAnimManager.PlayIn(centerPanel, PopViewInOutAnim.UpToDown, 0.5f);

        RefeshTimes();

        // The tip is first hidden and then shown only when tIsEnter is 0; the dictionary indexer
        // throws if the team battle key is absent.
        mutiEliteNewTips.gameObject.SetActive(false);

        //表示未进入多人副本
        if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumTeamBattle].tIsEnter == 0)
        {
            mutiEliteNewTips.gameObject.SetActive(true);
        }
    }

    //设置按钮透明度
    private void SetBtnAlpha(UIButton mButton, float value)
    {
        // Color is a struct, so each colour is copied, its alpha set and the copy assigned back;
        // changing .a on the property directly would not compile.
        Color tColor = mButton.defaultColor;
        tColor.a = value;
        mButton.defaultColor = tColor;

        tColor = mButton.hover;
        tColor.a = value;
        mButton.hover = tColor;

        tColor = mButton.pressed;
        tColor.a = value;
        mButton.pressed = tColor;
    }

    private void EnterFunc(GameObject sender)
    {   
        // The case strings must match the object names exactly, including the capital M in
        // "FragMentsBattleBtn".
        switch (sender.name)
        {
            //多人副本
            case "MutiEliteBtn":
                //引导-完成进入多人副本
                if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[FeatureEnterProIdEnum.FeatureEnterProIdEnumTeamBattle].tIsEnter == 0)
                {
                    // Sent only while tIsEnter is 0, so entering is reported as finished on first
                    // entry; the lobby request below is sent either way.
                    Singleton<SendPacket>.Instance.FEATURE_ENTER_FINISH(FeatureEnterProIdEnum.FeatureEnterProIdEnumTeamBattle);

                }

                // The lobby panel is not opened here but only when the reply reaches OnReceive.
                Singleton<SendPacket>.Instance.TEAM_BATTLE_ENTER_LOBBY();

                break;
            //主线精英副本
            case "FragMentsBattleBtn":
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("PlunderInManager_NotOpen"));
                break;
        }
    }

    IEnumerator UpdateTimeCount()
    {
        // Each pass converts the stored cooldown with GetFitureSyn, shows it, waits one second and
        // starts a fresh instance by name, so the label ticks each second until the value is zero
        // or below.
        int second = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PLUNDER_ATK_CD);
        second = TimeManager.GetFitureSyn(second);
        if (second > 0)
        {
            timeLabel.text = TimeManager.GetTimeString(second, "HH:mm:ss");
            yield return new WaitForSeconds(1);
            StartCoroutine("UpdateTimeCount");
        }
        else
        {
            timeLabel.text = "00:00:00";
            StopCoroutine("UpdateTimeCount");
        }
    }

    IEnumerator UpdateProtectCount()
    {
        // Same once-a-second loop as UpdateTimeCount, for the protection time.
        int protectTime = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_AVOID_WAR_EXPIRE);
        protectTime = TimeManager.GetFitureSyn(protectTime);
        if (protectTime > 0)
        {

            protectTimeLabel.text = TimeManager.GetTimeString(protectTime, "HH:mm:ss");
            yield return new WaitForSeconds(1);
            StartCoroutine("UpdateProtectCount");
        }
        else
        {
            protectTimeLabel.text = "00:00:00";
        }
    }

    //掠夺功能
    public void PillageFunc()
    {
        int openLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_OPEN_LV);
        // Level gate: with openLv 20 and level 15 the tip is formatted with 20 and nothing is
        // sent.
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < openLv)
        {
            string tips = LabelDescManager.GetStr("PlunderInManager_PillageOpentips");
            string content = string.Format(tips, openLv);
            GlobalModule.Instance.ShowTextTips(content);
            return;
        }

        //改为弹出UI提示
        int protectTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_AVOID_WAR_EXPIRE));
        if (protectTime > 0)
        {
            // ContinuePlunder runs only if the player confirms, and it repeats the send without
            // the level or protection checks.
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("PlunderInManager_ProtectTips"), ContinuePlunder);
            return;
        }

        //发包请求进入掠夺
        bool showTip = true;
        // PLUNDER_ENTER can clear showTip through ref to suppress the generic error display;
        // EnterPlunder runs only on PROC_CLIENT_SUCCESS.
        Errcode error = Singleton<SendPacket>.Instance.PLUNDER_ENTER(ref showTip);
        if (error != Errcode.PROC_CLIENT_SUCCESS)
        {
            if (showTip)
            {
                Singleton<PacketManager>.Instance.ShowErrCode(error);
            }
            return;
        }

        EnterPlunder();
    }

    //继续掠夺
    private void ContinuePlunder()
    {
        //发包请求进入掠夺
        bool showTip = true;
        Errcode error = Singleton<SendPacket>.Instance.PLUNDER_ENTER(ref showTip);
        if (error != Errcode.PROC_CLIENT_SUCCESS)
        {
            if (showTip)
            {
                Singleton<PacketManager>.Instance.ShowErrCode(error);
            }
            return;
        }

        EnterPlunder();
    }

    private void AddPlunder(GameObject go)
    {
        //打点记录
        Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumPlunderBuyAtk, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PLUNDER_HAS_ATK_NUM) + 1);
        int cost = Singleton<UserDataManager>.Instance.mPlunderDataManager.GetBuyAtkNumCostGold();
        GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("PlunderInManager_BuyTips"), cost), SendBuyPlunder);
    }

    private void SendBuyPlunder()
    {
        // Cost is read again at confirm time instead of being carried over from AddPlunder, and
        // the request goes out only when IsGoldEnough is true.
        int cost = Singleton<UserDataManager>.Instance.mPlunderDataManager.GetBuyAtkNumCostGold();
        if (GlobalModule.Instance.IsGoldEnough(cost))
        {
            Singleton<SendPacket>.Instance.PLUNDER_BUY_ATK_NUM();
        }
    }

    private void EnterPlunder()
    {
        HideBtns();
    }

    private void RefeshTimes()
    {
        int nowTimes = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PLUNDER_ATK_NUM);
        int maxTimes = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_ATK_NUM_MAX);
        // With 3 attacks left and a maximum of 5 the label reads "3/5".
        countLabel.text = nowTimes.ToString() + "/" + maxTimes;
    }

    /// <summary>
    /// Returns true and records the target only when it differs from currentShow, so a repeated
    /// call with the same target returns false.
    /// </summary>
    private bool IsNeedShow(GameObject target)
    {
        if (currentShow == target)
        {
            return false;
        }
        currentShow = target;
        return true;
    }

    void Close(GameObject sender)
    {
        // This object and the method name "Destroy" go only with the center panel's out animation,
        // so Destroy must keep that name.
        PopViewAnimManager.PlayOut(centerPanel, PopViewInOutAnim.DownToUp, 0.5f, this.gameObject, "Destroy");
        PopViewAnimManager.PlayOut(downPanel, PopViewInOutAnim.UpToDown, 0.5f);

		LobbyManager.Instance.ShowMenuScrollView(0.3f);
    }

    void Destroy()
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    void ShowMenu()
    {
        if (IsNeedShow(MutiEliteBtn.transform.parent.gameObject))
        {
            // Reverses HideBtns by showing backBtn again and zooming the center panel in.
            backBtn.gameObject.SetActive(true);
            PopViewAnimManager.PlayIn(centerPanel, PopViewInOutAnim.ZoomIn, 0.5f);
        }
    }

    void HideBtns()
    {
        backBtn.gameObject.SetActive(false);
        PopViewAnimManager.PlayOut(centerPanel, PopViewInOutAnim.ZoomOut, 0.1f);
    }


    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable means a disabled or destroyed
        // panel no longer handles packets.
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable()
    {

        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            //强制协议
            case Opcodes.PLUNDER_BUY_ATK_NUM:
                // The purchase reply triggers a fresh read of the attack count from the user
                // attributes.
                RefeshTimes();
                break;
            //强制协议
            case Opcodes.PLUNDER_CLEAR_ATK_CD:
                break;
			case Opcodes.TEAM_BATTLE_ENTER_LOBBY:
				// Opens the lobby and closes this panel at once, without the out animations Close
				// plays.
				PopViewManager.CreatePopPanel("Lobby/TeamBattle");
                PopViewManager.ClosePopPanel(this.gameObject);
				break;
        }
    }
}
