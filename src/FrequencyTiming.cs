/*
 * A countdown and counter widget. The inspector field frequcencyType selects which value it shows,
 * what its add button buys and which server replies refresh it. While enabled, TimeCountDown ticks
 * once a second: it refreshes the labels, waits, reads the remaining cooldown and may ask the
 * server for a recovery through SenderToServer. RefreshLabel writes currentCount and maxCount,
 * which that tick then compares. The add button routes to a per-type buy method: it checks gold,
 * asks for confirmation through ShowTips, and sends the buy packet only from the confirm callback.
 * Replies from PacketManager.OnReceiveEvent refresh the labels at once. Muscle and Plunder match
 * no case in any switch, so they show nothing and their button does nothing.
 */
using UnityEngine;
using System.Collections;

public class FrequencyTiming : MonoBehaviour
{
    public enum FrequcencyType {
        DevilEnergy,
        Muscle,
        ArenaChallengeCount,
        Plunder,
        ChipPlunder,
        ChipProtect,
        MagicChipProtect,
    }

    public UILabel countLabel, timeLabel;

    public GameObject addCountBtn;
    /// <summary>
    /// Written by RefreshLabel at the start of each pass and compared in TimeCountDown against the
    /// cooldown.
    /// </summary>
    private int currentCount, maxCount;

    /// <summary>
    /// Every switch reads this on every tick, so a change made at runtime takes effect on the next
    /// pass.
    /// </summary>
    public FrequcencyType frequcencyType = FrequcencyType.DevilEnergy;

    void Start()
    {
        // Added with +=, which leaves other click handlers on the button in place.
        UIEventListener.Get (addCountBtn).onClick += AddBtn;
    }

    /// <summary>
    /// Each pass starts a fresh coroutine and ends, so ticking continues until StopAllCoroutines in
    /// OnDisable.
    /// </summary>
    IEnumerator TimeCountDown()
    {
        RefreshLabel ();
        yield return new WaitForSeconds (1f);
        // The remaining cooldown is read before the next pass starts, so it comes from this tick.
        int remainTime = GetRemainTime ();
        // StartCoroutine runs the new pass at once, up to its WaitForSeconds. Its RefreshLabel has
        // therefore already updated currentCount and maxCount before the check below.
        StartCoroutine (TimeCountDown ());
        // currentCount and maxCount are only set for DevilEnergy and ArenaChallengeCount in
        // RefreshLabel; for other types both stay 0 and no refill request is sent from here.
        if (remainTime <= 0 && currentCount < maxCount) {
            // This fires on every tick for as long as both conditions hold. For example, with
            // energy at 5/10 and the cooldown at or below zero, USER_ENERGY_RECOVER is sent each
            // second until the attribute data changes.
            SenderToServer ();
        }
    }

    /// <summary>
    /// Only three types send a packet. The MagicChipProtect packet is the same one
    /// AddMagicChipProtectCount sends on confirmation.
    /// </summary>
    void SenderToServer()
    {
        switch (frequcencyType) {
        case FrequcencyType.DevilEnergy:
            Singleton<SendPacket>.Instance.USER_ENERGY_RECOVER();
            break;
        case FrequcencyType.ArenaChallengeCount:
            // Writes "current/initial" attack counts (for example "3/5") to timeLabel before
            // requesting recovery. The ARENA_ATK_NUM_RECOVER reply then reruns RefreshLabel.
            string currentNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM) + "/" + Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_ARENA_INIT_ATK_NUM].tValue;
            this.timeLabel.text = currentNum;

                Singleton<SendPacket>.Instance.ARENA_ATK_NUM_RECOVER();
            break;
        case FrequcencyType.MagicChipProtect:
            Singleton<SendPacket>.Instance.KIT_BAG_MAGIC_CHIP_PLUNDER_BUG_CD();
            break;
        }
    }

    /// <summary>
    /// Returns 0 for types with no case (Muscle, Plunder), which TimeCountDown treats as expired.
    /// ChipPlunder and ChipProtect read the same ATTR_CHIP_PLUNDER_CD attribute.
    /// </summary>
    int GetRemainTime()
    {
        int remainTime = 0;
        switch (frequcencyType) {
        case FrequcencyType.DevilEnergy:
            remainTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tEnergyCd);
            break;
        case FrequcencyType.ArenaChallengeCount:
            remainTime = Singleton<UserDataManager>.Instance.mArenaDataManager.GetAtkCdCoundDown();
            break;
        case FrequcencyType.ChipPlunder:
            remainTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_CHIP_PLUNDER_CD));
            break;
        case FrequcencyType.ChipProtect:
            remainTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_CHIP_PLUNDER_CD));
            break;
        case FrequcencyType.MagicChipProtect:
            remainTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MAGIC_CHIP_PLUNDER_CD));
            break;
        }
        return remainTime;
    }

    /// <summary>
    /// Each case writes only the labels it uses. ChipProtect and MagicChipProtect never touch
    /// countLabel. Only the first two cases update currentCount and maxCount.
    /// </summary>
    void RefreshLabel()
    {
        string countStr = string.Empty, descStr = string.Empty;
        switch (frequcencyType) {
        case FrequcencyType.DevilEnergy:
            descStr = LabelDescManager.GetStr("FrequencyTiming_DevilEnergy");
            currentCount = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ENERGY);
            maxCount = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_ENERGY_MAX);
            // The localized energy text is given two values. For example, energy 3 with a maximum
            // of 10 fills it with 3 and 10.
            countStr = string.Format (descStr, currentCount, maxCount);
            countLabel.text = countStr;
            timeLabel.text = TimeManager.GetTimeString(GetRemainTime(), "mm:ss");

            break;
        case FrequcencyType.ArenaChallengeCount:
            // The displayed total is read from mIntProList[...].tValue, while maxCount comes from
            // GetIntProValue for the same key.
            string currentNum =Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM) + "/" + Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_ARENA_INIT_ATK_NUM].tValue;
            currentCount = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM);
            maxCount = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_INIT_ATK_NUM);
            string strTime = TimeManager.GetTimeString(GetRemainTime(), "HH:mm:ss");
            this.timeLabel.text = string.Format(LabelDescManager.GetStr ("ArenaInManager_UpdateTimeCount_timeLabel"), currentNum, strTime);
            // Once the cooldown has run out, the formatted countdown is replaced by the bare
            // count, for example "3/5". GetRemainTime is read again here, separately from
            // strTime's call.
            if(GetRemainTime() <= 0) {
                this.timeLabel.text = currentNum;
            }
            // Arena mode shows everything in timeLabel, so countLabel is cleared.
            this.countLabel.text = string.Empty;
            break;
        case FrequcencyType.ChipPlunder:
            this.timeLabel.text = TimeManager.GetTimeString(GetRemainTime(), "mm:ss");
            // Builds the robChance prefix, then the current plunder count, "/", and the daily give
            // count from base config. OnReceive rebuilds the same text.
            countLabel.text = LabelDescManager.GetStr ("RobManager_InitGrid_robChance") + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr (AttrType.ATTR_CHIP_PLUNDER_NUM) + "/" + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue (IntBaseProEnum.IntBaseProEnumChipDailyGiveNum);
            break;
        case FrequcencyType.ChipProtect:
            this.timeLabel.text = LabelDescManager.GetStr ("FrequencyTiming_RefreshLabel_frequcencyType_ChipProtect_timeLabel") + TimeManager.GetTimeString(GetRemainTime(), "HH:mm:ss");
            break;
        case FrequcencyType.MagicChipProtect:
            this.timeLabel.text = TimeManager.GetTimeString(GetRemainTime(), "HH:mm:ss");
            break;
        }
    }

    /// <summary>
    /// Types with no case here, Muscle and Plunder, leave the button inert.
    /// </summary>
    void AddBtn(GameObject sender) {
        switch (frequcencyType) {
        case FrequcencyType.DevilEnergy:
            AddEnergy();
            break;
        case FrequcencyType.ArenaChallengeCount:
            AddFightingCount();
            break;
        case FrequcencyType.ChipPlunder:
            AddChipPlunderCount();
            break;
        case FrequcencyType.ChipProtect:
            AddChipProtectCount();
            break;
        case FrequcencyType.MagicChipProtect:
            AddMagicChipProtectCount();
            break;
        }
    }

    /// <summary>
    /// Adds the fighting count.
    /// </summary>
    void AddFightingCount() {
        // 判断金币是否足够
        if(!GlobalModule.Instance.IsGoldEnough(Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY)))
            return;
        int atkNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM);
        // 判断挑战次数是否已经到达上限
        if (atkNum < Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_INIT_ATK_NUM))
        {
            // Purchase is offered only while the attack count is below the initial count. At or
            // above it the click does nothing and shows no tip. Only ARENA_BUY_ATK_NUM waits for
            // the confirm callback.
            GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("ArenaInManager_AddFightingCount_ShowTips") ,Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ARENA_BUY_COST_MONEY)), () =>
                {
                    Singleton<SendPacket>.Instance.ARENA_BUY_ATK_NUM();
                }
            );
            // Sent as soon as the confirmation opens, whether or not the player confirms.
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyArenaAtkNum,1);
        }
    }

    /// <summary>
    /// Adds the energy.
    /// </summary>
    void AddEnergy()
    {
        int costGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_DEVIL_ENERGY_PRICE);
        int buyEnergy = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_DEVIL_ENERGY_BUY_NUM);
        // The gold check and the prompt both use price times quantity. For example, a price of 2
        // and a quantity of 50 give 100.
        int totalCost = costGold * buyEnergy;
        if (GlobalModule.Instance.IsGoldEnough(totalCost))
        {
            GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("FrequencyTiming_EnsureBuyEnergy"), totalCost, buyEnergy), () =>
                                           {
                                            Singleton<SendPacket>.Instance.DEVIL_BUY_ENERGY();
                                            });
            // Like the arena case, this is sent when the prompt opens, not on confirmation.
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyEnergy,1);
        }
    }

    void AddChipPlunderCount()
    {
        // The plunder-count cost comes from GetIntProValue, while the protect cost below comes
        // from GetIntBaseProValue.
        int consumeNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue (IntProEnum.INT_CHIP_PLUNDER_NUM_BUY_COST);
        if(GlobalModule.Instance.IsGoldEnough(consumeNum)) {
            GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("FrequencyTiming_EnsureBuyChipCount"), consumeNum), () =>
                                            {
                                                Singleton<SendPacket>.Instance.CHIP_PLUNDER_BUY_ATK_NUM();
                                            });
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyChipPlunderNum,1);
        }
    }

    void AddChipProtectCount()
    {
        int consumeNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumChipPlunderCdCost);
        if(GlobalModule.Instance.IsGoldEnough(consumeNum)) {
            GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("FrequencyTiming_EnsureBuyChipProtectCount"), consumeNum), () =>
                                           {
                                            Singleton<SendPacket>.Instance.CHIP_PLUNDER_BUY_CD();
                                           });
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyChipPlunderCd,1);
        }
    }

    /// <summary>
    /// Sends no BUY_ACTION_TRACT_CLICK, unlike the other buy methods.
    /// </summary>
    void AddMagicChipProtectCount() {
        int consumeNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.KIT_BAG_MAGIC_BUG_CD_COST);
        if(GlobalModule.Instance.IsGoldEnough(consumeNum)) {
            GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("MagicManager_BuyPlunginHelpTime"), consumeNum), () =>
                                           {
                                            Singleton<SendPacket>.Instance.KIT_BAG_MAGIC_CHIP_PLUNDER_BUG_CD();
                                           }
            );
        }
    }

    void OnEnable() {
        PacketManager.OnReceiveEvent += OnReceive;
        // Each enable starts a fresh chain of passes.
        StartCoroutine (TimeCountDown ());
    }

    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnReceive;
        // Because each pass starts the next, stopping all coroutines here is what ends the chain.
        StopAllCoroutines ();
    }
        
    /// <summary>
    /// Replies update only widgets whose type matches. ChipProtect has no case, so its label waits
    /// for the next tick.
    /// </summary>
    void OnReceive(Opcodes opCode) {
        switch (opCode) {
        case Opcodes.USER_ENERGY_RECOVER:
        // Recovering or buying energy refreshes the label so it updates at once instead
        // of waiting for the next tick.
        case Opcodes.DEVIL_BUY_ENERGY:
            if (frequcencyType == FrequcencyType.DevilEnergy) {
                RefreshLabel ();
            }
            break;
        case Opcodes.ARENA_BUY_ATK_NUM:
        case Opcodes.ARENA_ATK_NUM_RECOVER:
                if(frequcencyType == FrequcencyType.ArenaChallengeCount) {
                    RefreshLabel();
                }
            break;
        case Opcodes.CHIP_PLUNDER_BUY_ATK_NUM:
            if(frequcencyType == FrequcencyType.ChipPlunder) {
                // Rewrites only countLabel, with the same text RefreshLabel builds for
                // ChipPlunder. timeLabel waits for the next tick.
                countLabel.text = LabelDescManager.GetStr ("RobManager_InitGrid_robChance") + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr (AttrType.ATTR_CHIP_PLUNDER_NUM) + "/" + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue (IntBaseProEnum.IntBaseProEnumChipDailyGiveNum);
            }
            break;
        case Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_BUG_CD:
            if(frequcencyType == FrequcencyType.MagicChipProtect) {
                RefreshLabel();
            }
            Debuger.LogError(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MAGIC_CHIP_PLUNDER_CD));
            break;
        default:
            break;
        }
    }
}
