/*
 * Keeps the scene's building objects in step with floor data. Start indexes every child Building
 * by floor id and initialises each one from the floor data list, or with defaults when the list
 * has no entry for it. While the object is enabled, packet replies pick the affected floor id from
 * the matching message in the floor data manager and re-initialise that building. Some replies
 * also play a level-up or gain display. Update scrolls the background texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneManager : MonoBehaviour
{
	public GameObject background;
	public UITexture moveBackground;
	Dictionary<int, Building> buildingDic;
	
	void Start()
	{
		UIEventListener.Get(background).onClick = OnClickBackground;
		
		buildingDic = new Dictionary<int, Building>();
		Building[] buildingArray = transform.GetComponentsInChildren<Building>();
		foreach (Building building in buildingArray)
		{
			// Dictionary.Add throws on a repeated key, so each child Building needs its own
			// floorID.
			buildingDic.Add(building.floorID, building);
		}
		
		Init();
	}
	
	void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	
	void OnReceive(Opcodes protocolID)
	{
		FloorDataManager floorDataManager = Singleton<UserDataManager>.Instance.mFloorDataManager;
		// Zero means there is no building to refresh, and the shared step after the switch skips
		// it.
		int floorID = 0, cdID = 0;
		
		switch (protocolID)
		{
		case Opcodes.FLOOR_BUILD_DELETE:
			floorID = floorDataManager.mFloorBuildDeleteMsg.tFloorProId;
			break;
		case Opcodes.FLOOR_BUILD_CREATE:
			floorID = floorDataManager.mFloorBuildCreatMsg.tFloorProId;
			if (floorID != 0)
			{
				buildingDic [floorID].Init (floorDataManager.mFloorDataList [floorID]);
				buildingDic [floorID].ShowLevelUp ();
			}
			// Returns so that the shared refresh after the switch does not initialise the building
			// a second time.
			return;
		case Opcodes.FLOOR_BUILD_UP_LV:
			// Level-up and gold-speed messages carry a cooldown id, so the floor is found through
			// the cooldown list.
			cdID = floorDataManager.mFloorUpLvMsg.cdId;
			floorID = floorDataManager.mFloorCdDataList [cdID].tFloorProId;
			break;
		case Opcodes.FLOOR_FIHISH_UP_LV:
			floorID = floorDataManager.mFloorFinishUpLvMsg.floorProId;
			if (floorID != 0)
			{
				buildingDic [floorID].ShowLevelUp ();
			}
			break;
		case Opcodes.FLOOR_BUILD_GAIN:
			floorID = floorDataManager.mFloorBuildGainMsg.mFloorData.tFloorProId;
			buildingDic [floorID].Init (floorDataManager.mFloorDataList [floorID]);
			// This case breaks instead of returning, so the shared step initialises the building
			// again after the gain is shown.
			buildingDic [floorID].ShowGain (floorDataManager.mFloorBuildGainMsg.gainNum, 0);
			break;
		case Opcodes.FIELD_MINE_GAIN:
			floorID = floorDataManager.mFieldGain.tFloorProId;
			buildingDic [floorID].Init (floorDataManager.mFloorDataList [floorID]);
			buildingDic [floorID].ShowGain (floorDataManager.mFieldGain.mGainNum, 0);
			return;
		case Opcodes.FLOOR_MAIN_CITY_GAIN:
			// Main-city gains always go to the building keyed 501 and pass both mIncSliver and
			// mIncForage to ShowGain.
			floorID = 501;
			buildingDic [floorID].Init (floorDataManager.mFloorDataList [floorID]);
			buildingDic [floorID].ShowGain (floorDataManager.mFloorMainCityGainMsg.mIncSliver, floorDataManager.mFloorMainCityGainMsg.mIncForage);
			return;
		case Opcodes.FLOOR_BUILD_GOLD_SPEED:
			cdID = floorDataManager.mFloorBuildGoldSpeedMsg.mCdId;
			floorID = floorDataManager.mFloorCdDataList [cdID].tFloorProId;
			break;
		case Opcodes.FLOOR_OPEN:
			floorID = floorDataManager.mFloorOpenMsg.mFloorData.tFloorProId;
			break;
		default:
			break;
		}
		if (floorID != 0)
		{
			buildingDic [floorID].Init (floorDataManager.mFloorDataList [floorID]);
		}
	}

	void Init()
	{
		FloorDataManager floorDataManager = Singleton<UserDataManager>.Instance.mFloorDataManager;
		foreach (int floorID in buildingDic.Keys)
		{
			if (floorDataManager.mFloorDataList.ContainsKey(floorID))
			{
				buildingDic [floorID].Init (floorDataManager.mFloorDataList [floorID]);
			}
			else
			{
				buildingDic [floorID].Init ();
			}
		}
	}
	
	void Update()
	{
		if (moveBackground != null)
		{
			Rect rect = moveBackground.uvRect;
			// Moves 0.02 UV units per second and snaps x back to 0 once it passes 2, which takes
			// about 100 seconds.
			if (rect.x > 2)
			{
				rect.x = 0;
			}
			moveBackground.uvRect = new Rect(0.02f * Time.deltaTime + rect.x, rect.y, rect.width, rect.height);
		}
	}

	void OnClickBackground(GameObject sender)
	{
	}
	
	public static string GetBuildingSpriteName(int buildingId)
	{
		// Ten ids have sprite names; any other id returns an empty string.
		switch (buildingId) {
		case 101:
			return "Command";
		case 102:
			return "Barrack";
		case 103:
			return "Wine";
		case 104:
			return "CashBox";
		case 105:
			return "Barn";
		case 106:
			return "House";
		case 107:
			return "Troop";
		case 108:
			return "Warehouse";
		case 201:
			return "GoldMine";
		case 202:
			return "Paddy";
		default:
			return string.Empty;
		}
	}
}
