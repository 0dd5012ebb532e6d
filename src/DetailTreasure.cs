/*
 * Drives the treasure-hunt detail panel, where the text on the main action button doubles as the
 * panel state: search, battle or collect reward. Refresh rewrites that state from the hunt data,
 * and clicks dispatch on it. Search and battle requests go to the server, and OnReceive, attached
 * only while the panel is enabled, refreshes the view, plays the found event's result (silver
 * gained or lost, or a reward box) and opens the fight confirmation. The search button is turned
 * off while a request or effect is pending. A once-a-second coroutine keeps the search count and
 * its refill timer current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DetailTreasure : MonoBehaviour {


    public UILabel nameLabel;
    public UILabel moneyLabel;
    public UILabel timeLabel;
    public UITexture heroTex;
    public GameObject getRewardBtn;
    public UILabel fightingOrSearchLabel;
    public UILabel descriptionLabel;
    public UILabel countLabel;
    public UISprite[] livesSprite;
    public UIGrid rewardGrid;
    public GameObject rewardPrefab;

    /// <summary>
    /// searchBtn and fightingOrSearchBtn are found in Start from the label's parent, so both are
    /// null until Start has run.
    /// </summary>
    private UIButton searchBtn;

    public GameObject getMoneyLabel;

    public GetReward getReward;
    public GameObject closeBox;
    public GameObject buyCountBtn;
    private GameObject fightingOrSearchBtn;
    private ActivityTresaureData activityTreasureData;

    /// <summary>
    /// These localized strings are fetched when the component is constructed and compared with
    /// fightingOrSearchLabel.text to tell the button's mode, so two equal strings would make their
    /// modes indistinguishable.
    /// </summary>
    string mBattleText = LabelDescManager.GetStr("DetailTreasure_mBattleText");
    string mSearchText = LabelDescManager.GetStr("DetailTreasure_mSearchText");
    string mGetRewardText = LabelDescManager.GetStr("DetailTreasure_mGetRewardText");
    ActivityTreasureShowData mActivityTreasureShowData;

    List<RewardItem> rewardSpriteList;

    public BoxShow boxShow;

    public TweenScale backGroundS;

    public TweenAlpha backGroundA;

    public TweenScale backGroundTweenS;

    public TweenAlpha backGroundTweenA;

    public TweenAlpha BlackUp;

	// Use this for initialization
	void Start () {

        closeBox.gameObject.SetActive(false);

        // The clickable button is the label's parent object; the same object supplies searchBtn
        // below.
        fightingOrSearchBtn = fightingOrSearchLabel.transform.parent.gameObject;
        UIEventListener.Get(fightingOrSearchBtn).onClick = RequestFightingOrSearch;
        UIEventListener.Get(getRewardBtn).onClick = GetReward;
        // closeBox and buyCountBtn use +=, so other listeners on those objects are kept, while the
        // two buttons above have their handler replaced.
        UIEventListener.Get(closeBox).onClick += HideRewardBox;

        // When the box reports the end of its playback, PlayEnd reveals the close button that was
        // hidden above.
        boxShow.playEnd += PlayEnd;

        searchBtn = fightingOrSearchBtn.GetComponent<UIButton>();
        getReward.gameObject.SetActive(false);
        backGroundTweenS.gameObject.SetActive(false);
        BlackUp.gameObject.SetActive(false);

        UIEventListener.Get(buyCountBtn).onClick += BuyCount;
    }


	public void Init(ActivityTreasureShowData activityTreasureShowData, ActivityTresaureData activityTreasureData)
    {
        mActivityTreasureShowData = activityTreasureShowData;
        this.activityTreasureData = activityTreasureData;

        SetGetedReward();
        SetLives(activityTreasureData.GetNowLife());
        Refresh();
        // Started by name so that Refresh can stop it with StopCoroutine("UpdateSearchCount").
        StartCoroutine("UpdateSearchCount");

    }

    private void PlayEnd()
    {
        closeBox.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the rewards already gathered in this hunt. Pooled items are reactivated and
    /// reinitialized, missing ones are added under the grid at 0.8 scale, and leftovers are hidden;
    /// e.g. 3 rewards with 5 pooled items show items 0–2 and hide items 3 and 4.
    /// </summary>
    private void SetGetedReward()
    {
        List<RewardGoodPro> mRewardGoodProList = activityTreasureData.GetActivityTreasureReward().mRewardGoodProList;
        if (rewardSpriteList == null)
        {
            rewardSpriteList = new List<RewardItem>();
        }
        for (int i = 0; i < mRewardGoodProList.Count; i++)
        {
            if (i < rewardSpriteList.Count)
            {
                rewardSpriteList[i].gameObject.SetActive(true);
                rewardSpriteList[i].Init(mRewardGoodProList[i]);
                rewardSpriteList[i].transform.localScale = Vector3.one * 0.8f;
            }
            else
            {
                RewardItem tmpRewardItem = NGUITools.AddChild(rewardGrid.gameObject, rewardPrefab).GetComponent<RewardItem>();
                tmpRewardItem.Init(mRewardGoodProList[i]);
                tmpRewardItem.transform.localScale = Vector3.one * 0.8f;
                rewardSpriteList.Add(tmpRewardItem);
            }
        }
        for (int i = mRewardGoodProList.Count; i < rewardSpriteList.Count; i++)
        {
            rewardSpriteList[i].gameObject.SetActive(false);
        }
        rewardGrid.repositionNow = true;

    }

    /// <summary>
    /// Waits one frame, so the close button is deactivated after the click that triggered it has
    /// been handled. It then hides the box and the close button, scrolls the reward list back to
    /// its start and re-enables searching.
    /// </summary>
    IEnumerator SetRewardBoxFalse()
    {
        yield return null;
        closeBox.gameObject.SetActive(false);
        boxShow.gameObject.SetActive(false);
        rewardGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        searchBtn.isEnabled = true;
    }

    void HideRewardBox(GameObject sender)
    {

        StartCoroutine(SetRewardBoxFalse());
    }

    /// <summary>
    /// Shows the first lievsCount life sprites and hides the rest; a count of 0 or less hides all
    /// of them, and a count above the array length shows all of them.
    /// </summary>
    void SetLives(int lievsCount)
    {
        for (int j = 0; j < livesSprite.Length; j++)
        {
            if (j < lievsCount)
            {
                livesSprite[j].gameObject.SetActive(true);
            }
            else
            {
                livesSprite[j].gameObject.SetActive(false);
            }
        }

    }

    void GetReward(GameObject sender)
    {
        getReward.gameObject.SetActive(true);
        getReward.InitTreasure(activityTreasureData);
    }

    /// <summary>
    /// Disables the button and hides any earlier box before acting. The intro also plays in reward
    /// mode when searches remain, because only the battle text is excluded.
    /// </summary>
    void RequestFightingOrSearch(GameObject sender)
    {
        searchBtn.isEnabled = false;
        boxShow.gameObject.SetActive(false);
        // A search with counts left first plays the background tweens; GoShow runs when the
        // intro ends (backGroundTweenS's onFinished, joined in the view).
        if(fightingOrSearchLabel.text != mBattleText && Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SEARCH_NUM) > 0)
        {
            backGroundTweenS.gameObject.SetActive(true);
            BlackUp.gameObject.SetActive(true);
            backGroundS.ResetToBeginning();
            backGroundA.ResetToBeginning();
            backGroundTweenS.ResetToBeginning();
            backGroundTweenA.ResetToBeginning();
            BlackUp.ResetToBeginning();
            backGroundS.PlayForward();
            backGroundA.PlayForward();
            backGroundTweenS.PlayForward();
            backGroundTweenA.PlayForward();
            BlackUp.PlayForward();
        }
        else
        {
            GoShow();
        }
    }

    /// <summary>
    /// Acts on the button's current mode. Search spends a count or, with none left, offers to buy
    /// more; battle asks the server to start a fight only if the troop check passes; reward opens
    /// the reward panel. At the end it re-enables the button and hides the intro backdrop, except
    /// in the no-count branch, which returns early after re-enabling the button.
    /// </summary>
    public void GoShow()
    {
        if (fightingOrSearchLabel.text == mSearchText)
        {
            if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SEARCH_NUM) <= 0)
            {
                int searchCountOriPriece = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TREASURE_SEARCH_NUM_PARICE);
                int searchCountBuy = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TREASURE_SEARCH_NUM_BUY);
               // The total price is the unit price times the bundle size, e.g. 20 × 5 = 100 gold
               // for 5 searches, passed as {0} and {1}.
               string tmpStr = string.Format(LabelDescManager.GetStr("DetailTreasure_NoCountAndEnsureBuySearchCount"), searchCountOriPriece * searchCountBuy, searchCountBuy);
                GlobalModule.Instance.ShowTips(tmpStr, EnsureBuyCount);

                // Records the click on the purchase prompt as a statistic, whether or not the
                // player confirms.
                Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuySearchNum, 1);
                searchBtn.isEnabled = true;
                return;
            }
            else
            {
                Singleton<SendPacket>.Instance.TREASURE_SEARCH(activityTreasureData.tTreasureSliverProId);
            }
        }
        else if (fightingOrSearchLabel.text == mBattleText)
        {
            // If the troop check fails, nothing is sent and the button is simply re-enabled below.
            if (Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(0))
            {
                Singleton<SendPacket>.Instance.TREASURE_START_BATTLE(activityTreasureData.tTreasureProId);
            }
        }
        else if (fightingOrSearchLabel.text == mGetRewardText)
        {
            GetReward(fightingOrSearchBtn);
        }

        searchBtn.isEnabled = true;

        backGroundTweenS.gameObject.SetActive(false);
        BlackUp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same price prompt as the no-count branch of GoShow but with a different text key, offered
    /// from the buy button even while searches remain.
    /// </summary>
    void BuyCount(GameObject sender)
    {
        int searchCountOriPriece = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TREASURE_SEARCH_NUM_PARICE);
        int searchCountBuy = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TREASURE_SEARCH_NUM_BUY);
        string tmpStr = string.Format(LabelDescManager.GetStr("DetailTreasure_EnsureBuySearchCount"), searchCountOriPriece * searchCountBuy, searchCountBuy);

        GlobalModule.Instance.ShowTips(tmpStr, EnsureBuyCount);
        Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuySearchNum, 1);
    }

    /// <summary>
    /// Runs when the prompt is confirmed; the purchase request is sent only if IsGoldEnough accepts
    /// the same total price.
    /// </summary>
    void EnsureBuyCount()
    {
        int searchCountOriPriece = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TREASURE_SEARCH_NUM_PARICE);
        int searchCountBuy = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TREASURE_SEARCH_NUM_BUY);
        if (GlobalModule.Instance.IsGoldEnough(searchCountOriPriece * searchCountBuy))
        {
            Singleton<SendPacket>.Instance.TREASURE_BUY_SEARCH_NUM();
        }
    }

    /// <summary>
    /// The handler is attached only while the panel is enabled, so responses that arrive while it
    /// is hidden are not handled here. The subscribe/unsubscribe pair must stay matched, or the
    /// static event keeps a reference to this panel.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Rebuilds the view from activityTreasureData. It starts in search mode with the hero shown,
    /// switches to battle mode when a pending event exists, or to reward mode with the hero hidden
    /// when the hunt is over, and otherwise stays in search mode with the hero hidden.
    /// </summary>
    void Refresh()
    {
        nameLabel.text = string.Empty;
        moneyLabel.text = activityTreasureData.tSliver.ToString();
        // StopAllCoroutines also ends EnableBtn and SetRewardBoxFalse if they are running. The
        // named countdown is restarted right after, and its first tick runs at once and sets
        // countLabel before the lines below.
        StopAllCoroutines();
        StopCoroutine("UpdateSearchCount");
        StartCoroutine("UpdateSearchCount");
        countLabel.text = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SEARCH_NUM).ToString();
        descriptionLabel.text = string.Empty;
        fightingOrSearchLabel.text = mSearchText;
        heroTex.gameObject.SetActive(true);

        ActivityTreasureEventPro mActivityTreasureEventPro = activityTreasureData.GetActivityTreasureEventPro();
            
        // With no lives left the count shows 0, until the next countdown tick rewrites countLabel
        // from the search attribute.
        if (activityTreasureData.GetNowLife() <= 0)
        {
            countLabel.text = "0";
        }

        if (mActivityTreasureEventPro != null)//寻找到事件啦
        {
            //添加 Hero立绘啦
            descriptionLabel.text = mActivityTreasureEventPro.tDescForUser;
            fightingOrSearchLabel.text = mBattleText;
            Debuger.LogError(mActivityTreasureEventPro.tType);
            switch (mActivityTreasureEventPro.tType)
            {
                case TreasureEventEnum.TREASURE_EVENT_SEE_USER:
                    TreasureEventEnemyUserInfo mTreasureEventEnemyUserInfo = activityTreasureData.GetEnemyUserInfo();
                    heroTex.mainTexture = Resources.Load("HeroTex/" + mTreasureEventEnemyUserInfo.mEnemyHeroPro.tImgName) as Texture;
                    // Produces, for example, "Lv:25 " followed by the enemy's nickname.
                    nameLabel.text = 
                        "Lv:" + 
                        mTreasureEventEnemyUserInfo.mEnemyLv + 
                        " " + 
                        mTreasureEventEnemyUserInfo.mEnemyNickName;
                    // The shared elite reference is cleared for a player enemy and set for a
                    // monster, so for these two event types it matches the event shown.
                    Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro = null;
                    break;
                case TreasureEventEnum.TREASURE_EVENT_SEE_MONSTER:
                    ElitePro tmpElitePro = activityTreasureData.GetElitePro();
                    heroTex.mainTexture = Resources.Load("HeroTex/" + tmpElitePro.GetMainHeroPro().tImgName) as Texture;
                    nameLabel.text = tmpElitePro.GetMainHeroPro().tName;
                    Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityElitePro = tmpElitePro;
                    break;
            }
            descriptionLabel.text = mActivityTreasureEventPro.tDescForUser;

        }
        else
        {
            if (activityTreasureData.IsOver())
            {
                fightingOrSearchLabel.text = mGetRewardText;
            }
            else
            {
                fightingOrSearchLabel.text = mSearchText;
            }
            heroTex.gameObject.SetActive(false);
        }
        boxShow.gameObject.SetActive(false);
    }
    /// <summary>
    /// Each tick reads the search count, the level's maximum and the refill timer, formats e.g. 3
    /// of 10 with 90 s left as "3/10" and "01:30", then waits a second. The timer checked after the
    /// wait is the value read before it. When the timer has run out the loop ends, and the server
    /// is asked for a refill only if the count is below the maximum.
    /// </summary>
    IEnumerator UpdateSearchCount()
    {
        int searchCount = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SEARCH_NUM);
        int lv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        // mLevelInfoProList is indexed by the raw level, so the table needs an entry at that
        // index.
        int totalCount = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[lv].tSearchNumMax;
        countLabel.text = searchCount.ToString();
        int cd = Singleton<UserDataManager>.Instance.mUserAttr.tSearchCd;
        int tmpTime = TimeManager.GetFitureSyn(cd);
        timeLabel.text = string.Format(LabelDescManager.GetStr("ArenaInManager_UpdateTimeCount_timeLabel"), searchCount + "/" + totalCount, TimeManager.GetTimeString(tmpTime, "mm:ss"));
        yield return new WaitForSeconds(1);

        if (tmpTime > 0)
        {
            StartCoroutine("UpdateSearchCount");
        }
        else
        {
            if (searchCount < totalCount)
            {
                Singleton<SendPacket>.Instance.USER_SEARCH_NUM_RECOVER();
            }
        }
    }

    /// <summary>
    /// Every packet closes the loading indicator first, whatever its opcode.
    /// </summary>
    void OnReceive(Opcodes protocolID)
    {
        GlobalModule.Instance.CloseLoading();
        switch (protocolID)
        {
            case Opcodes.ACTIVITY_OPEN_INFO:
                break;

            case Opcodes.TREASURE_SEARCH:
                // Refresh runs before the event result and before EnableBtn is started below, so
                // its StopAllCoroutines cannot cancel that timer.
                Refresh();
                TreasureEventMsg mTreasureEventMsg = Singleton<UserDataManager>.Instance.mActivityDataManager.mTreasureEventMsg;
                // The event result is played here only when mIsUseSelf is 1; the button stays
                // disabled until the chosen effect turns it back on.
                if (mTreasureEventMsg.mIsUseSelf == 1)
                {
                    searchBtn.isEnabled = false;
                    Debuger.Log(mTreasureEventMsg.mEventPro.tType);
                    switch (mTreasureEventMsg.mEventPro.tType)
                    {
                        // Silver gains show a floating "+amount" text and losses a "-amount" text,
                        // each with its own sound id; GetMoneyText re-enables the button.
                        case TreasureEventEnum.TREASURE_EVENT_SLIVER_ADD_NUM:
                        case TreasureEventEnum.TREASURE_EVENT_SLIVER_DOUBLE_RATE:
                            TreasureEventAddSliverMsg mTreasureEventAddSliverMsg = mTreasureEventMsg.mTreasureEventAddSliverMsg;
                            GetMoneyText(LabelDescManager.GetStr("DetailTreasure_OnReceive_GetMoneyText") + "+" + mTreasureEventAddSliverMsg.mAddSliverNum);
                            AudioManager.Instance.PlayAudio(1000);
                            break;
                        case TreasureEventEnum.TREASURE_EVENT_SLIVER_ADD_RATE:
                            TreasureEventAddSliverRateMsg mTreasureEventAddSliverRateMsg = mTreasureEventMsg.mTreasureEventAddSliverRateMsg;
                            GetMoneyText(LabelDescManager.GetStr("DetailTreasure_OnReceive_GetMoneyText") + "+" + mTreasureEventAddSliverRateMsg.mAddSliverNum);
                            AudioManager.Instance.PlayAudio(1000);
                            break;
                        case TreasureEventEnum.TREASURE_EVENT_SLIVER_MIN_RATE:
                            TreasureEventAddSliverRateMsg mTreasureEventAddSliverMinRateMsg = mTreasureEventMsg.mTreasureEventAddSliverRateMsg;
                            GetMoneyText(LabelDescManager.GetStr("DetailTreasure_OnReceive_GetMoneyText") + "-" + mTreasureEventAddSliverMinRateMsg.mAddSliverNum);
                            AudioManager.Instance.PlayAudio(4014);
                            break;
                        case TreasureEventEnum.TREASURE_EVENT_SLIVER_MIN_NUM:
                            TreasureEventAddSliverMsg mTreasureEventAddSliverMinNumMsg = mTreasureEventMsg.mTreasureEventAddSliverMsg;
                            GetMoneyText(LabelDescManager.GetStr("DetailTreasure_OnReceive_GetMoneyText") + "-" + mTreasureEventAddSliverMinNumMsg.mAddSliverNum);
                            AudioManager.Instance.PlayAudio(4014);
                            break;
                        // A random reward shows the box with the card's image. EnableBtn
                        // re-enables searching after about 2 s and hides the box a second later if
                        // it is still visible.
                        case TreasureEventEnum.TREASURE_EVENT_RANKER_REWARD:
                            TreasureEventRandomRewardMsg mTreasureEventRandomRewardMsg = mTreasureEventMsg.mTreasureEventRandomRewardMsg;
                            boxShow.gameObject.SetActive(true);
                            boxShow.Play(mTreasureEventRandomRewardMsg.mRewardGoodPro.mCard.GetImg());
                            StartCoroutine(EnableBtn(2));
                            break;
                        default:
                            Debuger.LogError("not define this Type :" + mTreasureEventMsg.mEventPro.tType);
                            break;
                    }
                }
                else
                {
                    searchBtn.enabled = true;
                }
                break;
            case Opcodes.TREASURE_START_BATTLE:
                Refresh();
                searchBtn.isEnabled = true;
                // The event definition is looked up by the hunt's tEventId, so that id must be a
                // valid key in the event table.
                ActivityTreasureEventPro activityTreasureEventPro =
                    Singleton<UserDataManager>.Instance.downLoadDataManager.mActivityTreasureEventProList[activityTreasureData.tEventId];
                // The fight context (activity origin, activity id and treasure id) is written to
                // shared state before the confirmation popup opens.
                GlobalModule.Instance.playerFightingWith = FightingWith.Actity;
                Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId = mActivityTreasureShowData.mActivityPro.tId;
                Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterTreasureProId = activityTreasureData.tTreasureProId;
                switch (activityTreasureEventPro.tType)
                {
                    case TreasureEventEnum.TREASURE_EVENT_SEE_MONSTER:
                        // A monster fight builds the enemy troop from the elite data and uses the
                        // main hero's name; a player fight only sets the nickname.
                        ElitePro mElitePro = activityTreasureData.GetElitePro();
                        Singleton<UserDataManager>.Instance.troopDataManager.InitEnemyTroopByElitePro(mElitePro);
                        GlobalModule.Instance.fightingTargetUserNickName = mElitePro.GetMainHeroPro().tName;
                        EnsurePopManager tmpChallengeScriptMonster = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
                        tmpChallengeScriptMonster.InitOtherFighting();
                        break;
                    case TreasureEventEnum.TREASURE_EVENT_SEE_USER:
                        GlobalModule.Instance.fightingTargetUserNickName = activityTreasureData.GetEnemyUserInfo().mEnemyNickName;
                        EnsurePopManager tmpChallengeScriptUser = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
                        tmpChallengeScriptUser.InitOtherFighting();
                        break;
                }
                break;

            // After the server refills searches, the view and countdown are rebuilt, which resumes
            // the loop that UpdateSearchCount ended when its timer ran out.
            case Opcodes.USER_SEARCH_NUM_RECOVER:
                Refresh();
                StartCoroutine("UpdateSearchCount");
                searchBtn.isEnabled = true;
                break;

        }
    }

    /// <summary>
    /// Spawns a new floating label from the prefab under the box's parent, 30 units above its
    /// origin, and re-enables searching.
    /// </summary>
    void GetMoneyText(string str)
    {
        UILabel mGetMoneyLabel = NGUITools.AddChild(boxShow.transform.parent.gameObject, getMoneyLabel).GetComponent<UILabel>();
        mGetMoneyLabel.transform.localPosition = new Vector3(0, 30, 0);
        mGetMoneyLabel.text = str;
        searchBtn.isEnabled = true;
    }


    /// <summary>
    /// Waits the given seconds plus one frame before re-enabling searching, then a further second
    /// before hiding the box if it is still active.
    /// </summary>
    IEnumerator EnableBtn(float time)
    {
        yield return new WaitForSeconds(time);
        yield return null;
        searchBtn.isEnabled = true;
        yield return new WaitForSeconds(1);
        if (boxShow.gameObject.activeSelf)
        {
            boxShow.gameObject.SetActive(false);
        }
    }
}
