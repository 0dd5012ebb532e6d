/*
 * Runs the guild donation panel, which sends a LEAGUE_DONATE request for the silver or gold amount
 * entered and rebuilds its labels when the reply arrives. middleContribute holds the contribution
 * shown on screen; after each donation InitLabel compares it with the real attribute and, if they
 * differ, a coroutine counts the shown number up to the new value.
 */
using UnityEngine;
using System.Collections;

public class Donations : MonoBehaviour {
    //捐献
    public UIInput SilverLabel;
    public UIButton SilverBtn;

    public UIInput GodLabel;
    public UIButton GodBtn;
    public GameObject CloseBtn;
    public UILabel YouCanDon;

    public UILabel silverToDonateDescLabel;
    public UILabel goldToDonateDescLabel;

    public UILabel myContribute;

    /// <summary>
    /// Contribution currently shown; seeded in Start before the first InitLabel, so the first build
    /// shows the value without animation.
    /// </summary>
    int middleContribute;
    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = Close;
        EventDelegate.Add(SilverBtn.onClick, SilverDon);
        EventDelegate.Add(GodBtn.onClick, GodDon);
        middleContribute = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LEAGUE_CONTRIBUTE); InitLabel();
    }

    void GodDon()
    {
        int gold;
        if (!int.TryParse(GodLabel.value, out gold))
        {
            return;
        }
        // Caps the request at the gold the player holds; text that is not a number sends nothing.
        gold = Mathf.Min(
         gold,
         Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD));
        Singleton<SendPacket>.Instance.LEAGUE_DONATE(AttrType.ATTR_GOLD, gold);
        
    }

    void SilverDon()
    {
        int silver;
        if (!int.TryParse(SilverLabel.value, out silver))
        {
            return;
        }
        Singleton<SendPacket>.Instance.LEAGUE_DONATE(AttrType.ATTR_SILVER, int.Parse(SilverLabel.value));
    }

    void Close(GameObject go)
    {
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void InitLabel()
    {
        // Remaining silver allowance: the daily silver maximum for the guild's tLv minus the
        // silver already donated today.
        YouCanDon.text = string.Format(juanXian, Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueLvProDic[Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeague.tLv].tDonateSliverMax
                                                 - Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_TODAY_DONATE_SLIVER));
        int exchangeSilver = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_SILVER_EXCHANGE);
        int exchangeGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_GOLD_EXHANGE);

        // Both descriptions are built for a batch of 10, scaling the configured exchange value by
        // ten.
        silverToDonateDescLabel.text = string.Format(LabelDescManager.GetStr("GuildDonations_SilverToDonation"),exchangeSilver*10, 10, 10);
        goldToDonateDescLabel.text = string.Format(LabelDescManager.GetStr("GuildDonations_GoldToDonation"), 10, exchangeGold*10, 10);

        SilverLabel.value = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_DONATE_SILVER_DEFAULT).ToString();
        GodLabel.value = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_DONATE_YUANBAO_DEFAULT).ToString() ;
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LEAGUE_CONTRIBUTE) != middleContribute)
        {
            // The step aims for about 20 ticks: a gain of 50 gives 50 / 20 = 2 per tick, so 25
            // ticks of 0.075 s; gains below 20 would give 0, so the step is raised to 1.
            int add = Mathf.Max(1, (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LEAGUE_CONTRIBUTE) - middleContribute) / 20);
            StopCoroutine("ContributeAddSlow");
            StartCoroutine(ContributeAddSlow(add));
        }
        else
        {
            myContribute.text = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LEAGUE_CONTRIBUTE).ToString();
        }
    }

    public void CheckSilver()
    {
        int silver;
        if (!int.TryParse(SilverLabel.value, out silver))
        {
            silver = 0;
        }
        // Non-numeric input becomes 0, and anything above the silver owned is replaced by the
        // owned amount before being written back into the field.
        silver = Mathf.Min(
           silver,
           Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER));
        SilverLabel.value = silver.ToString();
    }

    public void CheckGold()
    {
        int gold;
        if (!int.TryParse(GodLabel.value, out gold))
        {
            gold = 0;
        }
        // Same clamp as CheckSilver, against the gold held.
        gold = Mathf.Min(
            gold,
            Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD));
        GodLabel.value = gold.ToString();
    }
    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.LEAGUE_DONATE:
                GlobalModule.Instance.ShowTextTips(chengGong);
                InitLabel();


                break;
        }
    }

    /// <summary>
    /// Looked up once by field initialisers when the component is created, not on each use.
    /// </summary>
    string juanXian = LabelDescManager.GetStr("Donations_juanXian");
    string chengGong = LabelDescManager.GetStr("Donations_chengGong");

    /// <summary>
    /// Each run adds one step, waits 0.075 s and starts a fresh run until the shown value reaches
    /// the real contribution, where it snaps to the exact value so an overshoot from the step size
    /// never shows.
    /// </summary>
    IEnumerator ContributeAddSlow(int add)
    {
        middleContribute += add;
        yield return new WaitForSeconds(0.075f);
        if (middleContribute < Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LEAGUE_CONTRIBUTE))
        {
            StartCoroutine(ContributeAddSlow(add));
        }
        else
        {
            middleContribute = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LEAGUE_CONTRIBUTE);
        }
        myContribute.text = middleContribute.ToString();
    }
}
