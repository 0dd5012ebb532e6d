/*
 * Drives a hero fate screen with three tabs (hero, game, gift) that slide their backgrounds, a
 * fate level and exp display that counts up toward new values, a gift grid, a level reward panel
 * and a rules popup. InitPow, or FirstPow picking the first list hero whose portrait sprite name
 * is not "wenhao", selects the hero. getPowNow then derives the in-level exp and the span from the
 * fate tables, and ShowPowAdd moves displayed copies of those values toward them in 0.1 s ticks.
 * Giving a gift or claiming a reward only sends a packet. OnReceive, subscribed only while
 * enabled, refreshes gifts, fate, rewards or the game part when the matching reply arrives.
 * SetReward has to run before ShowRewards, because it sets the rewardId that ShowRewards reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DestinyManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first DestinyManager whose Start runs; later instances leave it unchanged,
    /// and Instance returns null before any Start.
    /// </summary>
    private static DestinyManager instance;
    public static DestinyManager Instance
    {
        get { return DestinyManager.instance; }
    }

    public UIToggle heroBtn;
    public UIToggle gameBtn;
    public UIToggle giftBtn;

    public GameObject rewardBtn;
    
    public GameObject heroPanel;
    public GameObject gamePanel;
    public GameObject giftPanel;
    
    //右侧选择背景动画
    public TweenPosition tweenHero;
    public TweenPosition tweenGame;
    public TweenPosition tweenGift;

    public UILabel heroName;
    public UISprite heroLv;
    public UISlider slider;
    public UILabel powerLabel;
    public UILabel levelLabel;
    public UITexture heroPic;

    public GameObject backBtn;

    /// <summary>
    /// Currently selected tab; starts as heroBtn and is replaced on every click of a different tab,
    /// even when TweenOut skips its animation.
    /// </summary>
    private UIToggle nowBtn;
    /// <summary>
    /// Tween of the tab chosen by the last NowState call; TweenOut plays it forward before NowState
    /// moves it to the new tab, so the old tab's background slides out and TweenIn later reverses
    /// the new tab's.
    /// </summary>
    private TweenPosition nowTween;
    //动画开关
    private bool tweenState = true;

    /// <summary>
    /// Hero whose fate is shown; set by InitPow, and every fate and reward method reads its id, so
    /// they need InitPow to have run first.
    /// </summary>
    public HeroPro heroPro;

    #region //礼品

    /// <summary>
    /// One DestinyGift per shop entry flagged for this screen, built in InitGift and refreshed by
    /// RefreshGift.
    /// </summary>
    List<DestinyGift> destinyGiftList;

    public GameObject lovePrefab;
    public IllustrationManage illustrationManage;
    public IllustrationHero illustrationHero;

    #endregion

    #region //规则说明

    public GameObject explain;
    public GameObject explainBlack;
    public GameObject explainBtn;
    public GameObject explainClose;
    public UILabel explainLabel;

    #endregion

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Cached because SetReward, ShowRewardPoint and ShowRewards switch it on and off.
        rewardBtnAnimator = rewardBtn.GetComponent<Animator>();

        InitGift();

        // Starts on the hero tab with its tween selected but not played, so the first click on
        // another tab slides the hero background out.
        nowBtn = heroBtn;
        NowState();

        RefreshGift();
        
        UIEventListener.Get(rewardBtn).onClick = OnRewardBtn;
        UIEventListener.Get(getRewardBtn.gameObject).onClick = OnGetRewardBtn;
        UIEventListener.Get(closeRewardBtn).onClick = OnCloseRewardBtn;

        UIEventListener.Get(heroBtn.gameObject).onClick = OnHeroBtn;
        UIEventListener.Get(giftBtn.gameObject).onClick = OnGiftBtn;
        UIEventListener.Get(gameBtn.gameObject).onClick = OnGameBtn;
        UIEventListener.Get(backBtn).onClick = OnBackBtn;

        UIEventListener.Get(explainBlack).onClick = OnExplainBlackBtn;
        UIEventListener.Get(explainClose).onClick = OnExplainBlackBtn;
        UIEventListener.Get(explainBtn).onClick = OnExplainBtn;
        
        InitExplain();
        // Starts hidden; ShowRewards only fills the grid while the panel is active.
        rewardPanel.SetActive(false);
    }

    private void InitExplain()
    {
        explain.SetActive(false);
        // The stored text uses '|' as its line separator; replacing it with newlines lets the
        // label break lines.
        explainLabel.text=LabelDescManager.GetStr("Fate_Wanfashuoming_middle").Replace("|","\n");
    }

    void OnHeroBtn(GameObject btn)
    {
        // Clicking the tab already selected does nothing, so its tween is not played again.
        if (nowBtn == heroBtn)
        {
            return;
        }

        nowBtn = heroBtn;
        TweenOut();
    }

    void OnGiftBtn(GameObject btn)
    {
        if (nowBtn == giftBtn)
        {
            return;
        }

        nowBtn = giftBtn;
        TweenOut();
    }

    void OnGameBtn(GameObject btn)
    {
        if (nowBtn == gameBtn)
        {
            return;
        }

        nowBtn = gameBtn;

        // The game part is refreshed before the slide so it shows current data when its tab
        // appears.
        destinyGamePart.RefreshGamePart();

        TweenOut();
    }


    #region //奖励

    public GameObject rewardPanel;
    public UIGrid rewardGrid;
    public GameObject rewardPrefab;

    private int rewardId;
    public UIButton getRewardBtn;
    public GameObject closeRewardBtn;
    public UILabel rewardLabel;

    private Animator rewardBtnAnimator;
    public GameObject rewardPoint;
    public UILabel rewardPointLabel;


    void OnRewardBtn(GameObject btn)
    {
        // Activated first because ShowRewards fills the grid only when the panel is active.
        rewardPanel.SetActive(true);
        ShowRewards();
    }

    void OnGetRewardBtn(GameObject btn)
    {
        // Only sends the claim; the label, red point and panel update when the FATE_GET_REWARD
        // reply reaches OnReceive.
        Singleton<SendPacket>.Instance.FATE_GET_REWARD(heroPro.GetId());
    }

    void OnCloseRewardBtn(GameObject btn)
    {
        rewardPanel.SetActive(false);
    }

    #endregion

    #region 页签动画
    public void TweenOut()
    {
        // While a slide is pending (tweenState false), further calls do nothing until TweenIn
        // runs, so a tab click in that window changes nowBtn but neither plays a tween nor updates
        // nowTween.
        if (tweenState == true)
        {
            tweenState = false;
            nowTween.enabled = true;
            nowTween.PlayForward();
            // Runs after PlayForward so the outgoing tab's tween is the one played; nowTween then
            // switches to the new tab for TweenIn.
            NowState();
        }
    }

    public void TweenIn()
    {
        // Reverses the new tab's tween and re-arms TweenOut; it has an effect only after a
        // TweenOut.
        if (tweenState == false)
        {
            tweenState = true;
            nowTween.enabled = true;
            nowTween.PlayReverse();
        }
    }
    #endregion

    /// <summary>
    /// 设置英雄缘分信息
    /// </summary>
    public void FirstPow()
    {
        // Takes the first hero in list order whose portrait sprite name is not "wenhao"; if every
        // entry has that name, nothing is initialised.
        foreach (var item in illustrationManage.heroList)
        {
            if (item.heroPic.spriteName != "wenhao")
            {
                InitPow(item);
                SetReward();
                destinyGamePart.InitGamePart();
                break;
            }
        }
    }

    /// <summary>
    /// 传入前端
    /// </summary>
    /// <param name="illustrationHero"></param>
    public void InitPow(IllustrationHero illustrationHero)
    {
        // Kept so ShowPowAdd can update this hero's love label on each level-up.
        this.illustrationHero = illustrationHero;

        heroPro = illustrationHero.data;
        int heroId = heroPro.GetId();

        heroName.text = heroPro.GetName();

        // Resources.Load returns null when no asset exists at HeroTex/<tImgName>, which leaves the
        // texture empty.
        heroPic.mainTexture = Resources.Load("HeroTex/" + heroPro.tImgName) as Texture;

        heroLv.spriteName = heroPro.mHeroNamePro.heroLvShowImg;

        getPowNow();

        // The real values are copied into the displayed ones so a newly chosen hero shows its fate
        // at once instead of counting up from the previous hero's figures.
        powNowText = powNow;
        powLevelText = powLevel;
        powAllText=powAll;

        powerLabel.text = powNow + "/" + powAll;
        levelLabel.text = powLevel.ToString();
        SetBar();

        // SetReward must come before ShowRewards because it sets rewardId, which ShowRewards uses
        // to pick the reward list.
        SetReward();
        ShowRewards();
    }

    /// <summary>
    /// 更改英雄当前缘分值
    /// </summary>
    public void SetPow()
    {
        // The targets are recomputed first; SetBar still draws the displayed values, which
        // ShowPowAdd then moves toward those targets.
        getPowNow();
        SetBar();
        // Stopping by name first leaves at most one count-up chain running; Unity's string
        // StopCoroutine only affects coroutines started with the same string, so both calls use
        // the name.
        StopCoroutine("ShowPowAdd");
        StartCoroutine("ShowPowAdd");
    }

    /// <summary>
    /// Real fate values: exp within the current level, exp needed to finish it, and the level.
    /// </summary>
    int powNow;
    int powAll;
    int powLevel;
    /// <summary>
    /// Displayed copies of the three values above, advanced by ShowPowAdd toward the real ones.
    /// </summary>
    int powNowText;
    int powAllText;
    int powLevelText;
    /// <summary>
    /// Amount added to the displayed exp on each 0.1 s tick.
    /// </summary>
    int powPreAdd;
    
    /// <summary>
    /// 获得所需要的缘分值
    /// </summary>
    private void getPowNow()
    {
        int heroId = heroPro.GetId();

        // Exp is cumulative: in-level exp is the hero's tExp minus the tExp of the level-table row
        // for the current level.
        IllustrationsData illustrationsData = Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic[heroId];
        powLevel = illustrationsData.tLv;

        FateTypePro fateTypePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mFateTypeProList.Find(o => o.tHeroNamePro == heroId);
        FateLvPro fateLvPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mFateLvProList.Find(o => o.tType == fateTypePro.tFateType && o.tLv == powLevel);
        

        // Level 100 is treated as the cap: no next-level row is looked up, and the zeroed span
        // makes SetBar draw an empty bar.
        if (powLevel != 100)
        {
            FateLvPro fateLvProNext = Singleton<UserDataManager>.Instance.downLoadDataManager.mFateLvProList.Find(o => o.tType == fateTypePro.tFateType && o.tLv == powLevel + 1);
            // Example: current row tExp 200, next row 350, hero tExp 260 gives powNow 60 and
            // powAll 150.
            powNow = illustrationsData.tExp - fateLvPro.tExp;
            powAll = fateLvProNext.tExp - fateLvPro.tExp;

            // Row for the level currently displayed, which lags powLevel while a count-up is
            // running.
            FateLvPro fateLvProTmp = Singleton<UserDataManager>.Instance.downLoadDataManager.mFateLvProList.Find(o => o.tType == fateTypePro.tFateType && o.tLv == powLevelText);
            // The step is the integer tenth of (tExp minus powNowText plus that row's tExp),
            // replaced by 1 when the tenth is 1 or less, so the count-up always advances.
            powPreAdd=((illustrationsData.tExp-powNowText+fateLvProTmp.tExp)/10)>1? ((illustrationsData.tExp-powNowText+fateLvProTmp.tExp)/10):1;
        }
        else
        {
            powNow = 0;
            powAll = 0;
            powPreAdd = 0;
            // powLevelText is not reset, so a display below the cap still climbs one level per
            // tick in ShowPowAdd, because 0 ≥ 0 triggers each level-up.
            powNowText = 0;
            powAllText = 0;
        }
    }
    
    /// <summary>
    /// 更改显示
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowPowAdd()
    {
        // Each call performs one tick and, if the display is still behind, restarts itself to
        // schedule the next one.
        yield return new WaitForSeconds(0.1f);

        // While the displayed level is behind, the displayed level's span is filled; each time it
        // fills, any excess is dropped and the next level starts from 0.
        if (powLevelText < powLevel)
        {
            powNowText += powPreAdd;
            // Example: span 150, shown 140, step 44 gives 184, so the display moves to the next
            // level at 0.
            if (powNowText >= powAllText)
            {
                powNowText = 0;
                ++powLevelText;
                illustrationHero.loveLabel.text = powLevelText.ToString();
                ShowLevelUp();
                // At the cap the span becomes 0, so the bar empties and the chain stops on the
                // next tick.
                if (powLevelText == 100)
                {
                    powAllText = 0;
                }
                else
                {
                    FateTypePro fateTypePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mFateTypeProList.Find(o => o.tHeroNamePro == heroPro.GetId());
                    FateLvPro fateLvPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mFateLvProList.Find(o => o.tType == fateTypePro.tFateType && o.tLv == powLevelText);
                    FateLvPro fateLvProNext = Singleton<UserDataManager>.Instance.downLoadDataManager.mFateLvProList.Find(o => o.tType == fateTypePro.tFateType && o.tLv == powLevelText + 1);

                    powAllText = fateLvProNext.tExp - fateLvPro.tExp;
                }
                // Recomputes the reward label and red point from the stored fate data on each
                // displayed level-up.
                SetReward();
            }
            SetBar();
            StopCoroutine("ShowPowAdd");
            StartCoroutine("ShowPowAdd");
        }
        else if (powNowText < powNow)
        {
            // Same level: the display counts up within it; an overshoot is clamped to powNow and
            // ends the chain, while an exact hit schedules one more tick that finds nothing to do.
            powNowText += powPreAdd;
            if (powNowText > powNow)
            {
                powNowText = powNow;
                SetBar();
            }
            else
            {
                SetBar();
                StopCoroutine("ShowPowAdd");
                StartCoroutine("ShowPowAdd");
            }
        }

        // The labels are rewritten on every tick, including a final tick that changes nothing.
        if (levelLabel.text != powLevelText.ToString())
        {
            levelLabel.text = powLevelText.ToString();
        }
        powerLabel.text = powNowText + "/" + powAllText;
    }

    /// <summary>
    /// 缘分进度条
    /// </summary>
    private void SetBar()
    {
        // A zero span (the level-100 cap) would make the float division give NaN or infinity, so
        // the bar is set to empty instead.
        if (powAllText == 0)
        {
            slider.value = 0;
        }
        else
        {
            // Example: 60 shown of a 150 span gives 0.4.
            slider.value = powNowText * 1.0f / powAllText;
        }
    }


    /// <summary>
    /// 只决定右上角buttom的状态
    /// </summary>
    private void NowState()
    {
        // If nowBtn matches none of the three tabs, nowTween keeps its previous value.
        if (nowBtn == heroBtn)
        {
            nowTween = tweenHero;
        }
        else if (nowBtn == gameBtn)
        {
            nowTween = tweenGame;
        }
        else if (nowBtn == giftBtn)
        {
            nowTween = tweenGift;
        }
    }

    #region 礼品

    private void InitGift()
    {
        // Called once from Start; each call would add new children under giftGrid while the list
        // keeps only that call's items.
        Dictionary<int, ShopPro> shopDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList;
        destinyGiftList = new List<DestinyGift>();
        foreach(ShopPro shopPro in shopDic.Values)
        {
            // Only entries flagged tIsDestiny appear, each as its own instance of giftPrefab under
            // giftGrid.
            if (shopPro.tIsDestiny)
            {
                DestinyGift destinyGift = NGUITools.AddChild(giftGrid.gameObject, giftPrefab).GetComponent<DestinyGift>();
                destinyGiftList.Add(destinyGift);
                destinyGift.InitGift(shopPro);
            }
        }
    }

    public UIGrid giftGrid;
    public GameObject giftPrefab;

    public UILabel giftBuyNumLable;

    //刷新所有礼品数量信息
    private void RefreshGift()
    {
        foreach (DestinyGift destinyGift in destinyGiftList)
        {
            destinyGift.RefreshNum();
        }

        //刷新每日可购买次数
        int vipLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
        // The daily limit comes from the VIP table row indexed by the player's current VIP level.
        VipLvPro vipLvPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList[vipLv];
        int buyNum = Singleton<UserDataManager>.Instance.mIllustrationsDataManager.tShopBuyNum;
        // The format receives the stored purchase count (tShopBuyNum) and the VIP limit, in that
        // order.
        giftBuyNumLable.text = string.Format(LabelDescManager.GetStr("DestinyManager_GiftBuyNum"), buyNum, vipLvPro.tDailyFateShopBuyNum);
    }

    //赠送礼品
    public void UseGift(int itemProId)
    {
        // Sends one of the item to the current hero; gift counts, fate values and the floating exp
        // text update when the FATE_SEND reply reaches OnReceive.
        Singleton<SendPacket>.Instance.FATE_SEND(heroPro.GetId(),itemProId, 1);
    }
    #endregion

    #region 奖励

    private void SetReward()
    {
        int heroId = heroPro.GetId();
        IllustrationsData illustrationsData = Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic[heroId];
        // The next reward shown belongs to level tRewardLv + 1.
        int lastRewardLv = illustrationsData.tRewardLv;
        // At 100 there is no next reward: the label switches to its final text and rewardId keeps
        // its last value.
        if (lastRewardLv == 100)
        {
            rewardLabel.text = string.Format(LabelDescManager.GetStr("DestinyManager_rewardLabel_over"));

            ShowRewardPoint(false);
            return;
        }
        // A row of this hero's fate type whose special level equals the next level overrides the
        // level table's reward for that level.
        FateTypePro fateTypePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mFateTypeProList.Find(o => o.tHeroNamePro == heroPro.GetId() && o.tLvSpecil == (lastRewardLv + 1));
        if (fateTypePro == null)
        {
            FateTypePro fateTypeProTmp=Singleton<UserDataManager>.Instance.downLoadDataManager.mFateTypeProList.Find(o => o.tHeroNamePro == heroPro.GetId());
            FateLvPro fateLvPro=Singleton<UserDataManager>.Instance.downLoadDataManager.mFateLvProList.Find(o => o.tType==fateTypeProTmp.tFateType&& o.tLv==(lastRewardLv + 1));
            rewardId = fateLvPro.tRewardId;
        }
        else
        {
            rewardId = fateTypePro.tRewardId;
        }
        rewardLabel.text = string.Format(LabelDescManager.GetStr("DestinyManager_rewardLabel"), (lastRewardLv + 1));

        // The point appears while the fate level is above the last rewarded level, that is, while
        // a reward can be claimed.
        if (illustrationsData.tRewardLv < illustrationsData.tLv)
        {
            ShowRewardPoint(true);
        }
        else
        {
            ShowRewardPoint(false);
        }
    }


    private void ShowRewardPoint(bool show)
    {
        int heroId = heroPro.GetId();
        IllustrationsData illustrationsData = Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic[heroId];
        int lastRewardLv = illustrationsData.tRewardLv;
        int nowFateLv = illustrationsData.tLv;

        rewardBtnAnimator.enabled = show;
        rewardPoint.SetActive(show);
        // Shows how many levels are still unrewarded; for example, fate level 7 with reward level
        // 4 shows 3.
        rewardPointLabel.text = (nowFateLv - lastRewardLv).ToString();
        if (!show)
        {
            // Disabling an Animator leaves the transform where it was, so giftBtn's rotation is
            // copied to undo any rotation the button was left with.
            rewardBtn.transform.localRotation = giftBtn.transform.localRotation;
        }
    }

    /// <summary>
    /// Pool of reward item objects reused across ShowRewards calls; extras are hidden, not
    /// destroyed.
    /// </summary>
    List<GameObject> rewardPrefabTempList =new  List<GameObject>();

    public void ShowRewards()
    {
        int heroId = heroPro.GetId();
        IllustrationsData illustrationsData = Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataDic[heroId];
        int lastRewardLv = illustrationsData.tRewardLv;
        // The grid is rebuilt only below the cap and while the panel is shown; OnRewardBtn calls
        // this again after opening the panel.
        if (lastRewardLv != 100)
        {
            if (rewardPanel.activeSelf)
            {
                int num = 0;
                foreach (RewardGoodPro rewardGoodPro in Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[rewardId].mRewardGoodProList)
                {
                    if (num < rewardPrefabTempList.Count)
                    {
                        rewardPrefabTempList[num].SetActive(true);
                        // Reused items are reset to a fixed local position before the grid lays
                        // them out again.
                        rewardPrefabTempList[num].transform.localPosition = new Vector3(-100, 0, 0);
                    }
                    else
                    {
                        GameObject temp = NGUITools.AddChild(rewardGrid.gameObject, rewardPrefab);
                        rewardPrefabTempList.Add(temp);
                    }

                    KitBagAtlasManager.Instance.SetSprite(rewardPrefabTempList[num].GetComponent<UISprite>(), rewardGoodPro.mCard.GetImg());
                    rewardPrefabTempList[num].GetComponentInChildren<UILabel>().text = rewardGoodPro.mCard.GetName() + " X" + rewardGoodPro.mRewardNum;
                    num++;
                }
                // Pool entries beyond this reward's item count are hidden.
                for (int i = num; i < rewardPrefabTempList.Count; ++i)
                {
                    rewardPrefabTempList[i].gameObject.SetActive(false);
                }
                // Asks UIGrid to lay out its active children again.
                rewardGrid.repositionNow = true;
            }
        }
        // The claim button and the reward button's animator follow the same condition as the red
        // point in SetReward.
        if (lastRewardLv < illustrationsData.tLv)
        {
            getRewardBtn.isEnabled = true;
            rewardBtnAnimator.enabled = true;
        }
        else
        {
            getRewardBtn.isEnabled = false;
            rewardBtnAnimator.enabled = false;
        }
    }

    #endregion

    /// <summary>
    /// 显示亲密度变化
    /// </summary>
    public void ShowLove(int num)
    {
        // Each call spawns a new element under this object showing num; nothing here removes it.
        DestinyLove love = NGUITools.AddChild(gameObject, lovePrefab).GetComponent<DestinyLove>();
        love.transform.localPosition = new Vector3(100, 0, 0);
        love.ShowLabel(num);
    }


    public GameObject levelUpPrefab;

    /// <summary>
    /// 显示亲密度增加特效
    /// </summary>
    public void ShowLevelUp()
    {
        GameObject go = NGUITools.AddChild(gameObject, levelUpPrefab);
        // Spawned once per displayed level passed in ShowPowAdd, at a fixed local position.
        go.transform.localPosition = new Vector3(-372, -234, 0);
    }

    #region 规则说明

    /// <summary>
    /// Used by both the dark backdrop and the close button.
    /// </summary>
    public void OnExplainBlackBtn(GameObject btn)
    {
        explain.SetActive(false);
    }

    public void OnExplainBtn(GameObject btn)
    {
        explain.SetActive(true);
    }

    #endregion

    public void OnBackBtn(GameObject btn)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }

    #region//接受包

    private void OnEnable()
    {
        // The subscription lasts only while the object is enabled, so replies are ignored while
        // the screen is hidden; OnDisable removes it so the static event does not keep calling a
        // disabled screen.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    private void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(Opcodes opCode)
    {
        // Each reply triggers the refresh for its action; opcodes not listed are ignored.
        switch (opCode)
        {
            case Opcodes.SHOP_BUY:
                RefreshGift();
                break;
            case Opcodes.FATE_SEND:
                RefreshGift();
                // SetPow starts the count-up, and ShowLove displays the exp reported back for this
                // gift.
                SetPow();
                ShowLove(Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mSendBackExp);
                break;
            case Opcodes.FATE_DICE:
                destinyGamePart.AnimaStop();
                break;
            case Opcodes.FATE_DICE_BUY:
                destinyGamePart.Refresh();
                break;
            case Opcodes.FATE_GET_REWARD:
                // SetReward runs first so rewardId points at the next level's reward before the
                // panel redraws.
                SetReward();
                ShowRewards();
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("Resources_PopView_Lobby@FirstPayPanel_TipsPanel_Sprite_Label"));
                break;
            default:
                break;
        }
    }

    #endregion

    //play game

    public DestinyGamePart destinyGamePart;
}
