/*
 * Runs the dice mini-game panel for the current hero. The start button checks the limits and
 * starts the shaking animation, the big and small buttons send the guess to the server, and
 * AnimaStop reveals the returned dice face before GameOver plays the win or lose result. Refresh
 * rebuilds the labels from the hero's IllustrationsData and the global dice count. The stored
 * cover rotation, the tween states and the chained coroutines are shared across these steps, so
 * InitGamePart must run before any other method.
 */
using UnityEngine;
using System.Collections;

public class DestinyGamePart : MonoBehaviour
{
    //大小转换按钮控制
    public UIButton bigBtn;
    public TweenScale bigTween;
    public GameObject bigGou;
    public TweenScale smallTween;
    public UIButton smallBtn;
    public GameObject smallGou;
    //开始按钮
    public GameObject startBtn;
    public TweenScale startTween;
    public UILabel startLabel;
    //可活动次数
    public UILabel numLabel;

    //当前好感度
    public UILabel powerLabel;

    //骰子动画相关
    public UISpriteAnimation siceAnimaSprite;
    public UISprite sprite;
    int pow;
    public bool isBig = true;
    /// <summary>
    /// Face sprite shown before any roll; AnimaStop later replaces it with the server's dice
    /// number.
    /// </summary>
    string resultName = "siceNum01";
    public UILabel gameNumLabel;
    public GameObject addGameNumBtn;
    //结算相关
    public UISprite blackSprite;
    public TweenScale winTween1;
    public TweenAlpha winAlpha1;
    public TweenScale winTween2;
    public TweenAlpha winAlpha2;
    public Animator lostAnimator1;
    public Animator lostAnimator2;
    public GameObject winPart;
    public GameObject lostPart;
    public GameObject resultPart;

    //骰子盖
    public TweenPosition shaizigaiTween;
    public Animator shaizigaiAnima;
    /// <summary>
    /// Cover's starting rotation, captured in InitGamePart and restored by RefreshShaizigai each
    /// time the cover is reset.
    /// </summary>
    Quaternion shaizigaiRotation;
    /// <summary>
    /// Wires the button handlers and puts the panel in its idle state; big and small stay disabled
    /// until ShaizigaiDown enables them. It must run before RefreshShaizigai, which relies on the
    /// rotation captured at its end.
    /// </summary>
    public void InitGamePart()
    {
        UIEventListener.Get(startBtn).onClick = OnStartBtn;
        UIEventListener.Get(addGameNumBtn).onClick = OnAddGameNumBtn;
        UIEventListener.Get(bigBtn.gameObject).onClick = OnBigBtn;
        UIEventListener.Get(smallBtn.gameObject).onClick = OnSmallBtn;

        
        sprite.spriteName = resultName;
        siceAnimaSprite.gameObject.SetActive(false);
        Refresh();
        resultPart.SetActive(false);

        UnBigSmallBtn(false);

        shaizigaiRotation = shaizigaiTween.transform.localRotation;
    }

    /// <summary>
    /// Returns the panel to idle: start button and label shown, no dice animation, cover hidden and
    /// rewound, no guess ticks, and big and small disabled.
    /// </summary>
    public void RefreshGamePart()
    {
        Refresh();
        UnBigSmallBtn(false);
        siceAnimaSprite.enabled = false;
        siceAnimaSprite.gameObject.SetActive(false);
        startBtn.SetActive(true);
        startLabel.gameObject.SetActive(true);
        shaizigaiTween.gameObject.SetActive(false);
        startTween.ResetToBeginning();
        startTween.enabled = false;
        RefreshShaizigai();
        bigGou.SetActive(false);
        smallGou.SetActive(false);
    }

    public void RefreshShaizigai()
    {
        shaizigaiTween.ResetToBeginning();
        shaizigaiTween.enabled = false;
        shaizigaiTween.transform.localRotation = shaizigaiRotation;
        shaizigaiAnima.enabled = false;
    }


    //button响应，开始抛骰子
    void OnStartBtn(GameObject btn)
    {
        // The hero id must be a key of mIllustrationsDataDic, or the indexer throws; Refresh and
        // GameOver share this precondition.
        int id= DestinyManager.Instance.heroPro.GetId();
        IllustrationsData data = Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic[id];
        //判断该角色已掷骰次数
        if (data.tDiceNum >= Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumFateOneHeroDiceMaxNum))
        {
            GlobalModule.Instance.ShowTips (LabelDescManager.GetStr ("DestinyGamePart_OnStartBtn_tips1")); return;
        }

        //判断骰子还剩多少
        if (Singleton<UserDataManager>.Instance.mIllustrationsDataManager.tDiceNum <= 0)
        {
            GlobalModule.Instance.ShowTips (LabelDescManager.GetStr ("DestinyGamePart_OnStartBtn_tips2")); return;
        }
        //如果好感度已经100
        if (data.tLv >= 100)
        {
            GlobalModule.Instance.ShowTips (LabelDescManager.GetStr ("DestinyGamePart_OnStartBtn_tips3")); return;
        }
        //如果正在播放动画（此时如果玩家点选骰子）
        if (shaizigaiAnima.gameObject.activeSelf)
        {
            
            return;
        }
        AnimaPlaying();
    }
    void OnBigBtn(GameObject btn)
    {
        // Both buttons are disabled before sending, so only one guess goes out per roll; true
        // means big, and the tick marks the chosen side.
        UnBigSmallBtn(false);
        bigGou.SetActive(true);    
        Singleton<SendPacket>.Instance.FATE_DICE(DestinyManager.Instance.heroPro.tId, true);
    }
    void OnSmallBtn(GameObject btn)
    {
        UnBigSmallBtn(false);
        smallGou.SetActive(true);
        Singleton<SendPacket>.Instance.FATE_DICE(DestinyManager.Instance.heroPro.tId, false);
    }


    void UnBigSmallBtn(bool isenabled)
    {
        bigBtn.isEnabled = isenabled;
        bigTween.enabled = isenabled;
        smallBtn.isEnabled = isenabled;
        smallTween.enabled = isenabled;
    }

    /// <summary>
    /// Starts a roll: resets the cover, plays the frame animation from its first frame and moves
    /// the cover tween forward. The start button stays hidden until AnimaStop shows it again.
    /// </summary>
    public void AnimaPlaying()
    {
        RefreshShaizigai();
        siceAnimaSprite.gameObject.SetActive(true);
        siceAnimaSprite.Reset();
        startBtn.SetActive(false);
        siceAnimaSprite.enabled = true;
        shaizigaiTween.gameObject.SetActive(true);
        shaizigaiTween.PlayForward();
        shaizigaiTween.enabled = true;
        shaizigaiAnima.enabled = false;

        Refresh();
    }

    /// <summary>
    /// Reveals the rolled face, building the sprite name from the server's dice number; for
    /// example, mDiceNum 5 becomes "siceNum05" through the "00" format. ShaizigaiUp then calls
    /// GameOver after 0.6 seconds, and the start button reappears with its label hidden and
    /// startTween running until ReSetResult restores them.
    /// </summary>
    public void AnimaStop()
    {
        UnBigSmallBtn(false);

        shaizigaiAnima.Play("Fate_Shaizigai"); 
        shaizigaiAnima.enabled = true;
        StartCoroutine(ShaizigaiUp());
        siceAnimaSprite.enabled = false;
        siceAnimaSprite.gameObject.SetActive(false);
        sprite.spriteName = "siceNum" + Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mFateDiceBackMsg.mDiceNum.ToString("00");
        startBtn.SetActive(true);
        startLabel.gameObject.SetActive(false);
        startTween.enabled = true;
        Refresh();
    }

    public void GameOver()
    {
        // Reads the win flag from the stored dice reply. Only a win shows the love effect with the
        // hero's tWinStreakReward and updates affection.
        bool win= Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mFateDiceBackMsg.mIsWin;
        //结算
        ShowResult(win);
        //好感信息更新
        if (win)
        {
            int id= DestinyManager.Instance.heroPro.GetId();
            IllustrationsData data= Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic[id];
            DestinyManager.Instance.ShowLove(data.tWinStreakReward);

            DestinyManager.Instance.SetPow();//设置好感度
        }
        
    }
    public void SetPower(int num)
    {
        powerLabel.text = num.ToString();
    }

    /// <summary>
    /// numLabel shows this hero's used rolls against the configured maximum, powerLabel shows the
    /// hero's win-streak reward, and gameNumLabel shows the dice left overall.
    /// </summary>
    public void Refresh()
    {
        int id = DestinyManager.Instance.heroPro.GetId();
        IllustrationsData data = Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic[id];
        int num= Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumFateOneHeroDiceMaxNum);
        numLabel.text = string.Format( LabelDescManager.GetStr("DestinyGamePart_GameNumPre"),data.tDiceNum, num);
        powerLabel.text = data.tWinStreakReward.ToString();
        gameNumLabel.text = string.Format( LabelDescManager.GetStr("DestinyGamePart_GameNum"), Singleton<UserDataManager>.Instance.mIllustrationsDataManager.tDiceNum);
    }

    //弹出购买对话框
    void OnAddGameNumBtn(GameObject btn)
    {
        // Builds the price tip from the configured cost and amount, logs the click with a count of
        // 1, and passes FATE_DICE_BUY as the tip's callback.
        int num = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_FATE_DICE_BUY_COST);
        int numAdd = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_FATE_DICE_BUY_NUM);
        string content = string.Format(LabelDescManager.GetStr("DestinyGamePart_AddGameNum"), num, numAdd);

        Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyFateDice, 1);//购买点击统计
        GlobalModule.Instance.ShowTips(content, Singleton<SendPacket>.Instance.FATE_DICE_BUY);
    }

    /// <summary>
    /// Hides both win tweens and both lose animators, empties the black fill and starts the reveal
    /// chain: TimeBlackTween, then TimeWinLost, then ReSetResult.
    /// </summary>
    void ShowResult(bool win)
    {
        StopCoroutine("TimeBlackTween");
        StopCoroutine("TimeWinLost");

        resultPart.SetActive(true);
        winTween1.ResetToBeginning();
        winAlpha1.ResetToBeginning();
        winTween1.gameObject.SetActive(false); 
        winTween2.ResetToBeginning();
        winAlpha2.ResetToBeginning();
        winTween2.gameObject.SetActive(false);
        lostAnimator1.gameObject.SetActive(false);
        lostAnimator2.gameObject.SetActive(false);
        blackSprite.fillAmount = 0;
        
        StartCoroutine(TimeBlackTween(win));
    }

    /// <summary>
    /// Second stage, 0.3 seconds after the first: shows the second win tween or plays fallDown on
    /// the second lose animator, then schedules the one-second reset.
    /// </summary>
    IEnumerator TimeWinLost(bool win)
    {
        yield return new WaitForSeconds(0.3f);
        if (win)
        {
            winTween2.gameObject.SetActive(true);
            winTween2.enabled = true;
            winAlpha2.enabled = true;
        }
        else
        {
            lostAnimator2.Play("fallDown");
            lostAnimator2.enabled = true;
            lostAnimator2.gameObject.SetActive(true);
        }
        StartCoroutine(ReSetResult());
    }

    /// <summary>
    /// Fills the black sprite by 0.1 every 0.01 seconds by starting a fresh copy of itself at each
    /// step. From 0, about ten steps reach 1; it then shows the first win or lose element and
    /// starts TimeWinLost.
    /// </summary>
    IEnumerator TimeBlackTween(bool win)
    {
        yield return new WaitForSeconds(0.01f);
        blackSprite.fillAmount += 0.1f;
        if (blackSprite.fillAmount < 1)
        {
            StartCoroutine(TimeBlackTween(win));
        }
        else
        { 
            if (win)
            {
                winTween1.gameObject.SetActive(true);
                winTween1.enabled = true;
                winAlpha1.enabled = true;  
            }
            else
            {
                lostAnimator1.Play("fallDown");
                lostAnimator1.enabled = true;
                lostAnimator1.gameObject.SetActive(true);
                
            }
            StartCoroutine(TimeWinLost(win));
        }
    }
    /// <summary>
    /// One second after the second stage, hides the result and returns the start label and tween to
    /// their idle state.
    /// </summary>
    IEnumerator ReSetResult()
    {
        yield return new WaitForSeconds(1);
        resultPart.SetActive(false);
        lostAnimator2.enabled = false;
        lostAnimator1.enabled = false;
        startLabel.gameObject.SetActive(true);
        startTween.ResetToBeginning();
        startTween.enabled = false;
    }

    /// <summary>
    /// Clears the previous guess ticks and enables big and small so the player can guess; OnBigBtn
    /// and OnSmallBtn disable them again.
    /// </summary>
    public void ShaizigaiDown()
    {
        bigGou.SetActive(false);
        smallGou.SetActive(false);
        UnBigSmallBtn(true);
    }

    /// <summary>
    /// Lets the cover lift animation play for 0.6 seconds, then hides the cover and settles the
    /// round.
    /// </summary>
    IEnumerator ShaizigaiUp()
    {
        yield return new WaitForSeconds(0.6f);
        shaizigaiAnima.enabled = false;
        shaizigaiAnima.gameObject.SetActive(false);
        GameOver();
    }

}
