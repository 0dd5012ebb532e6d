/*
 * Runs a pop-up action menu over a building. Show moves the menu onto the building and plays a
 * scale-in tween; showing the same building again hides it. Init builds the list of actions with
 * GetTipsList and picks one of three prebuilt layouts holding one, two or three buttons. It then
 * fills each BtnTips in order. mBuilding remembers which building the menu belongs to, so Refresh
 * only redraws that one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Menu : MonoBehaviour {
	public GameObject oneBtn;
	public GameObject twoBtn;
	public GameObject threeBtn;

	/// <summary>
	/// Cached in Awake; Init indexes these by action position, so each layout needs at least as
	/// many BtnTips as its button count.
	/// </summary>
	private BtnTips[] OneTipsList;
	private BtnTips[] TwoTipsList;
	private BtnTips[] ThreeTipsList;

	public TweenScale scale;
	private Building mBuilding;

	void Awake()
	{
		OneTipsList = oneBtn.GetComponentsInChildren<BtnTips>();
		TwoTipsList = twoBtn.GetComponentsInChildren<BtnTips>();
		ThreeTipsList = threeBtn.GetComponentsInChildren<BtnTips>();
	}

	public void Show(Building building)
	{
		// A second tap on the open building closes the menu instead of rebuilding it.
		if(building == mBuilding)
		{
			Hide();
			return;
		}
		Init(building);
		transform.parent   = building.transform;
		transform.localPosition = Vector3.zero;
		// Starts from zero scale; a tween already set forward is rewound so it replays from the
		// start.
		transform.localScale = new Vector3(0,0,1);
		if(scale.direction == AnimationOrTween.Direction.Forward)
		{
			scale.ResetToBeginning();
		}
		scale.PlayForward();
	}

    public void Refresh(Building building)
    {
        // Ignores buildings other than the one the menu is open on.
        if (mBuilding != building)
        {
            return;
        }
        Init(building);
    }

	private void Init(Building building)
	{
		List<BuildingTipsType> showType = GetTipsList(building);
		BtnTips[] tipsList = SelectBtnTipsList(showType.Count);
		// Set even when no layout fits, so the building still counts as shown and a second tap
		// hides the menu.
		mBuilding = building;
		if(tipsList == null)
		{
			return;
		}
		for (int i = 0; i < showType.Count; ++i) {
			tipsList[i].Init(showType[i],building);
		}
	}

	public void Hide()
	{
		scale.PlayReverse();
		mBuilding = null;
	}

	// Use this for initialization
	void Start () {
	}

	private BtnTips[] SelectBtnTipsList(int count)
	{
		// All layouts are hidden first; counts of 0 or more than 3 return null with none visible.
		oneBtn.gameObject.SetActive(false);
		twoBtn.gameObject.SetActive(false);
		threeBtn.gameObject.SetActive(false);
		switch (count) {
		case 1:
			oneBtn.gameObject.SetActive(true);
			return OneTipsList;
		case 2:
			twoBtn.gameObject.SetActive(true);
			return TwoTipsList;
		case 3:
			threeBtn.gameObject.SetActive(true);
			return ThreeTipsList;
		default:
			return null;
		}
	}

	/// <summary>
	/// Info always comes first, then Upgrade when there is no floor cooldown or SpeedUp while one
	/// runs. For example, an idle main city gives Info, Upgrade, Store. Building ids not listed
	/// yield an empty list.
	/// </summary>
	public List<BuildingTipsType> GetTipsList(Building building)
	{
		int userMaxLv = UserDataManager.Instance.downLoadDataManager.mUserMaxLv;
		List<BuildingTipsType> mShowType = new List<BuildingTipsType>();
		switch (building.buildingPro.tId) {
		case BuildProIdEnum.BUILD_PRO_MAIN_CITY:
			mShowType.Add(BuildingTipsType.Info);
			if(building.floorCd == null)
			{
				mShowType.Add(BuildingTipsType.Upgrade);
			}else{
				mShowType.Add(BuildingTipsType.SpeedUp);
			}
			mShowType.Add(BuildingTipsType.Store);
			break;
		case BuildProIdEnum.BUILD_PRO_RANKER:
			mShowType.Add(BuildingTipsType.Info);
			mShowType.Add(BuildingTipsType.Enter);
			break;
        case BuildProIdEnum.BUILD_PRO_HERO_HOUSE:
        case BuildProIdEnum.BUILD_PRO_TROOP_HOUSE:
        case BuildProIdEnum.BUILD_PRO_KITBAG:
			mShowType.Add(BuildingTipsType.Info);
			if(building.floorCd == null)
			{
				mShowType.Add(BuildingTipsType.Upgrade);
			}else{
				mShowType.Add(BuildingTipsType.SpeedUp);
			}
			mShowType.Add(BuildingTipsType.Enter);
			break;
		case BuildProIdEnum.BUILD_PRO_WINE_BAR:
			mShowType.Add(BuildingTipsType.Info);
			if(building.floorCd == null)
			{
				mShowType.Add(BuildingTipsType.Upgrade);
			}else{
				mShowType.Add(BuildingTipsType.SpeedUp);
			}
			mShowType.Add(BuildingTipsType.Enter);
			break;
		case BuildProIdEnum.BUILD_PRO_GOLD_HOUSE:
		case BuildProIdEnum.BUILD_PRO_FORAGE_HOUSE:
			mShowType.Add(BuildingTipsType.Info);
			if(building.floorCd == null)
			{
				mShowType.Add(BuildingTipsType.Upgrade);
			}else{
				mShowType.Add(BuildingTipsType.SpeedUp);
			}
			break;
        case BuildProIdEnum.BUILD_PRO_MINE_FIELD:
        case BuildProIdEnum.BUILD_PRO_RICE_FIELD:
            mShowType.Add(BuildingTipsType.Info);
			if(building.floorCd == null)
			{
				mShowType.Add(BuildingTipsType.Upgrade);
			}else{
				mShowType.Add(BuildingTipsType.SpeedUp);
			}
			// Fields add Collect only when harvestable; a max-level field that can be harvested
			// gives Info, Collect.
			if(building.IsCanHarvest())
			{
				mShowType.Add(BuildingTipsType.Collect);
			}
			break;
		}
		// At the user's maximum level Upgrade is dropped; Remove does nothing when SpeedUp was
		// added instead.
		if (building.floorData.tLv == userMaxLv) {
			mShowType.Remove(BuildingTipsType.Upgrade);
		}
		return mShowType;
	}
}
