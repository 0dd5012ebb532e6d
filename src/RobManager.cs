/*
 * Builds the chip-plunder hero picker and starts a plunder. Start fills four grids, one per
 * country, with RobHeroScript entries from the illustration data, then repositions the outer table
 * a frame later. RobingEnter runs when an entry is clicked and either offers to buy more plunder
 * attempts or requests the rival list. The CHIP_PLUNDER_GET_LIST reply then makes ShowRivalHero
 * open the RobingPanel, which is created once and reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RobManager : MonoBehaviour {

    public GameObject prefab;
    public GameObject weiGrid;
    public GameObject shuGrid;
    public GameObject wuGrid;
    public GameObject qunGrid;
    public UITable    table;
    /// <summary>
    /// Set to this in Start; RobHeroScript calls RobingEnter through it.
    /// </summary>
    public RobManager instance;

    RobingScript mRobingScript = null;
    /// <summary>
    /// Last chip id sent with CHIP_PLUNDER_GET_LIST.
    /// </summary>
    public int mHeroNameProId;


	void Start () 
    {
        instance = this;
        Init();
        StartCoroutine(Fresh());
	}
	
    void Init()
    {
        InitGrid(CountryTypeEnum.COUNTRY_TYPE_WEI, weiGrid);
        InitGrid(CountryTypeEnum.COUNTRY_TYPE_SHU, shuGrid);
        InitGrid(CountryTypeEnum.COUNTRY_TYPE_WU, wuGrid);
        InitGrid(CountryTypeEnum.COUNTRY_TYPE_QUN, qunGrid);
    }

    void InitGrid(CountryTypeEnum en, GameObject grid)
    {
		// Each illustration entry of the country adds one item, built from the first HeroPro of
		// its hero name.
		foreach (var item in Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mIllustrationsDataByCountryDic[en].mIllustrationsDataDic)
		{
			HeroPro mHeroPro = item.Value.mHeroNamePro.mHeroProList[0];

			GameObject obj = NGUITools.AddChild(grid, prefab);
            RobHeroScript item1 = obj.GetComponent<RobHeroScript>();
            item1.Init(mHeroPro, en);
			// Locked entries are named 0001 and open ones 0000, so any ordering by name lists open
			// heroes first; a locked entry's image, set by Init, is then replaced with the wenhao2
			// sprite.
			if (item.Value.tIsOpen == 0)
			{
                obj.name = (1).ToString("0000");
                KitBagAtlasManager.Instance.SetSprite(item1.img, "wenhao2");
			}
            else
            {
                obj.name = (0).ToString("0000");
            }
            // Set after Init; RobHeroScript only uses it when clicked.
            item1.mRobManager = this;
		}
        // Repositioned once, after every child has been added.
        grid.GetComponent<UIGrid>().repositionNow = true;
    }
	
	public void RobingEnter(int id)
    {
		int plunderCount = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_CHIP_PLUNDER_NUM);
        int downLoadValue = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumChipDailyGiveNum);
		// With no attempts left, a confirmation tip shows the gold price with BuyPlunderCount as
		// its callback, and a tracking packet for one purchase click is sent at the same time.
		if (plunderCount <= 0)
		{
			int needGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_CHIP_PLUNDER_NUM_BUY_COST);

            GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("RobManager_BuyPlunderCountEnsure"), needGold), BuyPlunderCount);

			Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumBuyChipPlunderNum, 1);
		}
		else
		{
			// The chip id is stored here and in ArenaInManager.chipPlunderChipId before the list
			// is requested.
			mHeroNameProId = id;
			ArenaInManager.chipPlunderChipId = id;
			Singleton<SendPacket>.Instance.CHIP_PLUNDER_GET_LIST(id);
		}
     
    }
	
    private void BuyPlunderCount()
    {
        int needGold = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_CHIP_PLUNDER_NUM_BUY_COST);
        // The cost is read again at purchase time and nothing is sent when IsGoldEnough returns
        // false; this class handles no purchase reply, so the player clicks the hero again after
        // buying.
        if (GlobalModule.Instance.IsGoldEnough(needGold))
        {
            Singleton<SendPacket>.Instance.CHIP_PLUNDER_BUY_ATK_NUM();
        }
    }
    
    public void ShowRivalHero()
    {
        List<ArenaShowData> showList = Singleton<UserDataManager>.Instance.mChipPlunderDataManager.mArenaShowDataList;

        // The first call loads RobingPanel from Resources and adds it beside this panel under the
        // same parent; later calls re-initialise the kept instance and show it again.
        if (mRobingScript == null)
        {
            GameObject mRobingPrefab = Resources.Load("PopView/Lobby/RobingPanel", typeof(GameObject)) as GameObject;
            GameObject obj = NGUITools.AddChild(gameObject.transform.parent.gameObject, mRobingPrefab);
            mRobingScript = obj.GetComponent<RobingScript>();
            mRobingScript.Init(showList, this);
        }
        else
        {
            mRobingScript.Init(showList, this);
            mRobingScript.gameObject.SetActive(true);
        }
    }

    IEnumerator Fresh()
    {
        // Repositioned a frame after Start, once the grids have had their own repositionNow
        // request.
        yield return null;
        table.repositionNow = true;
    }

    /// <summary>
    /// Subscribed only while enabled, so a rival list reply arriving while hidden does not open the
    /// RobingPanel.
    /// </summary>
    protected void OnEnable()
    {
        PacketManager.OnReceiveEvent += this.OnReceive;
    }

    protected void OnDisable()
    {
        PacketManager.OnReceiveEvent -= this.OnReceive;
    }

    private void OnReceive(Opcodes protocolID)
    {
        switch(protocolID)
        {
            case Opcodes.CHIP_PLUNDER_GET_LIST:
                ShowRivalHero();
                break;

            default:
                break;
        }
    }
}
