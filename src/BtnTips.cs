/*
 * Drives one action button attached to a building. Init takes a BuildingTipsType and the building,
 * picks the icon, shows or hides the cooldown, price and currency widgets and sets the object's
 * tag. NGUI's OnClick message then routes the click to the matching handler, which opens a pop-up
 * or sends a packet for that building. Only the speed-up type subscribes TimeCountDown to the
 * building's timeCountEvent, which keeps the countdown label and price current.
 */
using UnityEngine;

public class BtnTips : MonoBehaviour 
{
    public UILabel                  CDLab;
    public UILabel                  tipsName;
    public UILabel                  CDPrice;
    public UISprite                 MoneyType;
    public UISprite                 tipsSprite;
    public BuildingTipsType         tipsType;

    /// <summary>
    /// Building passed to Init; every handler reads it, so Init must run before any click.
    /// </summary>
    Building building;

    public void Init(BuildingTipsType tipsType, Building building)
    {
        this.tipsType = tipsType;
        this.building = building;

		// Dropping any earlier subscription first keeps a repeated Init from hooking TimeCountDown
		// twice, and leaves types other than speed-up unsubscribed.
		building.timeCountEvent				-=TimeCountDown;

        GetTipsSpriteName();
        tipsSprite.MakePixelPerfect();
		// MakePixelPerfect sizes the sprite, then the scale is reset to one because Enter flips it
		// later.
		tipsSprite.transform.localScale 	= new Vector3(1,1,1);
		// Cleared so a tag from a previous type does not remain; Upgrade, SpeedUp and Enter set
		// their own.
		this.tag 							=string.Empty;
        switch (tipsType)
        {
            case BuildingTipsType.Info:
                       
                   CDLab.gameObject.SetActive(false);
                   tipsName.text    = LabelDescManager.GetStr("BtnTips_Init_Info_tipsName");
                   CDPrice.gameObject.SetActive(false);
                   MoneyType.gameObject.SetActive(false);  
                break;

            case BuildingTipsType.Upgrade:
                   CDLab.gameObject.SetActive(false);
                   tipsName.text    = LabelDescManager.GetStr("BtnTips_Init_Upgrade_tipsName");
                   CDPrice.gameObject.SetActive(false);
                   // Upgrade cost grows with the square of the floor level: tLvUpArgs 10 at level
                   // 3 gives 10 × 3 × 3 = 90. The label is filled but stays hidden.
                   CDPrice.text     = (building.buildingPro.tLvUpArgs*building.floorData.tLv*building.floorData.tLv).ToString();
                   MoneyType.gameObject.SetActive(false);
                   MoneyType.spriteName = "biaozi001";
                   MoneyType.MakePixelPerfect();
				MoneyType.transform.localScale = Vector3.one*0.6f;
				this.tag 							= "Upgrade";
                break;

            case BuildingTipsType.SpeedUp:
                    CDLab.gameObject.SetActive(true);
					// The cooldown's tCdTime is converted by TimeManager before it is formatted as
					// HH:mm:ss and priced.
					int cdTime = TimeManager.GetFitureSyn(building.floorCd.tCdTime);
					CDLab.text = TimeManager.GetTimeString(cdTime,"HH:mm:ss");
                    tipsName.text =    "[00FF00]"+LabelDescManager.GetStr("BtnTips_Init_SpeedUp_tipsName");
                    building.timeCountEvent += TimeCountDown;
                    CDPrice.gameObject.SetActive(true);
					// The price is charged per started time unit, as (cdTime / unit + 1) × unit
					// price with integer division. With cdTime 125, unit 60 and price 2 this is (2
					// + 1) × 2 = 6; a cdTime of 0 still costs one unit.
					int speedUpPrice = (cdTime / Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_TIME) + 1)*Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_PRICE);
					CDPrice.text = speedUpPrice.ToString();
                    MoneyType.gameObject.SetActive(true);
                    MoneyType.spriteName = "yuanbao";
                    MoneyType.MakePixelPerfect();
				MoneyType.transform.localScale = Vector3.one*0.8f;
				this.tag 							= "Immediately";
                break;


            case BuildingTipsType.Collect:

                   CDLab.gameObject.SetActive(false);
                   tipsName.text    = LabelDescManager.GetStr("BtnTips_Init_Collect_tipsName");
                   CDPrice.gameObject.SetActive(false);
                   MoneyType.gameObject.SetActive(false);  
                break;

            case BuildingTipsType.Enter:
                    CDLab.gameObject.SetActive(false);
                    tipsName.text   = LabelDescManager.GetStr("BtnTips_Init_Enter_tipsName");
					this.tag 		= "EnterBuilding";
				// A y scale of -1 mirrors the Enter icon vertically.
				tipsSprite.transform.localScale = new Vector3(1,-1,1);
                CDPrice.gameObject.SetActive(false);
                MoneyType.gameObject.SetActive(false);     
                break;

            case BuildingTipsType.Email:
                   CDLab.gameObject.SetActive(false);
                   tipsName.text    = LabelDescManager.GetStr("BtnTips_Init_Email_tipsName");
                   CDPrice.gameObject.SetActive(false);
                   MoneyType.gameObject.SetActive(false); 
                break;

            case BuildingTipsType.Remove:
                   CDLab.gameObject.SetActive(false);
                   tipsName.text    = LabelDescManager.GetStr("BtnTips_Init_Remove_tipsName");
                   CDPrice.gameObject.SetActive(false);
                   MoneyType.gameObject.SetActive(false);  
                break;
            case BuildingTipsType.Store:
                CDLab.gameObject.SetActive(false);
                tipsName.text = LabelDescManager.GetStr("BtnTips_Init_Store_tipsName");
                CDPrice.gameObject.SetActive(false);
                MoneyType.gameObject.SetActive(false);  
                break;
        }
    }


    void GetTipsSpriteName()
    {        
        string  spriteName = string.Empty;

        switch (tipsType)
        {
            case BuildingTipsType.Info:
                
                spriteName = "biaozi02";
                break;

            case BuildingTipsType.Upgrade:
                spriteName = "biaozi01";
                break;

            case BuildingTipsType.Collect:
                // Collect shows a different icon for the mine field than for other buildings.
                if (building.buildingPro.tId == BuildProIdEnum.BUILD_PRO_MINE_FIELD)
                {
                    spriteName = "biaozi001" ;
                }
                else
                {
                    spriteName = "biaozi03" ;
                }
                break;

            case BuildingTipsType.Email:
                spriteName = "biaozi02" ;
                break;

            case BuildingTipsType.Enter:
                spriteName = "jinru";
                break;

            case BuildingTipsType.SpeedUp:
                spriteName = "biao";
                break;
            case BuildingTipsType.Remove:
                // Remove uses the sprite literally named "null", not an empty name.
                spriteName = "null";
                break;
            case BuildingTipsType.Store:
                spriteName = "shenmishangdian";
                break;
        }
        tipsSprite.spriteName = spriteName;
        tipsSprite.MakePixelPerfect();
    }

    void TimeCountDown()
    {
		// Once the building no longer has a cooldown record, the method unhooks itself from
		// timeCountEvent and stops refreshing.
		if(building == null || building != null && building.floorCd == null)
		{
			building.timeCountEvent -= TimeCountDown;
			return;
		}

		int cdTime = TimeManager.GetFitureSyn(building.floorCd.tCdTime);

		// The label text comes from the building's own formatted CD string, while the price is
		// recomputed with the same formula as Init.
		CDLab.text     = building.buildingCDTime;
		int speedUpPrice = (cdTime / Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_TIME) + 1)*Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_PRICE);
		CDPrice.text = speedUpPrice.ToString();
    }

    //BuildingTipsType.Info
    void ShowInfo()
    {
		// Info and Upgrade open their pop-ups and hand them the building.
		BuildingInfoPop infoPopScript = PopViewManager.CreatePopPanel("Lobby/BuildingInfoPop").GetComponent<BuildingInfoPop>();
        infoPopScript.InitInfo(building);
    }
    //BuildingTipsType.Upgrade
    void ShowUpgrade()
    {
        UpgradeOrBuildingPop upgradeScript = PopViewManager.CreatePopPanel("Lobby/EnsureUpgradePop").GetComponent<UpgradeOrBuildingPop>();
        upgradeScript.InitUpgrade(building);
    }
    //BuildingTipsType.SpeedUp
    void SpeedUp()
    {
        // Opens as a second-level pop-up and prices the speed-up at click time, so the dialog gets
        // the current cost and the cooldown id.
        EnsureSpeedUpPop speedUpScript = PopViewManager.CreateSecondPopPanel("Lobby/EnsureSpeedUpPop").GetComponent<EnsureSpeedUpPop>();
		int cdTime = TimeManager.GetFitureSyn(building.floorCd.tCdTime);
		int speedUpPrice = (cdTime / Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_TIME) + 1)*Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_BUILD_CD_PRICE);
        speedUpScript.Init(speedUpPrice, building.floorCd.tCdId);
    }

    void SendEmail()
    {
        // Email clicks do nothing; the method returns at once.
        return;
    }

    void Collect()
    {
        // Ranker and wine bar collect through FLOOR_BUILD_GAIN; every other building uses
        // FIELD_MINE_GAIN.
        if (building.buildingPro.tId == BuildProIdEnum.BUILD_PRO_RANKER || building.buildingPro.tId == BuildProIdEnum.BUILD_PRO_WINE_BAR)
        {
			Singleton<SendPacket>.Instance.FLOOR_BUILD_GAIN(building.floorID);
        }
        else
        {
			Singleton<SendPacket>.Instance.FIELD_MINE_GAIN(building.floorID);
        }
    }

    void Remove()
    {
        UpgradeOrBuildingPop removeScript = PopViewManager.CreatePopPanel("Lobby/EnsureUpgradePop").GetComponent<UpgradeOrBuildingPop>();
        removeScript.InitRemove(building);
    }

    void EnterBuilding()
    {
        // Buildings without a case here do nothing on Enter.
        switch (building.buildingPro.tId)
        {
            case BuildProIdEnum.BUILD_PRO_HERO_HOUSE:
                PopViewManager.CreatePopPanel("Lobby/SelectHeroPop");
                break;
            case BuildProIdEnum.BUILD_PRO_WINE_BAR:
                WineManager wBar = PopViewManager.CreatePopPanel("Lobby/WinePanel").GetComponent<WineManager>();
                LobbyManager.Instance.wineManager = wBar;
                break;
            case BuildProIdEnum.BUILD_PRO_KITBAG:
                PopViewManager.CreatePopPanel("Lobby/KitbagPop");
                break;
            case BuildProIdEnum.BUILD_PRO_RANKER:
				
				IntPro starSoulOpenGate = Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_STAR_SOUL_OPEN_GATE];
				int needGate = starSoulOpenGate.tValue;
				GateData	gateData		= Singleton<UserDataManager>.Instance.mGateDataManager.mGateData;
				// The star soul panel opens once the player is past the required gate, or is on it
				// and tIsWin is 1; otherwise tDesc is shown. With needGate 10, gate 11 opens it,
				// gate 10 won opens it, and gate 10 unwon or gate 9 shows the text.
				if(gateData.tGateId >= needGate)
				{
					if(gateData.tGateId == needGate)
					{
						if(gateData.tIsWin == 1)
						{
							PopViewManager.CreatePopPanel("Lobby/StarSoulPanel");
						}
						else
						{
							GlobalModule.Instance.ShowTextTips(starSoulOpenGate.tDesc);
						}
					}
					else
					{
						PopViewManager.CreatePopPanel("Lobby/StarSoulPanel");
					}
				}
				else
				{
					GlobalModule.Instance.ShowTextTips(starSoulOpenGate.tDesc);
				}
                break;
                
        }
    }

    /// <summary>
    /// NGUI calls OnClick on the clicked object. The switch mirrors the one in Init, and Store
    /// opens the store pop-up directly.
    /// </summary>
    void OnClick()
    {
        switch (tipsType)
        {
            
            case BuildingTipsType.Info:
                ShowInfo();
                break;
            case BuildingTipsType.Upgrade:
                ShowUpgrade();
                break;
            case BuildingTipsType.SpeedUp:
                SpeedUp();
                break;
            case BuildingTipsType.Enter:
                EnterBuilding();
                break;
            case BuildingTipsType.Collect:
                Collect();
                break;
            case BuildingTipsType.Email:
                SendEmail();
                break;
            case BuildingTipsType.Remove:
                Remove();
                break;
            case BuildingTipsType.Store:
                PopViewManager.CreatePopPanel("Lobby/StorePanel");
                break;
        }
    }
}
