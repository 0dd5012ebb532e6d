/*
 * Sweep popup for either a normal gate or an elite stage. Each Init records the mode, fills in the
 * chapter and stage names and the cost labels, then plays the scale tween forward; Close plays it
 * backward. For elite stages, SetEliteSweepWindow works out canAtkNum and whether gold sweeping
 * applies, and marks the gold layout by leaving sweep1Btn active. SweepTen later reads that same
 * button state to choose which request to send.
 */
using UnityEngine;

public class SweepPop : MonoBehaviour
{
    public UILabel chapterLabel;
    public UILabel gateLabel;
    public GameObject sweep1Btn;
    public GameObject sweep10Btn;
    public GameObject background;
    public UILabel sweep1CostLabel;
    public UILabel sweep10CostLabel;
    public UILabel sweep1YuanbaoLabel;
    public UILabel sweep10YuanbaoLabel;
    public UILabel btnDescLabel;
    public UILabel btn10DescLabel;

    int canAtkNum;

    private TweenScale tween;
    private GatePro mGetePro;
    private EliteData mEliteData;

    private GateInManager.PopType popType;
    // Use this for initialization
    void Awake ()
    {
        tween = GetComponent<TweenScale>();
    }

    void Start()
    {
        UIEventListener.Get(sweep1Btn).onClick += SweepOne;
        if (sweep10Btn != null)
        {
            UIEventListener.Get(sweep10Btn).onClick += SweepTen;
        }

        UIEventListener.Get(background).onClick += Close;
    }

    public void Init(GatePro gatePro)
    {
        mGetePro = gatePro;
        popType = GateInManager.PopType.Gate;
        GateChapterPro gateChapterPro = UserDataManager.Instance.downLoadDataManager.gateChapterProList[gatePro.tChapterId];
        chapterLabel.text = gateChapterPro.tName;
        gateLabel.text = gatePro.tName;
        sweep1CostLabel.text = gatePro.tCostMuscle.ToString();

        // The ten-sweep label shows ten times the single cost, e.g. a cost of 6 gives 60.
        sweep10CostLabel.text = (gatePro.tCostMuscle * 10).ToString();
        tween.PlayForward();
    }

    public void Init(EliteData eliteData)
    {
        popType = GateInManager.PopType.Elite;
        mEliteData = eliteData;
        EliteChapterPro gateChapterPro = UserDataManager.Instance.downLoadDataManager.mEliteChapterPro[mEliteData.mElitePro.tChapterId];
        chapterLabel.text = gateChapterPro.tName;
        gateLabel.text = mEliteData.mElitePro.tName;
        SetEliteSweepWindow(eliteData);
        tween.PlayForward();
    }

    void SetEliteSweepWindow(EliteData eliteData)
    {
        canAtkNum = 0;
        int myMuscle = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        int myGold = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD);
        int myEliteAtkNum = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM);
        int allMuscle = 0;
        int allGold = 0;
        // Once the attack count has reached the daily win limit, only gold sweeps remain;
        // otherwise plain sweeps up to the limit remain and the gold labels are cleared.
        if (eliteData.mElitePro.tDailyWinNum <= eliteData.tAtkNum)
        {
            #region 能够使用元宝扫荡
            // Trace: tDailyGoldAtkNum 5, tAtkNum 4, tDailyWinNum 3 give 4; an ATTR_ELITE_ATK_NUM
            // of 10 keeps 4; a cost of 6 with 20 on hand needs 24, so 20 / 6 = 3; a gold cost of
            // 10 with 25 on hand needs 30, so 25 / 10 = 2 sweeps.
            canAtkNum = eliteData.mElitePro.tDailyGoldAtkNum - eliteData.tAtkNum + eliteData.mElitePro.tDailyWinNum;
            if (myEliteAtkNum < canAtkNum)
            {
                canAtkNum = myEliteAtkNum;
            }
            allMuscle = mEliteData.mElitePro.tCostMuscle * canAtkNum;
            if (allMuscle > myMuscle)
            {
                canAtkNum = myMuscle / eliteData.mElitePro.tCostMuscle;
                allMuscle = canAtkNum * eliteData.mElitePro.tCostMuscle;
            }
            allGold = mEliteData.mElitePro.tGoldAtkCost * canAtkNum;
            if (allGold > myGold)
            {
                canAtkNum = myGold / eliteData.mElitePro.tGoldAtkCost;
                allGold = canAtkNum * eliteData.mElitePro.tGoldAtkCost;
            }
            // The single button keeps its one-sweep cost, while the second button offers all
            // canAtkNum sweeps at once.
            btnDescLabel.text = string.Format(LabelDescManager.GetStr("Resources_PopView_Lobby@GatePanel_LevelList_SweepPanel_SweepBtn_TimeLabel"), 1);
            sweep1CostLabel.text = (eliteData.mElitePro.tCostMuscle).ToString();
            sweep1YuanbaoLabel.text = string.Format(LabelDescManager.GetStr("SweepPop_SetEliteSweepWindow"), eliteData.mElitePro.tGoldAtkCost.ToString());         
            sweep1Btn.SetActive(true);
            
            btn10DescLabel.text = string.Format(LabelDescManager.GetStr("Resources_PopView_Lobby@GatePanel_LevelList_SweepPanel_SweepBtn_TimeLabel"), canAtkNum);
            sweep10CostLabel.text = (canAtkNum * eliteData.mElitePro.tCostMuscle).ToString();
            sweep10YuanbaoLabel.text = string.Format(LabelDescManager.GetStr("SweepPop_SetEliteSweepWindow"), (canAtkNum* eliteData.mElitePro.tGoldAtkCost).ToString());

            // A tracking click is sent every time the gold layout is shown.
            SendPacket.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumGoldAtk, 1);
            #endregion
        }
        else
        {
            #region 不能够使用元宝扫荡
            // Remaining plain sweeps are the daily limit minus attacks so far, capped by the elite
            // attack count and by what ATTR_MUSCLE covers; gold is not checked in this branch.
            canAtkNum = eliteData.mElitePro.tDailyWinNum - eliteData.tAtkNum;
            if (myEliteAtkNum < canAtkNum)
            {
                canAtkNum = myEliteAtkNum;
            }
            allMuscle = mEliteData.mElitePro.tCostMuscle * canAtkNum;
            if (allMuscle > myMuscle)
            {
                canAtkNum = myMuscle / eliteData.mElitePro.tCostMuscle;
                allMuscle = canAtkNum * eliteData.mElitePro.tCostMuscle;
            }
            btnDescLabel.text = string.Empty;
            sweep1CostLabel.text = string.Empty;
            sweep1YuanbaoLabel.text = string.Empty;
            // Hiding sweep1Btn marks the plain layout for SweepTen.
            sweep1Btn.SetActive(false);

            btn10DescLabel.text = string.Format(LabelDescManager.GetStr("Resources_PopView_Lobby@GatePanel_LevelList_SweepPanel_SweepBtn_TimeLabel"), canAtkNum);
            sweep10CostLabel.text = (canAtkNum * eliteData.mElitePro.tCostMuscle).ToString();
            sweep10YuanbaoLabel.text = string.Empty;
            #endregion
        }


        
    }
    int GetCanAtkNum(EliteData eliteData)
    {
        int count = 0;
        if (eliteData.tIsInGoldAtk == 1)
        {
            count = 1;

        }
        else if (eliteData.tAtkNum >= eliteData.mElitePro.tDailyWinNum)
        {
            count = 0;
        }
        else if (eliteData.tAtkNum < eliteData.mElitePro.tDailyWinNum)
        {
            count = eliteData.mElitePro.tDailyWinNum - eliteData.tAtkNum + eliteData.tGoldAtkNum;
        }
        return count;
    }

    void SweepTen(GameObject sender)
    {
        if (popType == GateInManager.PopType.Gate)
        {
            // The gate popup closes only when IsUserCanFighting accepts ten times the cost;
            // otherwise it stays open.
            if (UserDataManager.Instance.troopDataManager.IsUserCanFighting(mGetePro.tCostMuscle * 10))
            {
                SendPacket.Instance.GATE_SWEEP(mGetePro.tId, 10);
                Close(this.gameObject);
            }
        }
        else
        {
            // An active sweep1Btn means the gold layout, so canAtkNum gold sweeps are requested;
            // otherwise ELITE_SWEEP carries only the stage id.
            if (sweep1Btn.activeSelf == true)
            {
                SendPacket.Instance.ELITE_GOLD_SWEEP(mEliteData.mElitePro.tId, canAtkNum);
            }
            else
            {
                SendPacket.Instance.ELITE_SWEEP(mEliteData.mElitePro.tId);
            }
            
            // Elite requests close the popup with no local resource check here.
            Close(this.gameObject);
        }
        
    }

    void SweepOne(GameObject sender)
    {
        
        if (popType == GateInManager.PopType.Gate)
        {
            // The single-sweep cost is read from the gate table by id rather than from mGetePro.
            GatePro bossGatePro = UserDataManager.Instance.downLoadDataManager.gateProList[mGetePro.tId];
            if (UserDataManager.Instance.troopDataManager.IsUserCanFighting(bossGatePro.tCostMuscle * 1))
            {
                SendPacket.Instance.GATE_SWEEP(mGetePro.tId, 1);
                Close(this.gameObject);
            }
        }
        else
        {
            int myMuscle = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
            int myGold = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD);
            int myEliteAtkNum = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM);
            // The checks run in order, and the first failure shows its tip and returns: no gold
            // sweeps left by the same formula the window uses, no elite attacks left, too little
            // ATTR_MUSCLE, or too little gold.
            if (mEliteData.mElitePro.tDailyGoldAtkNum - mEliteData.tAtkNum + mEliteData.mElitePro.tDailyWinNum == 0)
            {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SweepPop_SweepOne_1"));
                return;
            }
            if (myEliteAtkNum < 1)
            {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SweepPop_SweepOne_2"));
                return;
            }
            if (myMuscle < mEliteData.mElitePro.tCostMuscle)
            {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SweepPop_SweepOne_3"));
                return;
            }
            if (myGold < mEliteData.mElitePro.tGoldAtkCost)
            {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SweepPop_SweepOne_4"));
                return;
            }

            // All checks passed, so a single gold sweep is requested and the popup closes.
            SendPacket.Instance.ELITE_GOLD_SWEEP(mEliteData.mElitePro.tId, 1);
            Close(this.gameObject);
        }
    }

    void Close(GameObject sender)
    {
        tween.PlayReverse();
    }

    // Update is called once per frame
    void Update ()
    {
	
	}
}
