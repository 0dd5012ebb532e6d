/*
 * Drives the rune draw panel, which runs a three-reel single draw and a quick batch draw and holds
 * the auto-decompose colour setting. The start buttons check exploit and league contribution, then
 * send a request packet; a single draw costs the configured amount and a quick draw costs ten
 * times that amount. StartRuneGame and StartQuickRunes then play the draw from the reward lists
 * kept by the rune data manager. When all three reels have stopped, IsGameOver hands the results
 * to runesAnima and allows another single draw. The decompose popup sends the chosen colour to the
 * server and mirrors it in the button label and in runesAnima.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// 虎符图
/// </summary>
public class RuneGamePanel : MonoBehaviour
{
    /// <summary>
    /// Button wired in Start to OnStartRuneGameBtn.
    /// </summary>
    public GameObject startRuneGameBtn;    
    public ScrollPart scrollPart1;
    public ScrollPart scrollPart2;
    public ScrollPart scrollPart3;
    /// <summary>
    /// Starts true so the first single draw can be requested; StartRuneGame clears it and
    /// IsGameOver sets it again once every reel has stopped.
    /// </summary>
    public bool isGameOver = true;
    public RunesAnima runesAnima;

    #region 虎符表情
    public UILabel runeExpMc;       //虎符经验
    public UILabel runeChipMc;      //碎片
    public UILabel costLabelzg;     //开始一次需要功勋
    public UILabel costLabelbg;     //开始一次需要帮贡
    public UILabel runesContributionLabel;      //帮贡总数
    public UILabel runesTips;       //卡虎符提示
    #endregion

    #region 分解

    public GameObject resolvePop;           //分解框
    public GameObject popLabel1;            //绿名
    public GameObject popLabel2;            //蓝名
    public GameObject popLabel3;            //无
    public UILabel resolveBtnLabel;         //分解按钮上显示
    #endregion

    /// <summary>
    /// Base entries of the current single draw, filled by StartRuneGame and passed to runesAnima by
    /// IsGameOver.
    /// </summary>
    public List<RunesBasePro> runesBaseList;
    public List<RunesData> runesProList;
    public int rewardRunesExp = 0;

    /// <summary>
    /// Colour chosen in the decompose popup; SetResolveBtn reads the data manager's value instead
    /// of this field.
    /// </summary>
    public CommonColorTypeEnum resolveValue;    //分解颜色
    /// <summary>
    /// These strings are looked up once, when the component is created.
    /// </summary>
    string greenString = LabelDescManager.GetStr("RuneGamePanel_greenString");
    string blueString = LabelDescManager.GetStr("RuneGamePanel_blueString");
    string nResolveString = LabelDescManager.GetStr("RuneGamePanel_nResolveString");


    #region 快速
    public GameObject quickRunesStopBtn;
    public GameObject quickRunesPanel;
    public RuneQuick quickRunesPrefab;
    /// <summary>
    /// Quick-draw entries created by InitQuickRunes; ResetQuickRunes destroys them and clears the
    /// list.
    /// </summary>
    private List<RuneQuick> quickRunesList = new List<RuneQuick>();
    public GameObject quickBlackBg;
    public GameObject quickRunesStartBtn;
    public RunesQuickBg quickRunesMoveBg;
    public UILabel quickRunesCostLabel_bg;
    public UILabel quickRunesCostLabel_zg;

    #endregion


    /// <summary>
    /// 捐赠
    /// </summary>
    public Donations donations;

    /// <summary>
    /// Wires every button, hides the reel background and the decompose popup, and syncs the
    /// decompose label with the stored setting. The quick-draw cost labels show ten times the
    /// per-draw exploit and contribution costs; for example, a cost of 50 is shown as 500.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(startRuneGameBtn).onClick = OnStartRuneGameBtn;
        UIEventListener.Get(popLabel1).onClick = OnPopLabel1;
        UIEventListener.Get(popLabel2).onClick = OnPopLabel2;
        UIEventListener.Get(popLabel3).onClick = OnPopLabel3;
        UIEventListener.Get(resolveBtnLabel.gameObject).onClick = OnResolveBtnLabel;


        UIEventListener.Get(quickRunesStartBtn).onClick = OnStartQuickRunesBtn;
        UIEventListener.Get(quickRunesStopBtn).onClick = StopQuickRunes;

        runesAnima.bgClip.SetActive(false);
        SetResolveBtn();
        resolvePop.SetActive(false);
        int expCost = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RUNES_EXCHANGE_COST_EXPLOIT);
        int bgCost = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RUNES_EXCHANGE_COST_CONTRIBUTION);
        int viplimit = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RUNES_EXCHANGE_QUICK_VIP_LIMIT);
        SetQuickRunesCostLabel();
        quickRunesCostLabel_zg.text = LabelDescManager.GetStr("GlobalModule_ATTR_EXPLOLT_string") + string.Format(":{0}", (expCost * 10).ToString());
        quickRunesCostLabel_bg.text = LabelDescManager.GetStr("runesContributionLabel") + (bgCost * 10).ToString();

        quickRunesPanel.SetActive(false);

        ShowRunesTipsOver();
    }


    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    /// <param name="startRuneGameBtn"></param>
    public void OnStartRuneGameBtn(GameObject startRuneGameBtn)
    {
        // Requests are ignored while reels from the previous draw are still spinning.
        if (isGameOver == true)
        {
            int expCost = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RUNES_EXCHANGE_COST_EXPLOIT);
            if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_EXPLOLT, expCost) == true)
            {
                //帮贡主
                int defaultContribution = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RUNES_EXCHANGE_COST_CONTRIBUTION);
                // If the player's league contribution is below one draw's cost, a tip is shown
                // with GotoDonations as its callback, and no packet is sent.
                if (defaultContribution > Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tContribute)
                {
                    //提示前往捐赠                    
                    GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("RuneGamePanel_OnStartQuickRunesBtn"), GotoDonations);

                    return;
                }
                Singleton<SendPacket>.Instance.RUNES_EXCHANGE();
            }
        }
    }


    /// <summary>
    /// Quick-draw request. It first checks the configured VIP limit, then checks exploit and
    /// contribution at ten times the single cost, and only then sends the quick-exchange packet.
    /// </summary>
    public void OnStartQuickRunesBtn(GameObject quickRunesBtn)
    {
        //vip等级


        int viplimit = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RUNES_EXCHANGE_QUICK_VIP_LIMIT);
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV) < viplimit)
        {
            //提示

            GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("RuneGamePanel_OnStartQuickRunesBtn_vip"), viplimit));
            return;
        }

        int expCost = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RUNES_EXCHANGE_COST_EXPLOIT);
        if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_EXPLOLT, expCost * 10) == true)
        {
            //帮贡主
            int defaultContribution = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RUNES_EXCHANGE_COST_CONTRIBUTION);
            if (defaultContribution * 10 > Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tContribute)
            {
                //提示前往捐赠                    
                GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("RuneGamePanel_OnStartQuickRunesBtn"), GotoDonations);


                return;
            }
            Singleton<SendPacket>.Instance.RUNES_EXCHANGE_QUICK();
        }
    }

    /// <summary>
    /// 开始翻牌游戏
    /// </summary>
    public void StartRuneGame()
    {
        // Needs at least three entries, one for each reel.
        runesBaseList = Singleton<UserDataManager>.Instance.mRunesDataManager.mRewardRunesBaseProList;
        runesAnima.tweenPositionState = RunesAnima.TweenPositionState.START;
        isGameOver = false;
        //开始动画
        runesAnima.bgClip.SetActive(true);
        // Rune ids are turned into zero-based reel positions by subtracting 1001; for example, id
        // 1003 stops its reel at position 2.
        int startId = 1001;
        scrollPart1.PlayRuneGame(runesBaseList[0].tRunesId - startId);
        scrollPart2.PlayRuneGame(runesBaseList[1].tRunesId - startId);
        scrollPart3.PlayRuneGame(runesBaseList[2].tRunesId - startId);


    }


    /// <summary>
    /// Opens the quick panel and starts the spawning coroutine at reward index 0. Any list left
    /// from before is cleared here without destroying its objects.
    /// </summary>
    public void StartQuickRunes()
    {        
        quickRunesList.Clear();
        quickRunesPanel.SetActive(true);

        quickRunesMoveBg.StartMoving();
        StartCoroutine(InitQuickRunes(0));
    }


    /// <summary>
    /// Hiding the panel here also makes a running InitQuickRunes stop at its next check.
    /// </summary>
    public void StopQuickRunes(GameObject btn)
    {
        ResetQuickRunes();


    }

    /// <summary>
    /// Spawns up to two entries from the quick reward list, waits 0.4 seconds, then starts itself
    /// again at the next index. This repeats until the list is used up or the panel has been
    /// hidden; after that it resets the quick panel.
    /// </summary>
    IEnumerator InitQuickRunes(int dex)
    {
        List<RunesPro> runesList = Singleton<UserDataManager>.Instance.mRunesDataManager.mQuickExchangeRewardList;
        for (int i = 0; i < 2; i++)            //一次做两个
        {
            if (dex >= runesList.Count)
            {

                break;
            }

            RuneQuick tmp = NGUITools.AddChild(quickRunesPanel, quickRunesPrefab.gameObject).GetComponent<RuneQuick>();
            quickRunesList.Add(tmp);


            // Cycles the starting position through 1, 2 and 3; for example, index 4 gives position
            // 2.
            int startDex = (dex % 3) + 1;

            // stopDex stays 1 when the rune's colour falls under the current auto-decompose
            // setting. It becomes 2 otherwise: under GREEN for any non-green rune, under BLUE for
            // anything other than green or blue. Any other setting keeps 1 for every rune.
            int stopDex = 1;
            switch (Singleton<UserDataManager>.Instance.mRunesDataManager.tRuneDecomposeType)
            {
                case CommonColorTypeEnum.COMMON_COLOR_GREEN:
                    if (runesList[dex].tCommonColorType != CommonColorTypeEnum.COMMON_COLOR_GREEN)
                    {
                        stopDex = 2;
                    }
                    break;
                case CommonColorTypeEnum.COMMON_COLOR_BLUE:
                    if (runesList[dex].tCommonColorType != CommonColorTypeEnum.COMMON_COLOR_BLUE && runesList[dex].tCommonColorType != CommonColorTypeEnum.COMMON_COLOR_GREEN)
                    {
                        stopDex = 2;
                    }
                    break;
            }

            tmp.InitRunes(startDex, stopDex, runesList[dex].tRunesImg);
            dex++;
        }

        yield return new WaitForSeconds(0.4f);

        // A panel hidden by StopQuickRunes ends the chain, even if rewards remain.
        if (dex < runesList.Count && quickRunesPanel.activeSelf == true)
        {
            StartCoroutine(InitQuickRunes(dex));
        }
        else
        {
            ResetQuickRunes();

        }
    }


    /// <summary>
    /// 设置内容
    /// </summary>
    public void SetResolveBtn()
    {
        // Values other than base, green or blue leave the label and popup buttons as they are.
        switch (Singleton<UserDataManager>.Instance.mRunesDataManager.tRuneDecomposeType)
        {
            case CommonColorTypeEnum.COMMON_COLOR_BASE:
                resolveBtnLabel.text = nResolveString;
                PopLabelActive(3);
                break;
            case CommonColorTypeEnum.COMMON_COLOR_GREEN:
                resolveBtnLabel.text = greenString;
                PopLabelActive(1);
                break;
            case CommonColorTypeEnum.COMMON_COLOR_BLUE:
                resolveBtnLabel.text = blueString;
                PopLabelActive(2);
                break;
        }
    }

    /// <summary>
    /// 显示文字
    /// </summary>
    public void ShowRunesTips()
    {
        runesTips.gameObject.SetActive(true);
    }
    /// <summary>
    /// 去掉文字
    /// </summary>
    public void ShowRunesTipsOver()
    {
        runesTips.gameObject.SetActive(false);
    }

    #region 分解btn

    /// <summary>
    /// Popup choices 1–3 all follow the same order: hide the popup, store the colour locally and in
    /// runesAnima, send it to the server, then update the label and the disabled option.
    /// </summary>
    public void OnPopLabel1(GameObject popLabel1)
    {
        resolvePop.SetActive(false);
        resolveValue = CommonColorTypeEnum.COMMON_COLOR_GREEN;
        runesAnima.resolveValue = CommonColorTypeEnum.COMMON_COLOR_GREEN;
        //发送服务器
        Singleton<SendPacket>.Instance.RUNES_AUTO_DECOMPOSE_SET(CommonColorTypeEnum.COMMON_COLOR_GREEN);
        resolveBtnLabel.text = greenString;
        PopLabelActive(1);
    }

    public void OnPopLabel2(GameObject popLabel2)
    {
        resolvePop.SetActive(false);
        resolveValue = CommonColorTypeEnum.COMMON_COLOR_BLUE;
        runesAnima.resolveValue = CommonColorTypeEnum.COMMON_COLOR_BLUE;
        Singleton<SendPacket>.Instance.RUNES_AUTO_DECOMPOSE_SET(CommonColorTypeEnum.COMMON_COLOR_BLUE);
        resolveBtnLabel.text = blueString;
        PopLabelActive(2);
    }

    public void OnPopLabel3(GameObject popLabel3)
    {
        resolvePop.SetActive(false);
        resolveValue = CommonColorTypeEnum.COMMON_COLOR_BASE;
        runesAnima.resolveValue = CommonColorTypeEnum.COMMON_COLOR_BASE;
        Singleton<SendPacket>.Instance.RUNES_AUTO_DECOMPOSE_SET(CommonColorTypeEnum.COMMON_COLOR_BASE);
        resolveBtnLabel.text = nResolveString;
        PopLabelActive(3);
    }

    public void OnResolveBtnLabel(GameObject resolveBtnLabel)
    {
        // Toggles the popup open or closed on each press.
        resolvePop.SetActive(!resolvePop.activeSelf);
    }


    #endregion

    /// <summary>
    /// 判断
    /// </summary>
    public void IsGameOver()
    {
        // Acts only once all three reels report they have stopped. Until then, calls do nothing
        // and isGameOver stays false.
        if (scrollPart1.isPlaying == false && scrollPart2.isPlaying == false && scrollPart3.isPlaying == false)
        {
            runesProList = Singleton<UserDataManager>.Instance.mRunesDataManager.mRewardRunesDataoList;
            // Pairs the reel base entries with the reward data from the data manager, so both
            // lists must refer to the same draw.
            StartCoroutine(runesAnima.TimerStartAnimation(runesBaseList, runesProList));

            isGameOver = true;
        }
    }


    /// <summary>
    /// Enables all three popup options and then disables the current one, so the active choice
    /// can't be picked again. 1 is green, 2 is blue and 3 is base. Any other value leaves all three
    /// enabled and leaves runesAnima unchanged.
    /// </summary>
    void PopLabelActive(int dex)
    {
        popLabel1.GetComponent<UIButton>().isEnabled = true;
        popLabel2.GetComponent<UIButton>().isEnabled = true;
        popLabel3.GetComponent<UIButton>().isEnabled = true;
        switch (dex)
        {
            case 1:
                popLabel1.GetComponent<UIButton>().isEnabled = false;
                runesAnima.resolveValue = CommonColorTypeEnum.COMMON_COLOR_GREEN;
                break;
            case 2:
                popLabel2.GetComponent<UIButton>().isEnabled = false;
                runesAnima.resolveValue = CommonColorTypeEnum.COMMON_COLOR_BLUE;
                break;
            case 3:
                popLabel3.GetComponent<UIButton>().isEnabled = false;
                runesAnima.resolveValue = CommonColorTypeEnum.COMMON_COLOR_BASE;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stops the moving background, hides the panel, and destroys every spawned quick entry before
    /// clearing the list.
    /// </summary>
    void ResetQuickRunes()
    {
        quickRunesMoveBg.isPlaying = false;
        quickRunesPanel.SetActive(false);
        foreach (var a in quickRunesList)
        {
            a.Destroy();
        }
        quickRunesList.Clear();
    }

    /// <summary>
    /// The quick-draw labels turn red when the player has less than ten times a cost and green
    /// otherwise. The single-draw labels use NGUI colour markup: [ff0000] for red when
    /// unaffordable, [ffff00] for yellow otherwise, closed with [-]. For example, an exploit cost
    /// of 50 with 40 held gives ":[ff0000]50[-]".
    /// </summary>
    public void SetQuickRunesCostLabel()
    {
        int expCost = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RUNES_EXCHANGE_COST_EXPLOIT);
        int bgCost = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_RUNES_EXCHANGE_COST_CONTRIBUTION);
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT) < expCost * 10)
        {
            quickRunesCostLabel_zg.color = Color.red;
        }
        else
        {
            quickRunesCostLabel_zg.color = Color.green;
        }
        if (Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tContribute < bgCost * 10)
        {
            quickRunesCostLabel_bg.color = Color.red;
        }
        else
        {
            quickRunesCostLabel_bg.color = Color.green;
        }
        string zgString = LabelDescManager.GetStr("GlobalModule_ATTR_EXPLOLT_string");
        string bgString = LabelDescManager.GetStr("runesContributionLabel");
        string expColor = string.Empty;
        string contributionColor = string.Empty;
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT) < expCost)
        {
            expColor = ":[ff0000]" + expCost.ToString() + "[-]";
        }
        else
        {
            expColor = ":[ffff00]" + expCost.ToString() + "[-]";
        }
        if (Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tContribute < bgCost)
        {
            contributionColor = "[ff0000]" + bgCost.ToString() + "[-]";
        }
        else
        {
            contributionColor = "[ffff00]" + bgCost.ToString() + "[-]";
        }
        costLabelzg.text = zgString + expColor;
        costLabelbg.text = bgString + contributionColor;
    }


    /// <summary>
    /// Callback for the "not enough contribution" tip; it opens the donations panel.
    /// </summary>
    void GotoDonations()
    {
        donations.gameObject.SetActive(true);
    }
}
