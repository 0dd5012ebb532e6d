/*
 * Drives the chip exchange screen. Left slots (DebrisData) show exchange entries indexed by
 * seatId, and the right panel (DebrisChangeManager) shows the chosen entry and sets overNum. A
 * grid of debrisPrefab cells lists the chip items in the bag. Clicking a cell commits a chip:
 * AddReward collects it per item in rewardDic, and UpdateProgress raises addNum and animates the
 * bar, enabling the exchange button once addNum reaches overNum. Confirm sends the collected chips
 * for the selected entry, and the CHIP_EXCHANGE reply rebuilds the grid and resets progress; child
 * components reach this object through the static instance.
 */
using AppDataExample;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DebrisUpManager : MonoBehaviour
{
    public GameObject closeBtn;
    public GameObject exchangeBtn;
    public GameObject tweenPanel;
    public UIProgressBar bar;
    public UILabel barLab;
    //碎片清单
    public SecretShopPro data;
    public ChipExchangeData checkData;
    public UIGrid grid;
    public GameObject chipPrefab;
    public GameObject reFreshBtn;
    //以下为左侧的物品格子数据
    public DebrisData[] debrisData;
    //以下为右侧的兑换逻辑
    public DebrisChangeManager debrisChangeManager;
    /// <summary>
    /// Committed chips per item type; its values become the list sent with the exchange.
    /// </summary>
    private Dictionary<ItemPro, RewardGoodPro> rewardDic = new Dictionary<ItemPro, RewardGoodPro>();
    //碎片交换清单
    private List<ChipExchangeData> mDebrisDataList = new List<ChipExchangeData>();
    public GameObject trans;
    //以下是选着格子的标记符
    public int selectNum;

    /// <summary>
    /// addNum counts chips committed so far, and overNum, set by DebrisChangeManager from the price
    /// tier, is how many are needed.
    /// </summary>
    public int addNum;

    public int overNum;

    public static DebrisUpManager instance;
    void Start()
    {
        // instance must be assigned before InitChip and Init, because DebrisChangeManager.Init
        // inside them writes overNum through it.
        instance = this;
        // selectNum indexes mDebrisDataList, so the list needs at least two entries here.
        selectNum = 1;//默认选中中间的那个刷新按钮
        // Plain assignment replaces any click handlers already on these buttons.
        UIEventListener.Get(exchangeBtn).onClick = Confirm;
        UIEventListener.Get(reFreshBtn).onClick = GetRefresh;
        UIEventListener.Get(closeBtn).onClick = GetClose;
        InitChip();
        Init();
        // The button starts disabled because nothing has been committed yet.
        exchangeBtn.GetComponent<UIButton>().isEnabled = false;
        //以下的步骤实现了初始化的时候右侧那个英雄选择的界面展示，只参考了下面的index

        debrisChangeManager.Init(mDebrisDataList[selectNum]);
        debrisData[selectNum].checkLab.text = LabelDescManager.GetStr("DebrisUpManager_Start_debrisData_checkLab");
    }
    private List<RewardGoodPro> GetList
    {
        get
        {
            // A new list is built on each access, so the caller gets a snapshot of the committed
            // chips.
            List<RewardGoodPro> listTemp = new List<RewardGoodPro>(rewardDic.Values);
            return listTemp;
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void CleanAllToggleBtnlab()
    {
        //1,取消所有bin的Chech,也就是那个小radio按钮将其设置成未选中。
        for (int i = 0; i < debrisData.Length; i++)
        {
            debrisData[i].checkLab.text = LabelDescManager.GetStr("DebSwap_GameObject_Left_CheckLabel");
        }
    }

    void Init()
    {
        addNum = 0;
        bar.value = 0f;
        barLab.text = "";
        rewardDic.Clear();
        InitGoods();
    }

    void InitGoods()
    {
        // This assigns the manager's own list object rather than a copy, so later changes to it
        // are seen here as well.
        mDebrisDataList = Singleton<UserDataManager>.Instance.mChipExchangeDataManager.mChipExchangeDataList;
        foreach (var item in debrisData)
        {

            // Each slot's seatId is its index into the exchange list.
            item.Init(mDebrisDataList[item.seatId]);
        }

        debrisChangeManager.Init(mDebrisDataList[selectNum]);

    }
    void GetRefresh(GameObject sender)
    {
        GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("StoreManager_RefreshNeed"), Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_CHIP_EXCHANGE_REFRESH_COST_GOLD].tValue.ToString()), new Action(EnsureRefresh));
        Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumChipExchangeRefresh, 1);

    }
    void EnsureRefresh()
    {
        
        int golds = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_CHIP_EXCHANGE_REFRESH_COST_GOLD].tValue;
        if (GlobalModule.Instance.IsGoldEnough(golds))
        {
            Singleton<SendPacket>.Instance.CHIP_EXCHANGE_REFRESH();
        }
    }
    public void SelectHero(ChipExchangeData data)
    {
        this.data = data.mSecretShopPro;
        checkData = data;
    }


    void InitChip()
    {
        // Old cells are destroyed before the rebuild; setting repositionNow at the end lets the
        // grid lay out the new cells.
        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }
        List<ItemData> tList = new List<ItemData>();
        foreach (var item in Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList)
        {
            // Only chip-type items from the normal item table become cells.
            if (item.Value.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM && item.Value.mItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP)
            {
                tList.Add(item.Value);
            }
        }
        // Once a hero has been selected, the chip whose hero name id matches the selected entry's
        // tId comes first, then the item with id 1999, then the rest in bag order.
        if (data != null)
        {
            ItemData tData = tList.Find(a => a.mItemPro.mHeroNamePro.tId == data.tId);
            tList.Remove(tData);
            if (tData != null)
            {
                GameObject tObj = NGUITools.AddChild(grid.gameObject, chipPrefab);
                debrisPrefab tCom = tObj.GetComponent<debrisPrefab>();
                tCom.Init(tData);
            }
            ItemData tDataEx = tList.Find(a => a.mItemPro.tId == 1999);
            tList.Remove(tDataEx);
            if (tDataEx != null)
            {
                GameObject tObj = NGUITools.AddChild(grid.gameObject, chipPrefab);
                debrisPrefab tCom = tObj.GetComponent<debrisPrefab>();
                tCom.Init(tDataEx);
            }
        }
        foreach (var item in tList)
        {
            GameObject tObj = NGUITools.AddChild(grid.gameObject, chipPrefab);
            debrisPrefab tCom = tObj.GetComponent<debrisPrefab>();
            tCom.Init(item);
        }
        grid.repositionNow = true;
    }
    void GetBuy(GameObject sender)
    {
        if (bar.value < 1f) return;
        
    }
    public void AddReward(ItemData itemData, int num)
    {
        // Example: committing the same chip twice gives one entry with mRewardNum 2.
        if (rewardDic.ContainsKey(itemData.mItemPro))
            rewardDic[itemData.mItemPro].mRewardNum += num;
        else
            rewardDic.Add(itemData.mItemPro, new RewardGoodPro(num, itemData));
    }
    public void UpdateProgress(int num)
    {
        // Progress only grows while below overNum; cells also refuse clicks at that point, so
        // addNum stops at overNum.
        if (addNum < overNum)
        {
            addNum += num;
            barLab.text = addNum + "/" + overNum;
            // StopAllCoroutines cancels any bar animation still running, including a MinProgress
            // chain, before animating to the new ratio. For example, 3 of 10 chips animates the
            // bar to 0.3.
            StopAllCoroutines();
            StartCoroutine(AddProgress(1f * addNum / overNum ));
            
            AudioManager.Instance.PlayAudio(1026);

            if (addNum >= overNum)
            {
                exchangeBtn.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                exchangeBtn.GetComponent<UIButton>().isEnabled = false;
            }
        }
    }
    public void RemoveReward(ItemData itemData)
    {
        if (rewardDic.ContainsKey(itemData.mItemPro))
        {
            // A count of 1 removes the entry entirely, so no zero-count item is sent.
            if (rewardDic[itemData.mItemPro].mRewardNum == 1)
                rewardDic.Remove(itemData.mItemPro);
            else
                rewardDic[itemData.mItemPro].mRewardNum--;
        }
    }
    public void RemoveReward(int num)
    {
        // The committed count never goes below zero.
        if (addNum <= 0) return;
        if (addNum > 0)
        {
            addNum -= num;
            barLab.text = addNum + "/" + overNum;
            StopAllCoroutines();
            StartCoroutine(MinProgress(1f * addNum / overNum));
            if (addNum >= overNum)
            {
                exchangeBtn.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                exchangeBtn.GetComponent<UIButton>().isEnabled = false;
            }
        }
    }
    IEnumerator AddProgress(float value)
    {
      
        if (bar.value >= 1f)
            bar.value = 1f;
        // Each step moves the bar 0.02, waits 0.02 seconds and starts a new coroutine for the next
        // step, so going from 0 to 0.3 takes about 15 steps. The value is clamped so it never
        // overshoots the target.
        if (bar.value < value)
        {
            bar.value += 0.02f;
            if (bar.value >= value)
                bar.value = value;
            yield return new WaitForSeconds(0.02f);
            StartCoroutine(AddProgress(value));
        }
    }
    IEnumerator MinProgress(float value)
    {
        if (bar.value <= 0f)
            bar.value = 0f;
        // Mirrors AddProgress, lowering the bar by 0.02 per step until it reaches the target.
        if (bar.value > value)
        {
            bar.value -= 0.02f;
            if (bar.value <= value)
                bar.value = value;
            yield return new WaitForSeconds(0.02f);
            StartCoroutine(MinProgress(value));
        }
    }

    public void InitTween(GameObject go)
    {
        // A copy of the clicked cell flies from the cell's position to the tween panel while
        // shrinking to nothing over 0.7 seconds, and is destroyed after one second. Its collider
        // is removed so it cannot take clicks.
        GameObject ins = Instantiate(go) as GameObject;
        Destroy(ins.GetComponent<BoxCollider>());
        ins.transform.parent = tweenPanel.transform;
        ins.transform.position = go.transform.position;
        ins.transform.localScale = new Vector3(1f, 1f, 1f);
        iTween.MoveTo(ins, tweenPanel.transform.position, 0.7f);
        TweenScale sca = ins.AddComponent<TweenScale>();
        sca.from = new Vector3(1f, 1f, 1f);
        sca.to = new Vector3(0f, 0f, 0f);
        sca.duration = 0.7f;
        Destroy(ins, 1f);
    }

    void Confirm(GameObject go)
    {
        // Confirm is ignored until enough chips are committed.
        if (addNum < overNum) return;
        int useTimes = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_DAILY_CHIP_EXCHANGE_NUM);
        // The number of price tiers serves as today's exchange limit. At or past it, the
        // full-exchange error is shown instead of sending the exchange.
        int maxTime = Singleton<UserDataManager>.Instance.downLoadDataManager.mChipExchangeNumProDic.Count;
        if(useTimes < maxTime)
            Singleton<SendPacket>.Instance.CHIP_EXCHANGE(data.tId, GetList);
        else
        {
            Singleton<PacketManager>.Instance.ShowErrCode(Errcode.ERR_CHIP_EXCHANGE_FULL);
        }
    }

    void GetClose(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
        PopViewManager.CreatePopPanel("Lobby/guildManager");//创建一个工会面板
    }
    void OnEnable()
    {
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
            case Opcodes.CHIP_EXCHANGE:
                // An exchange changes the bag counts, so the grid is rebuilt and progress and
                // committed chips are reset. The right panel is shown again for the same entry,
                // which rereads the exchange count and so moves to the next price tier.
                InitChip();
                Init();
                debrisChangeManager.Init(checkData);
                
                // The result popup is loaded from Resources and added under trans.
                GameObject tGo = Resources.Load("PopView/Lobby/ChangeChipAddOnePanel", typeof(GameObject)) as GameObject;
                NGUITools.AddChild(trans, tGo);
                GlobalModule.Instance.ShowTextTips(string.Format(LabelDescManager.GetStr("DebrisUpManager_OnReceive_CHIP_EXCHANGE_ShowTextTips"), checkData.mSecretShopPro.mRewardGoodPro.mCard.GetName()));
                AudioManager.Instance.PlayAudio(1000);
                break;
            case Opcodes.CHIP_EXCHANGE_REFRESH:
                // A refresh reloads only the slots and the right panel; committed chips and
                // progress are left as they were.
                InitGoods();
                break;
        }

    }
}
