/*
 * Holds the NGUI scripts behind a VIP and recharge popup and a reward-draw popup. VipManager
 * builds one GemManager button per payment entry and one VipScript page per VIP level, and shows
 * the user's VIP progress. When a PAY_BUY packet arrives it refreshes every button and that
 * progress. Its left and right buttons slide neighbouring VipScript pages by 1000 units and rebind
 * one shared drag scroll view to the centred page. UserAttrInfo animates a count or bar fraction
 * toward a target over frames. ChostScript lays rewards out in a grid, then reveals them one at a
 * time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Animates a numeric attribute display. Init sets the starting values and picks the mode,
/// ValueChange or ValueChangeForExp sets a target and raises isChange, and Update then moves toward
/// that target each frame until it is reached.
/// </summary>
public class UserAttrInfo : MonoBehaviour
{
    public UISprite sprite;
    public UILabel maxNumLabel;
    public UILabel currentNumLabel;
    public UIProgressBar processBar;
    /// <summary>
    /// Pulse on the sprite. While it is enabled, PlaySound keeps repeating, so disabling it ends
    /// both the pulse and the sound loop.
    /// </summary>
    TweenScale tweenScale;
    private int maxNum;
    private int currentNum;
    private int changeToNum;
    private int changeToMaxNum;

    /// <summary>
    /// Set by Init when there is no max label and cleared by ValueChange. It selects UpdateExp over
    /// UpdateOther.
    /// </summary>
    private bool isExp;


    private bool isChange;
    /// <summary>
    /// Per-second rate. It counts whole units in UpdateOther and a bar fraction in UpdateExp, and
    /// ValueChange can make it negative.
    /// </summary>
    private float changeSpeed;

    private float expValue;
    private float expChangeToValue;



    /// <summary>
    /// Fixes the starting max and current values and shows them; call it before either change
    /// method, because they rely on tweenScale being fetched here.
    /// </summary>
    public void Init(int maxNum, int currentNum)
    {
        this.maxNum = maxNum;
        this.currentNum = currentNum;

        if (maxNumLabel != null)
        {
            maxNumLabel.text = "MAX:" + maxNum;
        }
        else
        {
            isExp = true;

            // Fractional mode: 30 of 120 gives expValue 0.25, which the bar also shows. The
            // division is float, so a maxNum of 0 yields infinity or NaN instead of throwing.
            expValue = currentNum * 1.0f / maxNum;
        }
        if (currentNumLabel != null)
        {
            currentNumLabel.text = currentNum.ToString();
        }
        if (processBar != null)
        {
            processBar.value = (1.0f * currentNum / maxNum) ;
        }
        // sprite must be assigned and carry a TweenScale. The pulse stays off until a change
        // starts.
        tweenScale = sprite.GetComponent<TweenScale>();
        tweenScale.enabled = false;
    }

    /// <summary>
    /// Fractional-mode change. It sets a target and a new max, restarts the pulse and the sound,
    /// and derives a per-second bar speed, while UpdateExp does the movement.
    /// </summary>
    public void ValueChangeForExp(int _maxNum, int _currentNum)
    {
        // currentNum is not written by this method or by UpdateExp, so this check compares against
        // the value from Init.
        if (maxNum == _maxNum && currentNum == _currentNum)
		{
			return;
		}

        isChange = true;
        tweenScale.enabled = true;
        // Restarts the pulse and puts the bar back at the current fraction before the animation
        // moves it.
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        if (processBar != null)
        {
            processBar.value = expValue;
            processBar.ForceUpdate();
        }

        // These are targets only. maxNum itself is replaced in UpdateExp once the bar has filled.
        changeToMaxNum = _maxNum;
        changeToNum = _currentNum;

        // Stops any earlier sound chain first, so only one PlaySound loop runs.
        StopAllCoroutines();
        StartCoroutine(PlaySound());

        expChangeToValue = changeToNum * 1.0f / changeToMaxNum;
        Debuger.Log(expChangeToValue);
        int ds = Mathf.Abs(changeToNum - currentNum);

        // Covers the gap in about two seconds: 0.2 to 0.6 gives 0.2 per second.
        changeSpeed = (expChangeToValue - expValue)/2f;


        // A larger new max counts as a level-up: the bar first runs to 1, at (1 + target) / 2 per
        // second, so a target of 0.3 gives 0.65 per second.
        if (maxNum < changeToMaxNum)
        {
            ds = (maxNum + _currentNum - currentNum);
            changeSpeed = (1 + expChangeToValue) / 2f;
        }

        // ds only decides whether to stop here. A zero distance clears isChange, so Update does
        // nothing more.
        if (ds <= 0)
        {
            isChange = false;
            return;
        }
    }

    /// <summary>
    /// Plays the tick, waits two tween durations, then starts a new copy of itself. The chain ends
    /// at its first check after tweenScale is disabled.
    /// </summary>
    IEnumerator PlaySound()
    {
        if (tweenScale.enabled)
        {
            AudioManager.Instance.PlayAudio(AudioEnum.sound_ui_193);
            yield return new WaitForSeconds(tweenScale.duration*2);
            StartCoroutine(PlaySound());
        }
    }

    /// <summary>
    /// Counter mode: the label counts from currentNum to the new value. The new max is applied at
    /// once, and maxNumLabel must be assigned.
    /// </summary>
    public void ValueChange(int maxNum, int currentNum)
    {
        isExp = false;
        if (this.maxNum == maxNum && this.currentNum == currentNum)
        {
            isChange = false;
            return;
        }


        isChange = true;
        tweenScale.enabled = true;
        tweenScale.PlayForward();
        this.maxNum = maxNum;
        changeToNum = currentNum;
        maxNumLabel.text = "Max:" + maxNum;
        // Rising values get the repeating tick; falling ones play one different sound.
        if (changeToNum - this.currentNum > 0)
        {
            StopAllCoroutines();
            StartCoroutine(PlaySound());
        }
        else
        {
            AudioManager.Instance.PlayAudio(AudioEnum.sound_ui_186);
        }

        int ds = Mathf.Abs(changeToNum - this.currentNum);

        // Gaps under 1000 move at a fixed +300 per second even when the value falls, so in that
        // case UpdateOther's first frame finds currentNum above the target and sets it directly.
        // Larger gaps use half the signed difference per second, about two seconds: 0 to 5000
        // gives 2500.
        if (ds < 1000)
        {
            changeSpeed = 300;
        }
        else
        {
            changeSpeed = (int)((changeToNum - this.currentNum)*1.0f / 2);
        }

    }

    

    /// <summary>
    /// Work happens only while isChange is set, and isExp picks the fractional or the counter
    /// routine.
    /// </summary>
    void Update()
    {
        
        if (isChange)
        {
            if (!isExp)
            {
                UpdateOther();
            }
            else
            {
                UpdateExp();
            }
        }
    }

    void UpdateExp()
    {
        expValue = expValue + changeSpeed * Time.deltaTime;
        // With no level-up pending, the bar stops at the target and the pulse and sound end.
        if (maxNum >= changeToMaxNum)
        {
            if (expValue >= expChangeToValue)
            {
                expValue = expChangeToValue;

                isChange = false;
                tweenScale.enabled = false;
                StopAllCoroutines();
            }
        }
        else
        {
            // With a level-up pending, the bar is clamped full and the new max is adopted, so from
            // the next frame the branch above runs and stops once expValue reaches the target.
            if (expValue >= 1f)
            {
                expValue = 1;

                maxNum = changeToMaxNum;
                
            }
        }

        if (processBar != null)
        {
            processBar.value = expValue;
            processBar.ForceUpdate();
        }
    }

    void UpdateOther()
    {
        // The cast truncates each frame's step: 300 per second at 0.016 s gives 4.8, stored as 4.
        int addPlus = (int)(changeSpeed * Time.deltaTime);

        currentNum = currentNum + addPlus;

        // Falling count: once it passes the target it is clamped, and the pulse and sound loop
        // end.
        if (changeSpeed <= 0)
        {
            if (currentNum < changeToNum)
            {
                currentNum = changeToNum;

                isChange = false;
                tweenScale.enabled = false;
                StopAllCoroutines();
            }
        }
        else
        {
            // Rising count: it is clamped at the target. Disabling the tween ends the PlaySound
            // chain at its next check, and the sprite is resized to its pixel size.
            if (currentNum > changeToNum)
            {
                currentNum = changeToNum;

                isChange = false;
                tweenScale.enabled = false;

                sprite.MakePixelPerfect();
            }
        }



        currentNumLabel.text = currentNum.ToString();
        if (processBar != null)
        {
            // The bar shows the running count over maxNum.
            processBar.value = currentNum*1.0f / maxNum;
            processBar.ForceUpdate();
        }
    }

}

/// <summary>
/// One recharge button. Init stores the payment entry and its icon, Change rebuilds the labels from
/// the user's purchase record, and a click passes the product id to the payment manager.
/// </summary>
public class GemManager : MonoBehaviour
{
    public UISprite img;
    public GameObject tips;
    public UILabel aPriceLab;
    public UILabel priceLab;
    public UILabel descriptionLab;
    public PaymentShowData mPaymentShowData;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = ClickThisBtn;
    }

    public void Init(PaymentShowData paymentShowData)
    {
        mPaymentShowData = paymentShowData;
        img.spriteName = mPaymentShowData.mPaymentPro.tImg;

        Change();

    }
    public void Change()
    {
        // mUserPay is set to the user's record for this product id, or to null when none exists,
        // before any label is built from it.
        if (Singleton<UserDataManager>.Instance.mPaymentDataManager.mUserPayList.ContainsKey(mPaymentShowData.mPaymentPro.tId))
        {
            mPaymentShowData.mUserPay = Singleton<UserDataManager>.Instance.mPaymentDataManager.mUserPayList[mPaymentShowData.mPaymentPro.tId];
        }
        else
        {
            mPaymentShowData.mUserPay = null;
        }
        

        tips.SetActive(mPaymentShowData.IsNeedRecomment());

        aPriceLab.text = mPaymentShowData.GetPriceStr();
        priceLab.text = mPaymentShowData.GetGoldStr();
        descriptionLab.text = mPaymentShowData.GetAddtionGoldStr();


        // When the user's paid-gold attribute is 0 on this one platform, a fixed localized string
        // replaces the bonus text.
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD) == 0 && GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumPelranex)
        {
            descriptionLab.text = LabelDescManager.GetStr("PaymentDataManager_GetAddtionGoldStr_ATTR_PAY_GOLD_strFormat");
        }
    }

    void ClickThisBtn(GameObject sender)
    {
        Singleton<UserDataManager>.Instance.mPaymentDataManager.PayBtnClick(mPaymentShowData.mPaymentPro.tId);
    }
}

/// <summary>
/// Slides this scroll view horizontally between x -1000, 0 and 1000 through one TweenPosition,
/// keeping the current local z.
/// </summary>
public class LateralSlide : MonoBehaviour
{

    public TweenPosition tweenPosition;

    Vector3 pos;
    UIScrollView mUIScrollView;

    void Awake()
    {
        mUIScrollView = GetComponent<UIScrollView>();
        mUIScrollView.ResetPosition();
    }

    void Start()
    {

    }

    public void LeftToCenter()
    {
        // The scroll contents go back to their start before every slide.
        mUIScrollView.ResetPosition();

        pos = transform.localPosition;
        tweenPosition.from = new Vector3(-1000, 0, pos.z);
        tweenPosition.to = new Vector3(0, 0, pos.z);

        // Reset comes after from and to are set, so the tween starts at the new from value.
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
    }

    public void CenterToLeft()
    {
        mUIScrollView.ResetPosition();

        pos = transform.localPosition;
        tweenPosition.from = new Vector3(0, 0, pos.z);
        tweenPosition.to = new Vector3(-1000, 0, pos.z);


        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
    }

    public void RightToCenter()
    {
        mUIScrollView.ResetPosition();

        pos = transform.localPosition;
        tweenPosition.from = new Vector3(1000, 0, pos.z);
        tweenPosition.to = new Vector3(0, 0, pos.z);

        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
    }

    public void CenterToRight()
    {
        mUIScrollView.ResetPosition();

        pos = transform.localPosition;
        tweenPosition.from = new Vector3(0, 0, pos.z);
        tweenPosition.to = new Vector3(1000, 0, pos.z);


        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
    }
}

/// <summary>
/// Controller of the VIP and recharge popup. checkLv is both the VIP level on show and its index
/// into vipScriptList, so the list needs a page for every level from 0 up.
/// </summary>
public class VipManager : MonoBehaviour
{
    public UIProgressBar proBar;
    public UILabel vipLv;
    public UILabel nextLv;

    public UILabel kengDieLab;
    public UILabel addBtnLab;
    public UILabel beFanceLab;
    public UILabel vipExpLab;
    public UILabel titleLab;

    public UIGrid payGrid;

    public GameObject vipGrid;
    public GameObject guides;
    public GameObject closeBtn;
    public GameObject vipFloor;
    public GameObject addFloor;
    public GameObject rechargeBtn;
    public GameObject payBuyBtn;
    public GameObject VipInstructions;
    public UIDragScrollView mUIDragScrollView;

    public GameObject leftBtn;
    public GameObject rightBtn;

    int checkLv = 0;

    public List<VipScript> vipScriptList;

    List<GemManager> gemManagerList;

    void Start()
    {
        UIEventListener.Get(leftBtn).onClick = ClickLeftBtn;
        UIEventListener.Get(rightBtn).onClick = ClickRightBtn;
        UIEventListener.Get(rechargeBtn).onClick = ClickRechargeBtn;
        UIEventListener.Get(closeBtn).onClick = CloseVipPanel;
    }

    /// <summary>
    /// Init runs in Awake, so both lists exist before Start wires the buttons and before OnEnable
    /// attaches the packet handler.
    /// </summary>
    void Awake()
    {
        Init();
    }

    void OnEnable()
    {
        // The handler is attached only while the panel is enabled and is removed in OnDisable.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            // After a purchase, every button rereads its purchase record, and the VIP level and
            // progress are recomputed.
            case Opcodes.PAY_BUY:
                foreach (GemManager gemManager in gemManagerList)
                {
                    gemManager.Change();
                }

                AudioManager.Instance.PlayAudio(AudioEnum.sound_ui_185);

                ChangeUserData();

                break;
            default:
                break;
        }

    }

    void Init()
    {
        // The panel opens on the recharge floor.
        vipFloor.SetActive(false);
        addFloor.SetActive(true);
        List<PaymentShowData> paymentShowDataList = Singleton<UserDataManager>.Instance.mPaymentDataManager.GetPaymentShowDataList();

        List<VipLvPro> vipLvProList = Singleton<UserDataManager>.Instance.mVipDataManager.GetVipLvPro();

        vipScriptList = new List<VipScript>();

        gemManagerList = new List<GemManager>();

        foreach (PaymentShowData mPaymentShowData in paymentShowDataList)
        {

            GameObject gameObject = Instantiate(payBuyBtn) as GameObject;

            GemManager gemMgr = gameObject.GetComponent<GemManager>();

            gemManagerList.Add(gemMgr);

            gemMgr.Init(mPaymentShowData);

            gameObject.transform.parent = payGrid.transform;

            gameObject.transform.localPosition = Vector3.zero;

            gameObject.transform.localScale = payBuyBtn.transform.localScale;

            // Each name is 99 minus the sort value, padded to four digits, so name order runs from
            // high tSort to low: tSort 10 gives 0089, ahead of tSort 5 at 0094.
            gameObject.name = (99-mPaymentShowData.mPaymentPro.tSort).ToString("0000");
        }

        foreach (VipLvPro mVipLvPro in vipLvProList)
        {
            GameObject gameObject = Instantiate(VipInstructions) as GameObject;

            VipScript vipScript = gameObject.GetComponent<VipScript>();

            gameObject.transform.parent = vipGrid.transform;

            gameObject.transform.localPosition = Vector3.zero;

            gameObject.transform.localScale = payBuyBtn.transform.localScale;

            vipScript.Init(mVipLvPro);

            // Each page reports the end of a drag, so the shared drag view can be rebound.
            vipScript.mScrollView.onDragFinished += OnDragFinished;

            vipScriptList.Add(vipScript);
        }

        titleLab.text = LabelDescManager.GetStr("VipManager_Charge");

        ChangeUserData();
    }

    /// <summary>
    /// Rebinds the shared drag view to the centred page, but only when its target has been cleared.
    /// </summary>
    void OnDragFinished()
    {
        if (mUIDragScrollView.scrollView == null)
        {
            mUIDragScrollView.scrollView = vipScriptList[checkLv].mScrollView;
        }

    }

    void ChangeUserData()
    {
        // Jumps to the user's current level. vipScriptList must hold an entry at that index.
        checkLv = Singleton<UserDataManager>.Instance.mVipDataManager.GetVipLv();

        mUIDragScrollView.scrollView = vipScriptList[checkLv].mScrollView;

        vipLv.text = checkLv.ToString();

        nextLv.text = (Singleton<UserDataManager>.Instance.mVipDataManager.GetVipLv() + 1).ToString();

        
        // A next-level requirement of 0 hides the guide text.
        if (Singleton<UserDataManager>.Instance.mVipDataManager.GetNextLvNeedGold() == 0)
        {
            guides.SetActive(false);
        }
        else
        {
            guides.SetActive(true);
            kengDieLab.text = LabelDescManager.GetStr("VipManager_ChangeUserData_kengDieLab") + " " + Singleton<UserDataManager>.Instance.mVipDataManager.GetNextLvNeedGold().ToString();
        }

        float payGold = Singleton<UserDataManager>.Instance.mVipDataManager.GetPayGold();
        int sumGold = Singleton<UserDataManager>.Instance.mVipDataManager.GetNextLvSumGold();
        vipExpLab.text = payGold + "/" + sumGold;

        // Float division, so a sumGold of 0 gives infinity or NaN instead of throwing.
        proBar.value = payGold / sumGold;

        beFanceLab.text = checkLv.ToString();

        // One language shows a VIP prefix. The same rule is repeated wherever checkLv changes.
        if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo)
        {
            beFanceLab.text = "VIP "+ checkLv.ToString();
        }

        CheckLeftAndRightBtn();
    }

    /// <summary>
    /// The left button shows only above level 0, and the right button only below the last page.
    /// </summary>
    void CheckLeftAndRightBtn()
    {
        if (checkLv > 0)
        {
            leftBtn.SetActive(true);
        }
        else
        {
            leftBtn.SetActive(false);
        }

        if (checkLv < vipScriptList.Count - 1)
        {
            rightBtn.SetActive(true);
        }
        else
        {
            rightBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Slides the current page out to the right and the level below in from the left, rebinds the
    /// drag view, then lowers checkLv by one.
    /// </summary>
    void ClickLeftBtn(GameObject sender)
    {
        if (checkLv > 0)
        {
            vipScriptList[checkLv].CenterToRight();

            vipScriptList[checkLv - 1].LeftToCenter();

            mUIDragScrollView.scrollView = vipScriptList[checkLv - 1].mScrollView;

            checkLv--;

            beFanceLab.text = checkLv.ToString();

            if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo)
            {
                beFanceLab.text = "VIP " + checkLv.ToString();
            }

            CheckLeftAndRightBtn();
        }
    }

    /// <summary>
    /// Mirror of ClickLeftBtn: the current page leaves to the left, the next level enters from the
    /// right, and checkLv rises by one.
    /// </summary>
    void ClickRightBtn(GameObject sender)
    {
        if (checkLv < vipScriptList.Count - 1)
        {
            vipScriptList[checkLv].CenterToLeft();

            vipScriptList[checkLv + 1].RightToCenter();

            mUIDragScrollView.scrollView = vipScriptList[checkLv + 1].mScrollView;

            checkLv++;

            beFanceLab.text = checkLv.ToString();

            if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo)
            {
                beFanceLab.text = "VIP " + checkLv.ToString();
            }

            CheckLeftAndRightBtn();
        }
    }

    /// <summary>
    /// Toggles between the two floors. Entering the VIP floor reads the level from the user's VIP
    /// attribute, not the VIP data manager. It then activates only that level's page through
    /// ResetPos and binds the drag view to it.
    /// </summary>
    void ClickRechargeBtn(GameObject sender)
    {
        if (NGUITools.GetActive(vipFloor))
        {
            vipFloor.SetActive(false);
            addFloor.SetActive(true);
            addBtnLab.text = "VIP";
            titleLab.text = LabelDescManager.GetStr("VipManager_Charge");
        }
        else
        {
            addBtnLab.text = LabelDescManager.GetStr("VipManager_Charge");
            titleLab.text = LabelDescManager.GetStr("VipManager_Privilege");
            int lv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
            checkLv = lv;
            beFanceLab.text = checkLv.ToString();

            if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo)
            {
                beFanceLab.text = "VIP " + checkLv.ToString();
            }

            for (int i = 0; i < vipScriptList.Count; i++)
            {
                vipScriptList[i].ResetPos(i, checkLv);
            }

            mUIDragScrollView.scrollView = vipScriptList[checkLv].mScrollView;
            CheckLeftAndRightBtn();


            vipFloor.SetActive(true);
            addFloor.SetActive(false);
        }
    }

    /// <summary>
    /// Goes through the toggle, so if the VIP floor is already showing this switches back to the
    /// recharge floor.
    /// </summary>
    public void JumpToVip()
    {
        ClickRechargeBtn(gameObject);
    }

    /// <summary>
    /// Only the title changes; the floors are left as they are.
    /// </summary>
    public void JumpToRecharge()
    {
        titleLab.text = LabelDescManager.GetStr("VipManager_Charge");
    }

    void CloseVipPanel(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }

}

/// <summary>
/// One VIP level's description page. Each slide moves it between x -1000, 0 and 1000 at y 128, and
/// each activates the page first so the tween can run.
/// </summary>
public class VipScript : MonoBehaviour
{
    public TweenPosition tweenPosition;

    Vector3 pos;
    public UILabel DescriptionLab;
    public UIScrollView mScrollView;

    bool isStart;

    void Awake()
    {
        mScrollView = GetComponent<UIScrollView>();
    }

    void Start()
    {

    }

    public void Init(VipLvPro vipLvPro)
    {
        isStart = true;
        DescriptionLab.text = vipLvPro.tDesc;
        mScrollView.ResetPosition();
    }

    /// <summary>
    /// Only the page whose index matches the user's level stays active, with its label centred.
    /// Every other page has its label moved to x 1000 and is deactivated.
    /// </summary>
    public void ResetPos(int numVipLv, int userVipLv)
    {
        if (numVipLv == userVipLv)
        {
            this.gameObject.SetActive(true);
            DescriptionLab.transform.localPosition = new Vector3(0, 128, 0);
        }
        else
        {
            DescriptionLab.transform.localPosition = new Vector3(1000, 128, 0);
            this.gameObject.SetActive(false);
        }
        mScrollView.ResetPosition();
    }

    public void LeftToCenter()
    {
        this.gameObject.SetActive(true);
        pos = transform.localPosition;
        tweenPosition.from = new Vector3(-1000, 128, 0);
        tweenPosition.to = new Vector3(0, 128, 0);

        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
    }

    public void CenterToLeft()
    {
        this.gameObject.SetActive(true);
        tweenPosition.ResetToBeginning();
        tweenPosition.from = new Vector3(0, 128, 0);
        tweenPosition.to = new Vector3(-1000, 128, 0);
        tweenPosition.PlayForward();
    }

    public void RightToCenter()
    {
        this.gameObject.SetActive(true);
        pos = transform.localPosition;
        tweenPosition.from = new Vector3(1000, 128, 0);
        tweenPosition.to = new Vector3(0, 128, 0);

        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
    }

    public void CenterToRight()
    {
        this.gameObject.SetActive(true);

        pos = transform.localPosition;
        tweenPosition.from = new Vector3(0, 128, 0);
        tweenPosition.to = new Vector3(1000, 128, 0);


        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
    }
}


/// <summary>
/// Reward-draw popup. Init fills the grid with one item per reward, and after layout the chest
/// Animator plays. ShowGoods, MoveObj and HideMoveObj then reveal the items one by one, with index
/// as the cursor.
/// </summary>
public class ChostScript : MonoBehaviour
{
    public UISprite pirceImg;
    public GameObject BtnObj;
    public GameObject againBtn;
    public GameObject okBtn;
    public UILabel Price;
    public UILabel AgainLab;
    public UISprite light;
    public UISprite backGround;
    public UIGrid grid;
    public GameObject goods;
    public GameObject moveObj;
    public TweenAlpha objA;
    public TweenPosition objP;
    public TweenScale objS;
    public GameObject closeBtn;
    public GameObject obstacle;
    public Animator chostObj;
    public Animator allStarObj;
    public GameObject StarObj;
    public TipsShowScript tipsScript;

    public TweenPosition chostTween;
    public TweenScale chostTweenS;
    public TweenScale ChostStarS;
    public TweenAlpha stopStarTween;
    public UISprite[] stopStar;
    public TweenScale[] stars01;
    public TweenPosition[] starP;
    public WineManager mWineManager;
    /// <summary>
    /// Rewards of the current draw, in grid order. HideAllOfChostObj clears it.
    /// </summary>
    private List<RewardGoodPro> mGoodProist = new List<RewardGoodPro>();

    /// <summary>
    /// Item views kept across draws and reused by position. It can be longer than the current
    /// reward list.
    /// </summary>
    private List<WineGoodsScrpit> mGoodList;
    private LuckyBoxData mLuckBoxData;

    private int index;
    private int isfin;
    private bool gold;
    private bool isOne;

    void Start()
    {
        UIEventListener.Get(againBtn).onClick = GetAgain;
        UIEventListener.Get(okBtn).onClick = GetClose;

    }

    public void Init(LuckyBoxData LuckBoxData, bool isgold, int mPrice, bool OneOrTen)
    {
        // The list must exist before HideAllOfChostObj walks it.
        if (mGoodList == null)
        {
            mGoodList = new List<WineGoodsScrpit>();
        }
        HideAllOfChostObj();
        mLuckBoxData = LuckBoxData;


        chostObj.gameObject.SetActive(false);


        allStarObj.gameObject.SetActive(false);

        // Gold draws use rStar sprites and the red lights; other draws use gStar and the blue
        // lights. Star sprites are rewritten only when the first one differs, and isOne picks the
        // one-draw or ten-draw label.
        if (isgold)
        {
            if ((starP[0].GetComponent<UISprite>().spriteName) != "rStar")
            {
                for (int i = 0; i < starP.Length; i++)
                {
                    starP[i].GetComponent<UISprite>().spriteName = "rStar";
                }

                for (int i = 0; i < stopStar.Length; i++)
                {
                    stopStar[i].spriteName = "rStar";
                }
            }
            
            
            light.spriteName = "redLight01";
            backGround.spriteName = "redLight02";

            pirceImg.spriteName = "yuanbao";

            gold = true;
            isOne = OneOrTen;
            if (isOne)
            {
                AgainLab.text = LabelDescManager.GetStr("ChostScript_GetOne");
            }
            else
            {
                AgainLab.text = LabelDescManager.GetStr("ChostScript_GetTen");
            }
        }
        else
        {   
            if ((starP[0].GetComponent<UISprite>().spriteName) != "gStar")
            {
                for(int i =0; i < starP.Length;i++)
                {
                    starP[i].GetComponent<UISprite>().spriteName = "gStar";
                }

                for (int i = 0; i < stopStar.Length; i++)
                {
                    stopStar[i].spriteName = "gStar";
                }
            }
            
            light.spriteName = "blueLight01";
            backGround.spriteName = "blueLight02";
            pirceImg.spriteName = "biaozi001";

            gold = false;
            isOne = OneOrTen;
            if (isOne)
            {
                AgainLab.text = LabelDescManager.GetStr("ChostScript_GetOne");
            }
            else
            {
                AgainLab.text = LabelDescManager.GetStr("ChostScript_GetTen");
            }
        }

        pirceImg.MakePixelPerfect();

        index = 0;

        List<RewardGoodPro> reGoodBoxPro = Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.mRewardGoodProList;
        int i1 = 0;
        // The grid stays invisible until it has been laid out.
        grid.GetComponent<UIWidget>().alpha = 0;
        // Existing views are reused by position, and new ones are created only when the list is
        // too short. The names 0000, 0001 and so on keep them in reward order.
        foreach (RewardGoodPro mReGooBoxPro in reGoodBoxPro)
        {
            if (i1 < mGoodList.Count)
            {
                mGoodList[i1].gameObject.SetActive(true);
                mGoodList[i1].Init(mReGooBoxPro);
                mGoodList[i1].gameObject.name = i1.ToString("0000");
            }
            else
            {
                GameObject gameObject =GameObject.Instantiate(goods) as GameObject;

                WineGoodsScrpit mWineGoodsScrpit = gameObject.GetComponent<WineGoodsScrpit>();

                gameObject.transform.parent = grid.transform;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localScale = goods.transform.localScale;
                mWineGoodsScrpit.Init(mReGooBoxPro);
                mGoodList.Add(mWineGoodsScrpit);
                gameObject.name = i1.ToString("0000");
            }
            
            mGoodProist.Add(mReGooBoxPro);
            i1++;
        }

        grid.repositionNow = true;

        // Assigned, not added, so each Init replaces the previous handler. After layout the items
        // are hidden again for the reveal, and the chest animation plays at 30 times speed when
        // isShowAmin is set.
        grid.onReposition = () =>
        {
            grid.GetComponent<UIWidget>().alpha = 1;
            for (int i = 0; i < mGoodList.Count; i++)
            {
                mGoodList[i].gameObject.SetActive(false);
            }

            chostObj.enabled = true;
            chostObj.gameObject.SetActive(true);
            if (mWineManager.isShowAmin)
            {
                chostObj.speed = 30;
            }
            else
            {
                chostObj.speed = 1;
            }
            chostObj.Play("Chost Animation");
        };
    }

    //为道具一个个弹出做的重复计数函数()
    public void ShowGoods()
    {
        // While items remain, the marker flies to the next slot. After the last one, the buttons
        // appear, the blocker is lifted, and the price for a repeat draw of the same size is
        // shown.
        if (index < mGoodProist.Count)
        {
            MoveObj(mGoodList[index].transform.localPosition);
        }
        else
        {
            BtnObj.SetActive(true);
            obstacle.SetActive(false);
            if (isOne)
            {
                Price.text = mLuckBoxData.GetPriceOneStr();
            }
            else
            {
                Price.text = mLuckBoxData.GetPriceTenStr();
            }
        }       
    }

    private void MoveObj(Vector3 pos)
    {
        // Skip mode shows every item at once and moves index to the end, so ShowGoods goes
        // straight to the button state.
        if (mWineManager.isShowAmin)
        {
            ShowAllHideMoveObj();
            index = mGoodProist.Count;
            ShowGoods();
        }
        else
        {
            moveObj.SetActive(true);

            // The marker grows from zero to double size and fades in while moving from (0, 160, 0)
            // to the item's slot.
            objS.from = new Vector3(0, 0, 1);
            objS.to = new Vector3(2, 2, 1);

            objA.from = 0;
            objA.to = 1;

            objP.from = new Vector3(0, 160, 0);
            objP.to = pos;

            objA.ResetToBeginning();
            objP.ResetToBeginning();
            objS.ResetToBeginning();

            objA.PlayForward();
            objP.PlayForward();
            objS.PlayForward();
        }
    }

    //饮魂壶移动
    public void ChostObjMove()
    {
        // The chest rises 160 units and shrinks to 0.7 while the stop stars fade in.
        stopStarTween.gameObject.SetActive(true);

        chostTween.from = new Vector3(0,0,0);
        chostTween.to = new Vector3(0,160,0);


        chostTweenS.from = new Vector3(1,1,1);
        chostTweenS.to = new Vector3(0.7f,0.7f,0.7f);

        stopStarTween.from = 0;
        stopStarTween.to = 1;

        chostTween.ResetToBeginning();
        chostTweenS.ResetToBeginning();
        stopStarTween.ResetToBeginning();

        stopStarTween.PlayForward();
        chostTween.PlayForward();
        chostTweenS.PlayForward();
    }

    public void ChostStarMove()
    {
        for (int i = 0; i < starP.Length; i++)
        {
            // Each star goes back to its tween start and to scale one before replaying. stars01
            // must be at least as long as starP.
            starP[i].transform.localPosition = starP[i].from;
            starP[i].ResetToBeginning();
            starP[i].PlayForward();

            stars01[i].transform.localScale = Vector3.one;
            stars01[i].ResetToBeginning();
            stars01[i].PlayForward();
        }

        allStarObj.enabled = true;

        allStarObj.gameObject.SetActive(true);
        allStarObj.Play("AllMoveStarAnimation");

        ChostStarS.from = new Vector3(0,0,1);
        ChostStarS.to = new Vector3(1.2f,1.2f,1f);

        ChostStarS.ResetToBeginning();
        ChostStarS.PlayForward();
    }

    public void HideMoveObj()
    {
        moveObj.SetActive(false);
        // Shows the item just reached. A hero card opens the tips popup and does not call
        // ShowGoods, so the next reveal has to be started elsewhere. Any other card advances index
        // and continues at once.
        mGoodList[index].gameObject.SetActive(true);
        if (index < mGoodProist.Count)
        {
            if (mGoodProist[index].mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
            {
                tipsScript.gameObject.SetActive(true);
                tipsScript.Init(mGoodProist[index],
                                1);
                index++;

                // While a guide step is active, the novice guide queue is resumed.
                if (NoviceLead.instance != null)
                {
                    if (Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum != GuildeProIdEnum.GUIDE_NULL)
                    {
                        Debuger.Log("继续");
                        NoviceLead.instance.PlayQueue();
                    }
                }
            }
            else
            {
                index++;
                ShowGoods();
            }
        }
    }

    private void ShowAllHideMoveObj()
    {
        // Counts by the current reward list, so views left over from a larger earlier draw stay
        // hidden.
        for (int i = 0; i < mGoodProist.Count; i++)
        {
            mGoodList[i].gameObject.SetActive(true);
        }
    }

    void GetAgain(GameObject sender)
    {
        mWineManager.ClickAgainBtn();
    }

    private void HideAllOfChostObj()
    {
        // Returns to the pre-draw state: all items hidden, chest tweens at their start values,
        // buttons hidden, the blocker on, and the reward list emptied for the next Init.
        for (int i = 0; i < mGoodList.Count; i++)
        {
            mGoodList[i].gameObject.SetActive(false);
        }

        chostTween.from = new Vector3(0, 0, 0);
        chostTween.to = new Vector3(0, 160, 0);

        chostTweenS.from = new Vector3(1, 1, 1);
        chostTweenS.to = new Vector3(0.7f, 0.7f, 0.7f);

        stopStarTween.gameObject.SetActive(false);
        StarObj.SetActive(false);
        BtnObj.SetActive(false);
        obstacle.SetActive(true);

        chostTween.ResetToBeginning();
        chostTweenS.ResetToBeginning();

        mGoodProist.Clear();

    }


    void GetClose(GameObject sender)
    {
        // Resets first, so the next opening starts from the hidden state.
        HideAllOfChostObj();
        gameObject.SetActive(false);
    }

}
