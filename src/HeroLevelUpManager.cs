/*
 * Hero level-up popup. Init fills the level, leader and ATTR_EXPLOLT held/needed labels, and the
 * two buttons send a single or quick level-up request. OnReceive handles server replies only while
 * the object is enabled: it re-reads the hero, refreshes other managers, spawns a LevelUpPanel and
 * animates the progress bar once per reply. levelCount and isAnimation are shared with the
 * AddSoldier coroutine, so replies that arrive mid-animation queue another fill instead of
 * starting a second coroutine.
 */
using UnityEngine;
using System.Collections;

public class HeroLevelUpManager : MonoBehaviour {
    public HeroPosition heroDetail;
    public UISprite backGroud;
    public UILabel heroLevel;
    public UILabel heroLeader;
    public UILabel store;
    public UILabel need;
    public UIButton LevelUpBtn;
    public UIButton quickLvBtn;
    public UIProgressBar ProgressBar;
    public HeroData heroData;
    public HeroShowManger equipManagement;
    public HeroEvolveManager heroEvolveManager;
    public GameObject trans;

    /// <summary>
    /// Number of level-up replies whose bar fill has not finished; it goes up per reply and down
    /// each time the bar reaches full.
    /// </summary>
    private int levelCount = 0;
    /// <summary>
    /// Bar step per 0.02 s wait; 20 steps of 0.05 make one full bar.
    /// </summary>
    private float num = 0.05f;

    /// <summary>
    /// True while an AddSoldier chain runs, so OnReceive does not start another.
    /// </summary>
    private bool isAnimation = false;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(backGroud.gameObject).onClick = Close;
        UIEventListener.Get(LevelUpBtn.gameObject).onClick = LevelUp;
        UIEventListener.Get(quickLvBtn.gameObject).onClick = QuickLvUp;
    }

    void OnEnable()
    {
        // Paired with OnDisable, so the static events call this panel only while it is active.
        PacketManager.OnReceiveEvent += OnReceive;
        PacketManager.ErrOnReceiveEvent += OnErr;
    }

    private void OnErr(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.HERO_UP_LV:
                break;
        }
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
        PacketManager.ErrOnReceiveEvent -= OnErr;
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            // Single and quick level-up replies take the same path.
            case Opcodes.HERO_LV_UP_QUICK:
			case Opcodes.HERO_UP_LV:
                levelCount++;
                int id = Singleton<UserDataManager>.Instance.heroDataManager.mHeroUpLvMsg.tHeroId;
                if (!isAnimation)
                {
                    StartCoroutine(AddSoldier(1));
                }

                if (heroEvolveManager != null)
                {
                    heroEvolveManager.Init(heroData);
                }
                // EnableClick swaps heroData for the fresh entry from heroDataList, so
                // UpdateHeroInf below gets the updated hero.
                EnableClick();
                HeroShowManger.instance.UpdateHeroInf(heroData);
                SelectHeroManager.instance.Init();
                GameObject temp = Resources.Load("PopView/Lobby/LevelUpPanel", typeof(GameObject)) as GameObject;
                NGUITools.AddChild(trans, temp);
                break;
            case Opcodes.USER_ATTR_CHANGE:
                // A resource change only refreshes the labels, since the held amount and the red
                // marking depend on ATTR_EXPLOLT.
                InitLaber(heroData);
                break;
        }
    }

    void LevelUp(GameObject go)
    {
        // At full level only a tip is shown; otherwise the request is sent with EnableClick as its
        // callback.
        if (!heroData.IsLvFull())
        {
            sendServer();
        }
        else
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("HeroLevelUpManager_LevelUp_ShowTextTips"));
        }
    }

    void QuickLvUp(GameObject sender)
    {
        if (!heroData.IsLvFull())
        {
            // HERO_UP_ALL_LV receives sendServerQuickLvUp as a callback, and when it returns true
            // the method is also called here directly.
            if (Singleton<SendPacket_Song>.Instance.HERO_UP_ALL_LV(heroData.tHeroId, sendServerQuickLvUp))
            {
                sendServerQuickLvUp();
            }
        }
        else
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("HeroLevelUpManager_LevelUp_ShowTextTips"));
        }
    }

    void sendServer()
    {
        Singleton<SendPacket_Song>.Instance.HERO_UP_LV(heroData.tHeroId, EnableClick);
    }

    void sendServerQuickLvUp()
    {
        // Aborts if held ATTR_EXPLOLT does not cover this level's cost. Otherwise it opens a
        // confirm dialog whose accept callback SendMsg sends HERO_LV_UP_QUICK; the format gets a
        // colour code before each of the total cost, the hero name and the per-level cost.
        int exp = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroData.tHeroId].GetThisLvCostExpliit();
        if (!GlobalModule.Instance.IsRequestEnough(
            AttrType.ATTR_EXPLOLT, exp))
            return;
        GlobalModule.Instance.ShowTips(
            string.Format(
            LabelDescManager.GetStr("HeroLevelUpManager_LevelUp_QuickLvUp_GlobalModule_Instance_ShowTips"),
            "[00FF00]", heroData.GetAllLvCostExpliit(), "[8B00FF]", heroData.GetName(), 
            "[FF0000]", heroData.GetUpLvCostExploit().ToString()), 
            SendMsg);
    }

    void SendMsg()
    {
        Singleton<SendPacket>.Instance.HERO_LV_UP_QUICK(heroData.tHeroId);
    }

    /// <summary>
    /// Adds num to the bar every 0.02 s while the value is at most p. When it hits exactly 1, it
    /// resets to 0, refreshes through EnableClick and uses up one levelCount, restarting itself
    /// while replies remain. E.g. two replies give levelCount 2, so two full fills run before
    /// isAnimation clears.
    /// </summary>
    IEnumerator AddSoldier(float p)//加成到多少
    {
        isAnimation = true;
        ProgressBar.value += num;
        yield return new WaitForSeconds(0.02f);
        if (ProgressBar.value <= p)
        {
            if (ProgressBar.value == 1)
            {
                ProgressBar.value = 0;//归0从新计算
                EnableClick();
                levelCount--;
                if (levelCount > 0)
                {
                    StartCoroutine(AddSoldier(p));
                }
                else
                {
                    isAnimation = false;
                }
                
            }
            else
            {
                StartCoroutine(AddSoldier(p));
            }
            
        }
        
    }

    void EnableClick()
    {
       
        // Re-reads the hero by tHeroId so the panel shows the server-updated data, then refreshes
        // the labels and the hero's entry in SelectHeroManager.
        heroData = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroData.tHeroId];
        Init(heroData);
        SelectHeroManager.instance.UpdateHeroPosition(heroData.tHeroId);
        
    }

    void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio(1015);
        PopViewManager.ClosePopPanel(gameObject);
    }

    /// <summary>
    /// Both Init overloads set heroData, update heroDetail and refill the labels; this one takes
    /// the hero from a seat.
    /// </summary>
    public void Init(TroopSeatData data){
        heroData = data.mHeroData;
        heroDetail.UpdateHero(data);
        InitLaber(heroData);
    }

    void InitLaber(HeroData data){
        // Below max level the labels show the current and next level with the leader value for
        // each; at max, only the current ones.
        if (!data.IsLvFull()){
            heroLevel.text = string.Format(LabelDescManager.GetStr("HeroLevelUpManager_InitLaber_heroLevel1"), data.tLv, data.tLv + 1);
            heroLeader.text = string.Format(LabelDescManager.GetStr("HeroLevelUpManager_InitLaber_heroLeader1"), data.GetLeaderByLv(data.tLv), data.GetLeaderByLv(data.tLv + 1));
        }
        else{
            heroLevel.text = string.Format(LabelDescManager.GetStr("HeroLevelUpManager_InitLaber_heroLevel2"), data.tLv);
            heroLeader.text = LabelDescManager.GetStr("HeroLevelUpManager_InitLaber_heroLeader2") + data.GetLeaderByLv(data.tLv);
        }
        store.text = LabelDescManager.GetStr("HeroLevelUpManager_InitLaber_store") + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT);
        // The needed amount gets the red colour code when held ATTR_EXPLOLT is below this level's
        // cost, e.g. 80 held against 100 needed shows red.
        need.text = LabelDescManager.GetStr("HeroLevelUpManager_InitLaber_need") + (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXPLOLT) < data.GetThisLvCostExpliit() ? "[FF0000]" : string.Empty) + data.GetThisLvCostExpliit();
    }


    public void Init(HeroData data)
    {
        heroData = data;
        heroDetail.UpdateHero(data);
        InitLaber(heroData);
    }


}
