/*
 * Represents one day in the sign-in grid, in normal or VIP mode depending on which Init overload
 * ran last. Init records the data object and reward, and ShowItem sets the icon and works out the
 * total quantity. Change maps the sign-in status to the done mark and the spinning highlight. A
 * tap sends the normal or VIP claim only when the cached status is claimable now. It then stores
 * this instance in the static rewardBtnScript, so RegisterManager can update it and open its tips
 * when the reply arrives.
 */
using UnityEngine;

/// <summary>
/// 签到每个按钮
/// </summary>
public class RewardBtnScript : MonoBehaviour
{
    // 变化物品
    public GameObject RotationSprite;                   // 转动
    public ItemBase GoodsSprite;                        // 资源
    public UILabel NumLab;                              // 数量显示

    // Vip显示
    public UILabel VipLabel;                            // vip标识
    public UISprite VipTrangleSprite;                   // vip倍数录入

    public GameObject DoneSprite;                       // 登记完成标识
    public UIAtlas common;

    private GameObject mTips;                           // 物品tips
    private string mGoodsName;                          // 物品名称
    /// <summary>
    /// Shared by every button; it holds whichever button last sent a claim and is only written in
    /// ClickBtn.
    /// </summary>
    public static RewardBtnScript rewardBtnScript;      // 记录按下的脚本
    private SignInShowData mSignInShowData;             // 显示
    private VipSignInShowData mVipSignInShowData;       // vip显示
    /// <summary>
    /// Decides which data object Change reads; a pooled button that switches tabs keeps its old
    /// data field, but isVip points Change at the new one.
    /// </summary>
    private bool isVip = false;
    public UIButton btnBackGround;                      // 按钮背景
    /// <summary>
    /// Cached by Change and read by ClickBtn, so a tap uses the status from the last Change call
    /// instead of re-reading the data.
    /// </summary>
    SignInStatusEnum signInStatus;                      // 状态

    private RewardGoodPro mRewardGoodPro;               // 物品pro
    private int mRewardGoodTotalNum;                    // 物品数量

    private UISprite sprite;                            // UISprite, 用于显示tips

    private string btnBackSpriteName = "qiandao";       // 普通tips
    private string btnBackVipSpriteName = "vipqiandao02"; // vip用的tips

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = ClickBtn;
        // += keeps any handlers already on the item icon and adds the claim tap, so tapping the
        // icon acts like tapping the button.
        UIEventListener.Get(GoodsSprite.gameObject).onClick += ClickBtn;
    }

    void Update()
    {
        // Turns the highlight by -20 degrees per second around z, scaled by frame time so the
        // speed does not depend on frame rate.
        RotationSprite.transform.Rotate(0, 0, -20 * Time.deltaTime);
    }

    /// <summary>
    /// 登记显示
    /// </summary>
    /// <param name="signInShowData"></param>
    /// <param name="tips"></param>
    public void Init(SignInShowData signInShowData, GameObject tips)
    {
        mSignInShowData = signInShowData;
        isVip = false;
        // Normal mode hides a multiplier badge that an earlier VIP Init may have shown, and it
        // passes no VIP data, so the total equals the base count.
        VipTrangleSprite.gameObject.SetActive(false);
        btnBackGround.normalSprite = btnBackSpriteName;
        mRewardGoodPro = mSignInShowData.mSignInPro.mRewardGoodPro;
        ShowItem(tips, null);
    }

    /// <summary>
    /// vip登记显示
    /// </summary>
    /// <param name="vipSignInShowData"></param>
    /// <param name="tips"></param>
    public void Init(VipSignInShowData vipSignInShowData, GameObject tips)
    {
        mVipSignInShowData = vipSignInShowData;
        isVip = true;
        VipSignPro vipPro = mVipSignInShowData.mVipSignInPro;

        // 如果是VIP倍数为0的话，则隐藏
        if(vipPro.tMultiNum == 0)
        {
            // A tMultiNum of 0 hides the multiplier badge; ShowItem then counts the total as one
            // times the base.
            VipTrangleSprite.gameObject.SetActive(false);
        }
        else
        {
            VipTrangleSprite.gameObject.SetActive(true);
        }

        btnBackGround.normalSprite = btnBackVipSpriteName;
        string vipLabelLv = vipPro.tMultiVipLv.ToString();
        string vipLabelMul = vipPro.tMultiNum.ToString();
        VipLabel.text = string.Format(LabelDescManager.GetStr("VIPSign_RewardTimes"), vipLabelLv, vipLabelMul);
        // Only the first reward in the VIP rule's list is shown and counted.
        mRewardGoodPro = mVipSignInShowData.mVipSignInPro.mRuleRewardPro.mRewardGoodProList[0];
        ShowItem(tips, vipPro);
    }

    private void ShowItem(GameObject tips, VipSignPro mVipSignPro)
    {
        mTips = tips;

        // 获取原始数量
        NumLab.text = "x" + mRewardGoodPro.mRewardNum;

        // 获取用于显示tips中的总数量,如果没有传入的pro是空则是普通登记点击过去的
        if (mVipSignPro == null)
        {
            mRewardGoodTotalNum = mRewardGoodPro.mRewardNum;
        }
        // 如果传入了Pro,则是Vip登记点击过去的,并且当mult为零的时候,默认处理为1
        else if (mVipSignPro.tMultiNum == 0)
        {
            // Worked totals: a base mRewardNum of 5 with tMultiNum 3 gives 15, and with tMultiNum
            // 0 it stays 5, the same as in normal mode.
            mRewardGoodTotalNum = mRewardGoodPro.mRewardNum * 1;
        }
        else
        {
            mRewardGoodTotalNum = mRewardGoodPro.mRewardNum * mVipSignPro.tMultiNum;
        }

        mGoodsName = mRewardGoodPro.mCard.GetName();
        TableType tableType = mRewardGoodPro.mCard.GetTableType();

        sprite = GoodsSprite.gameObject.GetComponent<UISprite>();
        
        // 不同类型的物品获取登记tips图片是不同的
        GoodsSprite.InitBase(mRewardGoodPro.mCard);
        // MakePixelPerfect sizes the sprite to the image that InitBase just set, so it must come
        // after it.
        sprite.MakePixelPerfect();

        // Change runs last so the status marks match the data just loaded.
        Change();
    }

    /// <summary>
    /// 改变登记按钮显示状态
    /// </summary>
    public void Change()
    {
        // 如果是普通登记签到状态，如果是VIP登记状态。如果是，则提取Vip状态
        if (!isVip)
        {
            signInStatus = mSignInShowData.GetSignInStatusEnum();
        }
        else
        {
            signInStatus = mVipSignInShowData.GetVipSignInStatusEnum();
        }

        // Statuses not listed here leave DoneSprite and RotationSprite as they were.
        switch (signInStatus)
        {
            case SignInStatusEnum.SIGN_IN_STATUS_CAN_NOT_GET:
                DoneSprite.SetActive(false);
                RotationSprite.SetActive(false);
                break;
            case SignInStatusEnum.SIGN_IN_STATUS_HAS_GET:
                DoneSprite.SetActive(true);
                RotationSprite.SetActive(false);
                break;
            case SignInStatusEnum.SIGN_IN_STATUS_NOW:
                DoneSprite.SetActive(false);
                if (isVip)
                {
                    // In VIP mode the highlight shows only for players with a VIP level above
                    // zero.
                    RotationSprite.SetActive(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV) > 0);
                }
                else
                {
                    RotationSprite.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// 显示tips,显示总数量,调用TipsScript的Init
    /// </summary>
    public void ShowTips()
    {
        mTips.SetActive(true);
        // NumLab switches from the base count to the total, for example from x5 to x15, and
        // TipsScript receives that text; the base count returns on the next Init.
        NumLab.text = NumLab.text = "x" + mRewardGoodTotalNum.ToString();
        mTips.GetComponent<TipsScript>().Init(sprite, NumLab.text, mGoodsName);
    }

    /// <summary>
    /// 点击按钮  先判断是普通签到类型发包还是VIP签到类型发包
    /// 记录当前脚本
    /// </summary>
    /// <param name="sender"></param>
    private void ClickBtn(GameObject sender)
    {
        // Only an entry claimable now sends a request; any other tap does nothing and leaves
        // rewardBtnScript unchanged.
        if (signInStatus == SignInStatusEnum.SIGN_IN_STATUS_NOW)
        {
            if (!isVip)
            {
                Singleton<SendPacket>.Instance.SIGN_IN_GET_REWARD();
            }
            else
            {
                Singleton<SendPacket>.Instance.SIGN_IN_GET_REWARD_VIP();
            }

            // Stored after sending so that RegisterManager.OnReceive can find this button when the
            // reply comes.
            rewardBtnScript = this;
        }
    }
}
