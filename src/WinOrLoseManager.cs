/*
 * Drives the end-of-battle result screen. Start wires the buttons, shows or hides the share
 * buttons according to config, and runs Init; it then sets the visibility of the next-gate button,
 * the re-fight button and the magic-plunder tip. Init sets the win or lose title and music, and
 * picks the settlement panel (gate, plunder or arena/activity) for the current fight mode. It
 * hands that mode's reward list to the reward views, then clears the shared battle-over list. The
 * back, next-gate and lose-jump buttons load the lobby after setting GlobalModule's
 * fightingJumpTo. OnRecive loads the fighting scene when a gate-start reply arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinOrLoseManager : MonoBehaviour {

    public GameObject backBtn;
    public GameObject nextGateBtn;
    public GameObject reFightingBtn;

    public UISprite winBack;
    public UISprite titleBGSprite;
    public UISprite titleSprite;
    public GameObject magicPlunderTips;

    public SettleGate gate;
    public SettlePlunder plunder;
    public SettleArenaOrAcitvity arenaOrActivity;
    public RewardGoodList rewardGoodList;

    public GameObject jumpBtnsParent;
    public GameObject[] jumpBtnList;


    public GameObject closeShareBtn;
    public GameObject showShareBtn;
    public GameObject shareToFriendBtn;
    public GameObject shareTotimeLineBtn;

    public TweenPosition shareTween;

    void Start() {
        // Assignment replaces any handler already on the back button's listener, while the other
        // buttons append theirs with +=.
        UIEventListener.Get(backBtn).onClick = BackToLevel;
        UIEventListener.Get(nextGateBtn).onClick += NextGate;
        UIEventListener.Get(reFightingBtn).onClick += ReFightingGate;

        // With sharing off, all four share buttons are hidden, closeShareBtn included. With
        // sharing on, closeShareBtn is left alone until ShowShare turns it on.
        if (Config.Instance.isUseWxShare) {   //打开才能显示
            if (shareToFriendBtn != null) {
                shareToFriendBtn.gameObject.SetActive(true);
                UIEventListener.Get(shareToFriendBtn).onClick += ShareToFriend;
            }
            if (shareTotimeLineBtn != null) {
                shareTotimeLineBtn.gameObject.SetActive(true);
                UIEventListener.Get(shareTotimeLineBtn).onClick += ShareToTimeline;
            }
            if (showShareBtn != null) {
                showShareBtn.gameObject.SetActive(true);
                UIEventListener.Get(showShareBtn).onClick += ShowShare;
            }    
        }
        else {
            if (shareToFriendBtn != null) {
                shareToFriendBtn.gameObject.SetActive(false);
            }
            if (closeShareBtn != null) {
                closeShareBtn.gameObject.SetActive(false);
            }
            if (shareTotimeLineBtn != null) {
                shareTotimeLineBtn.gameObject.SetActive(false);
            }
            if (showShareBtn != null) {
                showShareBtn.gameObject.SetActive(false);
            }         
        }
        // Find returns null when nothing matches, so this is true only if at least one reward is
        // not an attribute-type card.
        bool hasNonAttrReward = Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList.Find((o) => {
            return (o.mCard.GetTableType() != TableType.TABLE_TYPE_ATTR);
        }) != null;
        Init();

        // Every lose-jump button routes to LoseJump, which reads its target from the first
        // character of the button's name.
        for (int i = 0; i < jumpBtnList.Length; i++) {
            UIEventListener.Get(jumpBtnList[i]).onClick += LoseJump;
        }

        GateBtnControl();

        // The tip is hidden first, and shown again only for a won magic-chip plunder that had at
        // least one non-attribute reward.
        magicPlunderTips.gameObject.SetActive(false);
        if (GlobalModule.Instance.playerFightingWith == FightingWith.MagicChipPlunder && FightingManager.Instance.IsWin) {
            // This list is cleared at the end of Init, so it is checked before Init runs.
            if (hasNonAttrReward) {
                magicPlunderTips.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Reachable only when sharing is on, since Start attaches this handler only in that case.
    /// </summary>
    void ShowShare(GameObject go) {
        shareTween.PlayForward();
        closeShareBtn.gameObject.SetActive(true);
    }

    void ShareToTimeline(GameObject go) {
        SendToWx(true);
    }

    void ShareToFriend(GameObject go) {
        SendToWx(false);
    }

    /// <summary>
    /// For the 1SDK platform, the sub-platform value in mPlat1SdkSubEnum replaces the platform
    /// enum. The result is cast to PlatTorreTorSubEnum to look up the SDK info, and with no
    /// matching entry nothing is sent.
    /// </summary>
    void SendToWx(bool isTimeline) {
        if (Config.Instance.isUseWxShare) {  //微信分享
            PlatEnum currentPlatEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
            if (currentPlatEnum == PlatEnum.PlatEnum1SDK) {
                currentPlatEnum = (PlatEnum)GlobalModule.Instance.mPlatDataManager.mPlat1SdkSubEnum;
            }

            if (Singleton<UserDataManager>.Instance.downLoadDataManager.SdkInfoProDic.ContainsKey((PlatTorreTorSubEnum)currentPlatEnum)) {
                SdkInfoPro tempSdkInfo = Singleton<UserDataManager>.Instance.downLoadDataManager.SdkInfoProDic[(PlatTorreTorSubEnum)currentPlatEnum];

                // On platforms other than Android and iPhone, the URL stays empty and WxSendUrlMsg
                // is still called with it.
                string wxUrl = string.Empty;
                if (Application.platform == RuntimePlatform.Android) {
                    wxUrl = tempSdkInfo.tAndroidWxUrl;
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                    wxUrl = tempSdkInfo.tIosWxUrl;
                }
              
                WXAPI.Instance.WxSendUrlMsg("战斗胜利", "ddddddddd", wxUrl, isTimeline);
            }     
        }
    }

    void ReFightingGate(GameObject go) {
        // A re-fight goes through the confirm popup for the current gate rather than loading the
        // fighting scene here.
        EnsurePopManager popManager = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
        popManager.Init(GlobalModule.Instance.currentGate);
    }

    void NextGate(GameObject go) {
        // The chapter is looked up by currentChpater. The next-gate flag is set only when the
        // current gate isn't the chapter's last (mMaxGatePro), so on the last gate the button just
        // returns to the lobby.
        GateChapterPro gateChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[GlobalModule.Instance.currentChpater];
        if (GlobalModule.Instance.currentGate != gateChapterPro.mMaxGatePro.tId) {
            LevelListManager.enterNextGateFighting = true;
        }
        
        // Passes its own GameObject, since BackToLevel doesn't use the sender.
        BackToLevel(this.gameObject);
    }

    void GateBtnControl() {
        // Both buttons start hidden and are shown only for a won Level fight whose tGateId has
        // reached the INT_GATE_OPEN_NEXT_GATE_BTN value. If that value is 5, gate 4 returns early
        // and the buttons stay hidden.
        nextGateBtn.SetActive(false);
        reFightingBtn.SetActive(false);

        if (FightingManager.Instance.IsWin && GlobalModule.Instance.playerFightingWith == FightingWith.Level) {
            if (Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tGateId < Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_GATE_OPEN_NEXT_GATE_BTN)) {
                return;
            }

            nextGateBtn.SetActive(true);
            reFightingBtn.SetActive(true);
            GateChapterPro gateChapterPro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateChapterProList[GlobalModule.Instance.currentChpater];
            // On the chapter's last gate, the child "Label" is hidden; on any other gate,
            // "ComplateLabel" is hidden, so the other text stays visible.
            if (GlobalModule.Instance.currentGate == gateChapterPro.mMaxGatePro.tId) {
                GameObject gameObject = nextGateBtn.transform.FindChild("Label").gameObject;
                if (gameObject != null) {
                    gameObject.gameObject.SetActive(false);
                }
            }
            else {
                GameObject gameObject = nextGateBtn.transform.FindChild("ComplateLabel").gameObject;
                if (gameObject != null) {
                    gameObject.gameObject.SetActive(false);
                }
            }
        }
       
    }

    public void Init() {
        SetTitle();

        List<RewardGoodPro> rewardGoodProList = new List<RewardGoodPro>();

        // LeagueBoss and FairArena show the reward list even after a loss, while other losses show
        // the jump buttons instead. The mode switch below can still override both.
        if (FightingManager.Instance.IsWin || GlobalModule.Instance.playerFightingWith == FightingWith.LeagueBoss || GlobalModule.Instance.playerFightingWith == FightingWith.FairArena) {
            rewardGoodList.gameObject.SetActive(true);
            jumpBtnsParent.gameObject.SetActive(false);
        } else {
            rewardGoodList.gameObject.SetActive(false);
            jumpBtnsParent.gameObject.SetActive(true);
        }

        switch (GlobalModule.Instance.playerFightingWith) {
            case FightingWith.Level:
            case FightingWith.GuideFighting:
                gate.gameObject.SetActive(true);
                gate.Init();
                plunder.gameObject.SetActive(false);
                arenaOrActivity.gameObject.SetActive(false);
                    
                rewardGoodProList = Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList;
                break;

            // Plunder leaves rewardGoodProList as the new empty list, so rewardGoodList.Init below
            // gets no rewards, and the list stays hidden.
            case FightingWith.Plunder:
                gate.gameObject.SetActive(false);
                plunder.gameObject.SetActive(true);
                plunder.Init();
                arenaOrActivity.gameObject.SetActive(false);
                jumpBtnsParent.gameObject.SetActive(false);
                rewardGoodList.gameObject.SetActive(false);
                break;

            case FightingWith.MutiEliteSmallBoss: //多人的精英副本
            case FightingWith.MutiEliteBoss:
                gate.gameObject.SetActive(false);
                plunder.gameObject.SetActive(false);
                arenaOrActivity.gameObject.SetActive(true);
                jumpBtnsParent.gameObject.SetActive(false);

                rewardGoodProList = Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList;

                arenaOrActivity.Init(rewardGoodProList);
                break;
            // FairArena takes its rewards from the fair arena battle-over message, not from the
            // shared list, and hides rewardGoodList after the branch above showed it.
            case FightingWith.FairArena:
                gate.gameObject.SetActive(false);
                plunder.gameObject.SetActive(false);
                arenaOrActivity.gameObject.SetActive(true);
                rewardGoodProList = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaBattleOverMsg.mBattleRewardDataList;
                arenaOrActivity.Init(rewardGoodProList);
                rewardGoodList.gameObject.SetActive(false);
                break;
            default:
                gate.gameObject.SetActive(false);
                plunder.gameObject.SetActive(false);
                arenaOrActivity.gameObject.SetActive(true);  
                rewardGoodProList = Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList;
                arenaOrActivity.Init(rewardGoodProList);
                break;
        }
        // Every branch reaches this call, even where rewardGoodList is hidden. The Level,
        // GuideFighting, MutiElite and default branches pass the shared battle-over list object
        // itself, so the Clear on the next line must stay after all the Init calls.
        rewardGoodList.Init(rewardGoodProList);
        Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList.Clear();
    }

    void SetTitle() {
        // Win or loss decides whether winBack is shown and which of two music ids plays. The fight
        // mode then picks the title sprites; Arena, Elite and Actity use the same sprites as the
        // default case.
        if (FightingManager.Instance.IsWin) {
            winBack.gameObject.SetActive(true);
            AudioManager.Instance.PlayMusic(4009);
            switch (GlobalModule.Instance.playerFightingWith) {
                case FightingWith.Level:
                case FightingWith.GuideFighting:
                    titleBGSprite.spriteName = "huangdi";
                    titleSprite.spriteName = "shengli";
                    break;

                case FightingWith.Plunder:
                    titleBGSprite.spriteName = "heise";
                    titleSprite.spriteName = "lueduo01";
                    break;

                case FightingWith.Arena:
                case FightingWith.Elite:
                case FightingWith.Actity:
                    titleBGSprite.spriteName = "heise";
                    titleSprite.spriteName = "shengli01";
                    break;

                default:
                    titleBGSprite.spriteName = "heise";
                    titleSprite.spriteName = "shengli01";
                    break;
            }
        } else {
            winBack.gameObject.SetActive(false);
            AudioManager.Instance.PlayMusic(4008);
            switch (GlobalModule.Instance.playerFightingWith) {
                case FightingWith.Level:
                case FightingWith.GuideFighting:
                    titleBGSprite.spriteName = "heise";
                    titleSprite.spriteName = "shibai01";
                    rewardGoodList.gameObject.SetActive(false);
                    break;

                case FightingWith.Plunder:
                    titleBGSprite.spriteName = "heise";
                    titleSprite.spriteName = "lueduo02";
                    break;

                case FightingWith.Arena:
                case FightingWith.Elite:
                case FightingWith.Actity:
                    titleBGSprite.spriteName = "heise";
                    titleSprite.spriteName = "shibai01";
                    break;

                default:
                    titleBGSprite.spriteName = "heise";
                    titleSprite.spriteName = "shibai01";
                    break;
            }
        }

        // MakePixelPerfect resizes each sprite to the native size of its newly set image.
        titleBGSprite.MakePixelPerfect();
        titleSprite.MakePixelPerfect();
    }

    void BackToLevel(GameObject sender) {
        GlobalModule.Instance.fightingJumpTo = FightingJumpTo.JumpToLobby;
        BackToLobby();
        // Disables the back button once the lobby load has been requested, so it can't be pressed
        // again on this screen.
        backBtn.GetComponent<UIButton>().isEnabled = false;
    }

    void BackToLobby() {
        GlobalModule.Instance.LoadLevel(SceneName.lobby);
    }

    void LoseJump(GameObject sender) {
        var num = 0;
        // The first character of the button's name is its jump id, so a button named "3…" leads to
        // the wine house. A non-digit makes TryParse leave num at 0, which matches no case;
        // fightingJumpTo then keeps its earlier value, and the lobby still loads.
        int.TryParse(sender.name.Substring(0, 1), out num);
        switch (num) {
            case 1://经验:
            case 2://银两:
            case 4://材料:
            case 6://将魄:
                GlobalModule.Instance.fightingJumpTo = FightingJumpTo.JumpToHeroHouse;
                break;
            case 3://草料:
                GlobalModule.Instance.fightingJumpTo = FightingJumpTo.JumpToWineHouse;
                break;
            case 5://星魂:
                GlobalModule.Instance.fightingJumpTo = FightingJumpTo.JumpToStarSoul;
                break;
        }
        BackToLobby();
    }

    void Update() {
        // Spins at -90 degrees per second about z, scaled by frame time. It checks the sprite
        // component's enabled flag, not the GameObject that SetTitle toggles.
        if (winBack.enabled) {
            winBack.transform.Rotate(new Vector3(0, 0, -90 * Time.deltaTime));
        }
    }

    void OnEnable() {
        // Subscribing here and unsubscribing in OnDisable keeps the static receive event from
        // calling this handler while the screen is disabled.
        PacketManager.OnReceiveEvent += OnRecive;
    }

    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnRecive;
    }

    private void OnRecive(Opcodes opcodes) {
        switch (opcodes) {
            // Looks up the current gate and records its main hero's name as the target nickname.
            // It then sets the custom troop seats from the gate's custom id, so the seats are in
            // place before the fighting scene load is requested.
            case Opcodes.GATE_START_BATTLE: //拿到自定义关卡后 进入战斗(战斗比较特殊,必须是服务器对战斗检测后的回应才可以)
                GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[GlobalModule.Instance.currentGate];
                GlobalModule.Instance.fightingTargetUserNickName = gatePro.GetMainHeroPro().tName;
                Singleton<UserDataManager>.Instance.troopDataManager.SetCustomTroopSeatData(gatePro.tCustomGateProId);
                GlobalModule.Instance.LoadLevel(SceneName.fighting);
                break;
        }
    }
}
