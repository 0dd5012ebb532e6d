/*
 * Drives a hero selection panel with two lists: a lineup area built from the player's troop seats,
 * padded with locked slots up to five, and a paged roster of owned heroes who are in no seat, six
 * per page. Init rebuilds both lists from the user data singletons, and InitDianjiang must run
 * before InitWujiang because the seated heroes it collects are kept out of the roster. Two mode
 * flags toggle per-card buttons: change mode shows the place-in-lineup button and decompose mode
 * shows the decompose button, each only on cards whose tInHeroId is 0. Seat changes go to the
 * server through TROOP_HERO_CHANGE using the seat in ChangePosition, and a HERO_SEND packet
 * rebuilds the current roster page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectHeroManager : MonoBehaviour {

    public GameObject HeroPerfab;
    public GameObject dianJiangTai;
    public GameObject wuJiangfu;
    public GameObject zhengXing;
    public GameObject CloseBtn;
    public GameObject NoUseBtn;
    public UIToggle dianJiangTaiBtn;
    public UIToggle wuJiangfuBtn;
    /// <summary>
    /// Start sets this only when it is empty, and both Close and OnDestroy clear it, so other code
    /// sees null as soon as the panel starts closing.
    /// </summary>
    public static SelectHeroManager instance;

    //选择正星位置所的卡牌id
    public TroopSeatData ChangePosition;
    /// <summary>
    /// Index 0 lays out the lineup area and index 1 the roster, matching the Reposition calls.
    /// </summary>
    public UIGrid[] grid;
    /// <summary>
    /// Keyed by tHeroId and filled by InitDianjiang for seats that hold a hero; UpdateHeroPosition
    /// looks cards up here first.
    /// </summary>
    public Dictionary<int, HeroPosition> dianJiangDic;
    public Dictionary<int, HeroPosition> wuJiangDic;
    public HeroShowManger heroShowManager;
    /// <summary>
    /// Hero of every troop seat, with null for empty seats, gathered by InitDianjiang; InitWujiang
    /// skips any hero found here.
    /// </summary>
    List<HeroData> heroList = new List<HeroData>();
    //存储武将gameobject的列表
    public List<GameObject> wujiangList = new List<GameObject>();
    public UILabel HeroNumber;

    public GameObject troopPosition;

    public GameObject min;
    public GameObject add;
    public UILabel PageNum;
    public UIToggle fenjieToggle;

    //Fight effect
    public GameObject FightEffectLabel;
    bool isClose;
    //正型
    GameObject troop;

    /// <summary>
    /// Init runs before the click handlers are wired; assigning NowPage 0 goes through the setter,
    /// which only acts if the roster tab is already selected.
    /// </summary>
    void Start() {
        if (instance == null) {
            instance = this;
        }
        Init();
        UIEventListener.Get(zhengXing).onClick = ShowZhengxing;
        UIEventListener.Get(CloseBtn).onClick = Close;
        UIEventListener.Get(NoUseBtn).onClick = NoUse;
        UIEventListener.Get(wuJiangfuBtn.gameObject).onClick = wuJiangTog;
        UIEventListener.Get(min).onClick = MinNum;
        UIEventListener.Get(add).onClick = AddNum;

        UIEventListener.Get(fenjieToggle.gameObject).onClick = FenjieClick;
        NowPage = 0;
    }

    void OnDestroy() {
        instance = null;
    }

    void FenjieClick(GameObject go) {
        FenjieOrNot(fenjieToggle.value);
    }

    void AddNum(GameObject go) {
        NowPage++;
    }

    void MinNum(GameObject go) {
        NowPage--;
    }

	/// <summary>
	/// Switching to the roster tab hides the vacate button and leaves decompose mode.
	/// </summary>
	private void wuJiangTog(GameObject go)
	{
		NoUseBtn.gameObject.SetActive(false);
        FenjieOrNot(false);
	}

    //点击未上阵按钮
    void NoUse(GameObject go) {
        // Hero id 0 asks the server to empty the seat; the panel is rebuilt and sent back to the
        // lineup tab even when the request failed.
        Errcode res = Singleton<SendPacket>.Instance.TROOP_HERO_CHANGE(ChangePosition.tSeatId, 0);
        if(res != Errcode.PROC_CLIENT_SUCCESS) {
            Singleton<PacketManager>.Instance.ShowErrCode(res);
        }
        NotSelect();
        Init();
        dianJiangTaiBtn.value = true;
    }

    public void Open() {
        // Plays every child position tween forward, and does nothing when there are none.
        TweenPosition[] tws = GetComponentsInChildren<TweenPosition>();
        if(tws.Length == 0) {
            return;
        }
        for(int i = 0; i < tws.Length; ++i) {
            tws[i].PlayForward();
        }
    }

    /// <summary>
    /// Instance is cleared at once, every child tween is reversed, and the popup is removed 0.5
    /// seconds later so the reverse animation can play.
    /// </summary>
    void Close(GameObject go) {
        LobbyManager.Instance.ShowMenuScrollView(0.3f);
        instance = null;
        isClose = true;
        UITweener[] animation = GetComponentsInChildren<UITweener>();
        for(int i = 0; i < animation.Length; ++i) {
            animation[i].PlayReverse();
        }
        StartCoroutine(ClosePanels());
    }

    IEnumerator ClosePanels() {
        yield return new WaitForSeconds(0.5f);
        PopViewManager.ClosePopPanel(gameObject);
    }

    public void ClosePanel() {
    }

    //返回是否换人成功
    public bool ChangeTroop(int id) {
        // Same request as NoUse but with a real hero id; on failure the error code is shown and
        // false is returned.
        Errcode res = Singleton<SendPacket>.Instance.TROOP_HERO_CHANGE(ChangePosition.tSeatId, id);
        if(res != Errcode.PROC_CLIENT_SUCCESS) {
            Singleton<PacketManager>.Instance.ShowErrCode(res);
            return false;
        }
        return true;
    }

    void ShowZhengxing(GameObject go) {
        // The formation popup is loaded only once, and later clicks are ignored while it exists.
        if(troop != null) {
            return;
        }
        GameObject loadTroop = Resources.Load("PopView/Lobby/NineTroopPop", typeof(GameObject)) as GameObject;
        troop = NGUITools.AddChild(troopPosition, loadTroop);
        NoUseBtn.gameObject.SetActive(false);
    }

    public bool isChangeHero;
    /// <summary>
    /// Turning change mode on also clears the decompose toggle, shows the vacate button and selects
    /// the roster tab; in change mode only cards with tInHeroId 0 get the place button, and all
    /// decompose buttons are hidden.
    /// </summary>
    public void SelectOrNot(bool judge) {

        isChangeHero = judge;
        fenjieToggle.value = false;
        NoUseBtn.SetActive(judge);
        if(judge) {
            wuJiangfuBtn.value = true;
        }

        foreach(GameObject go in wujiangList) {
            HeroPosition position = go.GetComponent<HeroPosition>();
            if(isChangeHero) {
                position.shangZhengBtn.gameObject.SetActive(position.heroData.tInHeroId == 0);
                position.fenjieBtn.gameObject.SetActive(false);
            } else {
                position.shangZhengBtn.gameObject.SetActive(false);
            }
        }
    }

    //空格根据是否分解显示标签
    public bool isFenjie;
    public void FenjieOrNot(bool judge) {
        isFenjie = judge;
        if(judge) {
            foreach(GameObject go in wujiangList) {
                HeroPosition position = go.GetComponent<HeroPosition>();
                // In decompose mode only cards with tInHeroId 0 get the decompose button, and
                // place buttons are hidden.
                position.fenjieBtn.SetActive(judge && position.heroData.tInHeroId == 0);
                position.shangZhengBtn.gameObject.SetActive(false);
            }
        } else {
            foreach(GameObject go in wujiangList) {
                HeroPosition position = go.GetComponent<HeroPosition>();
                position.fenjieBtn.SetActive(judge);
            }
            // Leaving decompose mode hides every decompose button, then replays SelectOrNot so the
            // place buttons for the current mode come back.
            SelectOrNot(isChangeHero);
        }
    }

    //显示可选择的英雄
    public void NotSelect() {
        SelectOrNot(false);
    }

    //初始化list
    public void InitList() {
        // New instances rather than Clear, so anything holding the old collections keeps their old
        // contents.
        wujiangList = new List<GameObject>();
        wuJiangDic = new Dictionary<int, HeroPosition>();
        dianJiangDic = new Dictionary<int, HeroPosition>();
        heroList = new List<HeroData>();
    }

    public void Init() {
        InitList();
        InitDianjiang();
        InitWujiang();
    }

    /// <summary>
    /// 英雄页数相关参数
    /// </summary>
    //总页数
    int TotolPageNum {
        // Ceiling of roster size over page size: 13 heroes give 3 pages, 0 heroes give 0.
        get { return Mathf.CeilToInt((float)AllHero.Count / OnePageNumbers); }
    }

    //一页几个英雄
    int OnePageNumbers = 6;

    List<HeroData> AllHero {
        get {
            // Built anew on every read: all owned heroes minus the hero of each troop seat, sorted
            // after SetSort runs on the hero manager; ThisPageHero reads it several times per
            // call.
            List<HeroData> list = new List<HeroData>(Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Values);
            foreach(TroopSeatData data in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.Values) {
                list.Remove(data.mHeroData);
            }
            Singleton<UserDataManager>.Instance.heroDataManager.SetSort();
            list.Sort();
            return list;
        }
    }

    int nowPage;
    public int NowPage {
        get { return nowPage; }
        set {
            // Page changes are ignored unless the roster tab is selected.
            if(!wuJiangfuBtn.value) {
                return;
            }
            // With no heroes the label shows 0 of 0 and nowPage keeps its value.
            if(AllHero.Count == 0) {
                PageNum.text = string.Format(LabelDescManager.GetStr("SelectHeroManager_Page"), 0, 0);
                return;
            }
            // Out-of-range pages only show a first-page or last-page tip and keep the current
            // page.
            if(value < 0) {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SelectHeroManager_HomePage"));
                return;
            }
            if(value >= TotolPageNum) {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SelectHeroManager_LastPage"));
                return;
            }
            nowPage = value;
            PageNum.text = string.Format(LabelDescManager.GetStr("SelectHeroManager_Page"), nowPage + 1, TotolPageNum);
            InitWujiang();
        }
    }

    List<HeroData> ThisPageHero {
        get {
            // Start is NowPage*6 capped at the roster size, and length is at most 6 and never
            // negative: with 13 heroes, page 2 gives start 12 and length 1.
            return AllHero.GetRange(NowPage * OnePageNumbers <= AllHero.Count ? NowPage * OnePageNumbers : AllHero.Count, AllHero.Count - NowPage * OnePageNumbers > OnePageNumbers ? OnePageNumbers : Mathf.Max(0, AllHero.Count - NowPage * OnePageNumbers));
        }
    }
    /// <summary>
    /// 初始化点将台英雄
    /// </summary>
    void InitDianjiang() {
        // Every child except the one named Zhengxing is destroyed before the rebuild.
        foreach(Transform go in dianJiangTai.transform) {
            if(go.name != "Zhengxing")
                Destroy(go.gameObject);
        }
        int index = 0;
        GameObject leaderGameObject = null;
        foreach(TroopSeatData seat in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.Values) {
            GameObject go = NGUITools.AddChild(dianJiangTai, HeroPerfab);
            ++index;
            // The second and third cards get tags, counted in the order of the seat collection.
            switch(index) {
            case 3:
                go.tag = "GoldMine";
                break;
            case 2:
                go.tag = "SecondHero";
                leaderGameObject = go;
                break;
            default:
                break;
            }
            // Each card is named after its seat id; empty seats still add null to heroList but
            // stay out of dianJiangDic.
            go.name = seat.tSeatId.ToString();
            HeroPosition po = go.GetComponent<HeroPosition>();
            po.UpdateHero(seat);
            po.parent = this;
            heroList.Add(seat.mHeroData);
	        if(seat.mHeroData != null){
            	dianJiangDic.Add(seat.mHeroData.tHeroId, po);
	        }
        }
        int cur = Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList.Count;
        // Pads the lineup to five slots with locked cards: with 3 seats, locked cards zb4 and zb5
        // are added.
        if(cur < 5) {
            for(int i = 0; i < 5 - cur; i++) {
                GameObject go = NGUITools.AddChild(dianJiangTai, HeroPerfab);
                HeroPosition po = go.GetComponent<HeroPosition>();
                go.name = "zb" + (cur + i + 1);
                po.LockHero();
            }
        }
        // Coroutines cannot start on an inactive object; OnEnable repositions the lineup grid once
        // the panel becomes active.
        if(gameObject.activeInHierarchy) {
            StartCoroutine(Reposition(0));
        }
    }

    /// <summary>
    /// 初始化武将府武将
    /// </summary>
    void InitWujiang() {
        foreach(Transform go in wuJiangfu.transform) {
            // Only the child named 0 survives the rebuild.
            if(go.name != "0")
                Destroy(go.gameObject);
        }
        wuJiangDic.Clear();
        wujiangList.Clear();

	    foreach(HeroData heros in ThisPageHero){
            if(!heroList.Contains(heros)) {
                GameObject go = NGUITools.AddChild(wuJiangfu, HeroPerfab);
                wujiangList.Add(go);
                HeroPosition position = go.GetComponent<HeroPosition>();
                // Cards for two specific hero name ids get tags on their place button.
                if(heros.heroPro.tHeroNameProId == 1102) {
                    position.shangZhengBtn.tag = "Paddy1";
                }
                if(heros.heroPro.tHeroNameProId == 1211) {
                    position.shangZhengBtn.tag = "Paddy2";
                }
                position.UpdateHero(heros);
                // Add throws if the same tHeroId appears twice on one page.
                wuJiangDic.Add(heros.tHeroId, position);
            }
        }
        if(gameObject.activeInHierarchy) {
            StartCoroutine(Reposition(1));
        }
        InitHeroNumber();
    }

    IEnumerator Reposition(int index) {
        // Waits one frame so objects passed to Destroy, which Unity removes at the end of the
        // frame, are gone before the grid lays out its children.
        yield return null;
        grid[index].repositionNow = true;
    }

    void InitHeroNumber() {
        // Counts all owned heroes, seated ones included, against the maximum.
        int max = Singleton<UserDataManager>.Instance.heroDataManager.GetHeroMaxNum();
        int cur = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Count;
        HeroNumber.text = string.Format(LabelDescManager.GetStr("SelectHeroManager_Num"), cur, max);
    }

    //更新英雄信息，获得新英雄或者卖掉英雄显示
    public void UpdateHeroPosition(int id) {
        // Refreshes the card in whichever list holds the hero; ids in neither dictionary, such as
        // heroes on another roster page, are ignored.
        if(dianJiangDic.ContainsKey(id)) {
            HeroPosition position = dianJiangDic[id];
            TroopSeatData troopData = Singleton<UserDataManager>.Instance.troopDataManager.GetTroopSeatDataByHeroId(id, true);
            position.UpdateHero(troopData);
        } else if(wuJiangDic.ContainsKey(id)) {
            HeroPosition position = wuJiangDic[id];
            HeroData data = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[id];
            position.UpdateHero(data);
        }
    }

    //下阵英雄的时候使用
    public void OffHeroPosition(int id) {
    }

    public void RefreshTroop() {
        if(troop != null) {
            // Rebuilds the formation popup only if ShowZhengxing has created it.
            troop.GetComponent<TrooperManager>().Init();
        }
    }

    void OnEnable() {
        // Paired with the removal in OnDisable so a hidden panel gets no packet callbacks.
        PacketManager.OnReceiveEvent += OnReceive;
        StartCoroutine(Reposition(0));
    }

    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode) {
        switch(opCode) {
            case Opcodes.HERO_SEND:
                InitWujiang();
                // Rebuilds the current page and writes the label from nowPage directly, without
                // the range checks in the NowPage setter.
                PageNum.text = string.Format(LabelDescManager.GetStr("SelectHeroManager_Page"), nowPage + 1, TotolPageNum);
                break;
            default:
                break;
        }
    }
}
