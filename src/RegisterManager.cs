/*
 * Drives the daily sign-in panel, which has a normal tab and a VIP tab. It fills a grid of pooled
 * RewardBtnScript buttons from the sign-in data manager and scrolls to the first relevant entry.
 * Start wires the tab and close buttons, opens the initial tab after the frame ends, and sets both
 * badge counts. When a claim reply arrives through PacketManager, OnReceive updates the button
 * that sent the claim (held in the static RewardBtnScript.rewardBtnScript) and opens its tips. It
 * then refreshes the labels and badge of the current tab. curRegistState is the shared switch that
 * decides which data list, cast and label texts are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 注册界面
/// </summary>
public class RegisterManager : MonoBehaviour
{
    /// <summary>
    /// 登记状态
    /// </summary>
    public enum RegistState
    {
        /// <summary>
        /// None means no tab has been built yet; Init sets it so that the first Regist call always
        /// rebuilds the grid.
        /// </summary>
        None,
        Normal,
        Vip,
    }
    public GameObject normalRegistBtn;                  // 普通登记按钮
    public GameObject vipRegistBtn;                     // 会员登记按钮
    public GameObject btnListScrollview;                // Toggle按钮父节点
    private RegistState curRegistState = RegistState.None;   // 当前登记状态

    public UILabel monthLab;                            // 月份label
    public UISprite[] adorn;                            // 装饰(节日时操作)
    public UILabel continuousLab;                       // 连续x天已经领取次数
    /// <summary>
    /// Pool of buttons reused across tab switches; it only grows, and surplus buttons are hidden
    /// rather than destroyed.
    /// </summary>
    private List<RewardBtnScript> rewardBtnList = new List<RewardBtnScript>(); // 存储登记按钮
    public UIGrid grid;                                 // 登记格子
    public GameObject RewardBtn;                        // 登记按钮
    public GameObject tips;                             // 物品及英雄tips

    public RegistState initState = RegistState.Normal;  // 初始化状态，默认为普通登记

    public GameObject grayBagd, closeBtn;               // 灰色遮盖，关闭按钮
    public UILabel SignNum;                             // 可签到次数
    public UILabel VipSignNum;                          // 会员可签到次数
    public GameObject scrollview;                       // 签到scrollview

    public GameObject fiveStarBtn;                      // 五星评价按钮
    public FiveStarEvaluate fiveStarEvaluate;           // 五星评价脚本

    void Start()
    {
        // Both tab buttons share Regist, which tells them apart by comparing the sender with
        // normalRegistBtn and vipRegistBtn.
        UIEventListener.Get(normalRegistBtn).onClick = Regist;
        UIEventListener.Get(vipRegistBtn).onClick = Regist;
        UIEventListener.Get(closeBtn).onClick = GetClose;
        // Init only starts a coroutine, so the grid is filled after this frame ends, not before
        // Start returns.
        Init(initState);
        // 刷新两个红点数量
        Refresh(RegistState.Normal);
        Refresh(RegistState.Vip);
        tips.SetActive(false);
    }

    /// <summary>
    /// Set by RegistShow to the button Move should scroll to; Regist clears it, so a tab with no
    /// matching entry leaves it null and Move only logs.
    /// </summary>
    private GameObject firstObj = null; // 第一个可领取反射物
    protected void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps replies away from a hidden panel
        // and avoids a second handler after re-enabling.
        PacketManager.OnReceiveEvent += this.OnReceive;
    }

    protected void OnDisable()
    {
        PacketManager.OnReceiveEvent -= this.OnReceive;
    }

    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            // rewardBtnScript is the button whose ClickBtn sent the request; Change re-reads that
            // entry's status so the done mark appears, then the tips, claimed-count label and
            // badge of the tab on screen are updated.
            case Opcodes.SIGN_IN_GET_REWARD:
                // 普通签到返回
                RewardBtnScript.rewardBtnScript.Change();
                ShowTips();
                ChangeData();
                Refresh(curRegistState);
                AudioManager.Instance.PlayAudio(1000);
                break;

            // The VIP reply runs the same steps; ChangeData and Refresh pick VIP values because
            // curRegistState is Vip.
            case Opcodes.SIGN_IN_GET_REWARD_VIP:
                // 会员签到返回
                RewardBtnScript.rewardBtnScript.Change();
                ShowTips();
                ChangeData();
                Refresh(curRegistState);
                AudioManager.Instance.PlayAudio(1000);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 初始化登记
    /// </summary>
    private void Init(RegistState initState)
    {
        // 五星相关
        bool needShowFiveStar = Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.IsNeedShowFiveStar();
        FiveStarRewardStatus fiveStarRewardStatus = Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.GetFiveStarRewardStatus();
        // The five-star view is initialised even when the check below hides it straight away.
        InitFiveStar();

        // 如果不需要显示或者已经领取奖励，隐藏五星相关
        if (!needShowFiveStar || fiveStarRewardStatus == FiveStarRewardStatus.FiveStarRewardStatusHasGetReward)
        {
            fiveStarBtn.SetActive(false);
            fiveStarEvaluate.gameObject.SetActive(false);
        }

        // 隐藏所有, 进入后再进行展示
        curRegistState = RegistState.None;

        // 默认显示普通
        if(initState == RegistState.Normal)
        {
            // Because curRegistState was reset to None, Regist treats the requested tab as a
            // change and always builds it; an initState of None opens no tab at all.
            StartCoroutine(EnterRegist(normalRegistBtn));
        }

        // 显示会员
        if (initState == RegistState.Vip)
        {
            StartCoroutine(EnterRegist(vipRegistBtn));
        }
    }

    private IEnumerator EnterRegist(GameObject sender)
    {
        yield return new WaitForEndOfFrame();//等待初始化时UI位置计算出来后再移动

        // The grid is built first, then setting UIToggle.value marks this tab as the selected one.
        Regist(sender);
        sender.GetComponent<UIToggle>().value = true;

        // 让会员的划信标可以显示
        if (sender == vipRegistBtn)
        {
            // For the VIP tab the tab list is also scrolled so the VIP button is in view.
            StartCoroutine(MoveLeft(sender));
        }

        // RegistShow has already started one Move; this one runs afterwards and aims at the same
        // firstObj.
        StartCoroutine(Move());
    }

    /// <summary>
    /// 点击按钮进入登记界面
    /// </summary>
    /// <param name="sender">触发按钮信息</param>
    private void Regist(GameObject sender)
    {
        // Cleared before the check, so tapping the tab already shown leaves firstObj null until
        // the next rebuild.
        firstObj = null;

        // 如果按下的是普通登记，且同上次不同时，刷新
        if (sender == normalRegistBtn && curRegistState != RegistState.Normal)
        {
            List<SignInShowData> mSignInShowDataList = Singleton<UserDataManager>.Instance.mSignInDataManager.GetSignInShowDataList();
            // curRegistState must be set before RegistShow, which uses it to choose the cast for
            // each entry.
            curRegistState = RegistState.Normal;
            RegistShow(mSignInShowDataList);
        }
        else if (sender == vipRegistBtn && curRegistState != RegistState.Vip)
        {
            // 如果按下的是vip登记  且同上次不同时，刷新
            List<VipSignInShowData> mVipSignInShowDataList = Singleton<UserDataManager>.Instance.mSignInDataManager.GetVipSignInShowDataList();
            curRegistState = RegistState.Vip;
            RegistShow(mVipSignInShowDataList);
        }
    }

    /// <summary>
    /// 签到显示
    /// </summary>
    /// <param name="mSignInShowDataList">显示集合</param>
    private void RegistShow(System.Collections.IList mSignInShowDataList)
    {
        // The parameter is a non-generic IList so both SignInShowData and VipSignInShowData lists
        // pass through one loop; each entry is cast by curRegistState, so the list type and the
        // state must agree.
        int indexNum = 0;
        for (int i = 0; i < mSignInShowDataList.Count; i++)
        {
            // 如果列表中数量较少，增加btn
            if (indexNum >= rewardBtnList.Count)
            {
                // Buttons are created only when the pool is short: with 28 pooled buttons and 30
                // entries, two are instantiated and added under grid.
                GameObject btnObj = Instantiate(RewardBtn) as GameObject;
                // Assigning transform.parent keeps the world position, so the local position and
                // scale are reset afterwards to match the prefab.
                btnObj.transform.parent = grid.transform;
                btnObj.transform.localPosition = Vector3.zero;
                btnObj.transform.localScale = RewardBtn.transform.localScale;

                rewardBtnList.Add(btnObj.GetComponent<RewardBtnScript>());
            }

            // 显示该obj
            rewardBtnList[indexNum].gameObject.SetActive(true);
            if (curRegistState == RegistState.Normal)
            {
                SignInShowData _showData = (SignInShowData)mSignInShowDataList[i];
                rewardBtnList[indexNum].Init(_showData, tips);
                // On the normal tab the scroll target is the first entry that is claimable now or
                // not yet claimable, so a list whose early days are all claimed scrolls past them.
                if (_showData.GetSignInStatusEnum() == SignInStatusEnum.SIGN_IN_STATUS_NOW || _showData.GetSignInStatusEnum() == SignInStatusEnum.SIGN_IN_STATUS_CAN_NOT_GET)
                {
                    if (firstObj == null)
                    {
                        firstObj = rewardBtnList[indexNum].gameObject;
                    }
                }
                // ChangeData and HideAdorn depend only on curRegistState, so each pass writes the
                // same values; with an empty list neither runs and the labels keep their previous
                // text.
                ChangeData();
                HideAdorn();
            }
            else if (curRegistState == RegistState.Vip)
            {
                VipSignInShowData _vipShowData = (VipSignInShowData)mSignInShowDataList[i];
                rewardBtnList[indexNum].Init(_vipShowData, tips);

                // The VIP tab only targets an entry claimable now, so when there is none, firstObj
                // stays null and Move does not scroll.
                if (_vipShowData.GetVipSignInStatusEnum() == SignInStatusEnum.SIGN_IN_STATUS_NOW)
                {
                    if (firstObj == null)
                    {
                        firstObj = rewardBtnList[indexNum].gameObject;
                    }
                }

                ChangeData();
                ShowAdorn();
            }

            // repositionNow makes UIGrid lay out its children on its next update, which is why
            // Move waits a frame before reading positions.
            grid.repositionNow = true;
            indexNum++;
        }

        // 多余的btn隐藏
        for (int i = indexNum; i < rewardBtnList.Count; i++)
        {
            // Buttons past the entry count are hidden; for example, 25 entries with 30 pooled
            // buttons hides indices 25 to 29.
            rewardBtnList[i].gameObject.SetActive(false);
        }

        // 将scrollview移到的到达位置
        scrollview.GetComponent<UIScrollView>().ResetPosition();
        // ResetPosition snaps the scroll view back to its start, and Move then springs it to
        // firstObj.
        StartCoroutine(Move());
    }

    /// <summary>
    /// 显示装饰
    /// </summary>
    private void ShowAdorn()
    {
        for (int i = 0; i < adorn.Length; i++)
        {
            adorn[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏装饰
    /// </summary>
    private void HideAdorn()
    {
        for (int i = 0; i < adorn.Length; i++)
        {
            adorn[i].gameObject.SetActive(false);
        }
    }

    private void InitFiveStar()
    {
        fiveStarEvaluate.showSign();
        fiveStarEvaluate.InitEvaluate();
    }

    private IEnumerator Move()
    {
        // 等待一帧后再移动
        yield return null;

        // 强制将scrollview移动到确定位置
        if (firstObj != null)
        {
            // The panel is raised by the button's depth in the grid: a panel at y 0 and a button
            // at local y -240 give a target y of 240, bringing that button to where the first row
            // was, with spring strength 7.
            SpringPanel.Begin(scrollview,
                    new Vector3(scrollview.transform.localPosition.x,
                        scrollview.transform.localPosition.y - firstObj.transform.localPosition.y,
                        0), 7f);
        }
        else
        {
            Debuger.Log("obj is null");
        }
    }

    private IEnumerator MoveLeft(GameObject sender)
    {
        yield return null;
        // The button's offset is undone and a third of the visible height is taken back, so the
        // button ends below the top edge: for a button at y -100 in a 300-high view, the panel
        // moves by 100 - 100 = 0.
        SpringPanel.Begin(btnListScrollview,
                    new Vector3(btnListScrollview.transform.localPosition.x, 
                        btnListScrollview.transform.localPosition.y - sender.transform.localPosition.y - btnListScrollview.GetComponent<UIPanel>().GetViewSize().y / 3, 
                        0), 7f);
    }

    /// <summary>
    /// 刷新界面文字信息
    /// </summary>
    private void ChangeData()
    {
        // With curRegistState None neither label changes; both tabs use the same format string and
        // differ only in the count and the title key.
        switch (curRegistState)
        {
            case RegistState.Normal:
                continuousLab.text = string.Format(LabelDescManager.GetStr("RegisterManager_AlreadyRegister"), Singleton<UserDataManager>.Instance.mSignInDataManager.GetHasGetRewardNum());
                monthLab.text = LabelDescManager.GetStr("RegisterManager_GetReard");
                break;
            case RegistState.Vip:
                continuousLab.text = string.Format(LabelDescManager.GetStr("RegisterManager_AlreadyRegister"), Singleton<UserDataManager>.Instance.mSignInDataManager.GetHasGetVipRewardNum());
                monthLab.text = LabelDescManager.GetStr("RegisterManager_GetVipReward");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示tips,交换显示的摆放顺序
    /// </summary>
    private void ShowTips()
    {
        // tips is shown here, and the button that sent the last claim then fills it with its total
        // quantity, name and sprite.
        tips.SetActive(true);
        RewardBtnScript.rewardBtnScript.ShowTips();
    }

    /// <summary>
    /// 关闭该页面
    /// </summary>
    private void GetClose(GameObject sender)
    {
        LobbyManager.Instance.ShowMenuScrollView(0.3f);
        // The tween plays in reverse and ClosePanel closes the panel 0.25 seconds later, which
        // gives the reverse tween time to run.
        GetComponent<UIPlayTween>().Play(false);
        StartCoroutine("ClosePanel");
    }

    private IEnumerator ClosePanel()
    {
        yield return new WaitForSeconds(0.25f);
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    /// <summary>
    /// Each badge is the parent object of its count label and is hidden when the count is zero or
    /// below.
    /// </summary>
    public void Refresh(RegistState state)
    {
        switch (state)
        {
            case RegistState.Normal:
                if (Singleton<UserDataManager>.Instance.mSignInDataManager.GetWaitOpenNum() > 0)
                {
                    SignNum.transform.parent.gameObject.SetActive(true);
                    SignNum.text = Singleton<UserDataManager>.Instance.mSignInDataManager.GetWaitOpenNum().ToString();
                }
                else
                {
                    SignNum.transform.parent.gameObject.SetActive(false);
                }
                break;
            case RegistState.Vip:
                // The VIP badge also needs a VIP level above zero, so a player without VIP never
                // sees it, even with entries waiting.
                if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV) > 0 && Singleton<UserDataManager>.Instance.mSignInDataManager.GetVipWaitOpenNum() > 0)
                {
                    VipSignNum.transform.parent.gameObject.SetActive(true);
                    VipSignNum.text = Singleton<UserDataManager>.Instance.mSignInDataManager.GetVipWaitOpenNum().ToString();
                }
                else
                {
                    VipSignNum.transform.parent.gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }
}
