/*
 * Builds the row of action buttons shown for a selected lobby building. Init shows the building's
 * name and level, clears the grid's old buttons, and asks GetTipsList which actions apply. It then
 * instantiates one tipsBtn per action, spaced 130 units apart, and shifts the grid so the row is
 * centered. GetTipsList depends on the building stored by Init, so Init must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyTipsManager : MonoBehaviour {

    public UILabel tipsName;
    public GameObject grid;
    public GameObject tipsBtn;

    /// <summary>
    /// Set by Init and read by GetTipsList; it is null until Init has run.
    /// </summary>
    Building building;

    /// <summary>
    /// The name label stays hidden until a building is shown.
    /// </summary>
    private void Start() {
        tipsName.gameObject.SetActive(false);
    }
    public void Init(Building building) {
        this.building = building;
        tipsName.gameObject.SetActive(true);
        tipsName.text = building.buildingPro.tName + LabelDescManager.GetStr("LobbyTipsManager_Init_tipsName") + building.floorData.tLv + ")";
        List<BuildingTipsType> list = GetTipsList();
        // Unity's Destroy is deferred to the end of the frame, so old buttons are still children
        // while the new ones are added.
        foreach (Transform child in grid.transform) {
            Destroy(child.gameObject);
        }
        int i = 0;
        foreach (BuildingTipsType value in list) {
            GameObject obj = Instantiate(tipsBtn) as GameObject;
            obj.transform.parent = grid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            // Names are zero-padded indices such as "00" and "01".
            obj.name = i.ToString("00");
            BtnTips btnTips = obj.GetComponent<BtnTips>();
            btnTips.Init(value, building);
            // Buttons sit at x = 0, 130, 260 and so on.
            btnTips.transform.localPosition = new Vector3(130 * i, 0, 0);
            i++;
        }
        float y = grid.transform.localPosition.y;
        // Moves the grid left by half the row's span to center it. Three buttons give i = 3 and an
        // offset of -130, so the buttons land at -130, 0 and 130.
        grid.transform.localPosition = new Vector3(-130 * (i - 1) / 2, y, 0);
    }

    /// <summary>
    /// Each listed building type gets Info first, then Upgrade when no floor cooldown is running or
    /// SpeedUp when one is. Enter, Store and Collect are added per type, and Collect only when
    /// IsCanHarvest is true. Unlisted types get an empty list.
    /// </summary>
    public List<BuildingTipsType> GetTipsList() {
        // Despite the local name, this is the downloaded maximum level, not the player's level.
        int userLv = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserMaxLv;
        List<BuildingTipsType> list = new List<BuildingTipsType>();
        switch (building.buildingPro.tId) {
            case BuildProIdEnum.BUILD_PRO_MAIN_CITY:
                list.Add(BuildingTipsType.Info);

                if (building.floorCd == null) {
                    list.Add(BuildingTipsType.Upgrade);
                }
                else {
                    list.Add(BuildingTipsType.SpeedUp);
                }
                break;
            case BuildProIdEnum.BUILD_PRO_RANKER:
                list.Add(BuildingTipsType.Info);

                if (building.floorCd == null) {
                    list.Add(BuildingTipsType.Upgrade);
                }
                else {
                    list.Add(BuildingTipsType.SpeedUp);
                }
                list.Add(BuildingTipsType.Enter);
                if (building.IsCanHarvest()) {
                    list.Add(BuildingTipsType.Collect);
                }
                break;
            case BuildProIdEnum.BUILD_PRO_HERO_HOUSE:
            case BuildProIdEnum.BUILD_PRO_TROOP_HOUSE:
            case BuildProIdEnum.BUILD_PRO_KITBAG:
                list.Add(BuildingTipsType.Info);

                if (building.floorCd == null) {
                    list.Add(BuildingTipsType.Upgrade);
                }
                else {
                    list.Add(BuildingTipsType.SpeedUp);
                }
                list.Add(BuildingTipsType.Enter);
                break;
            case BuildProIdEnum.BUILD_PRO_WINE_BAR:
                list.Add(BuildingTipsType.Info);

                if (building.floorCd == null) {
                    list.Add(BuildingTipsType.Upgrade);
                }
                else {
                    list.Add(BuildingTipsType.SpeedUp);
                }
                list.Add(BuildingTipsType.Store);
                list.Add(BuildingTipsType.Enter);
                if (building.IsCanHarvest()) {
                    list.Add(BuildingTipsType.Collect);
                }
                break;
            case BuildProIdEnum.BUILD_PRO_GOLD_HOUSE:
            case BuildProIdEnum.BUILD_PRO_FORAGE_HOUSE:
                list.Add(BuildingTipsType.Info);

                if (building.floorCd == null) {
                    list.Add(BuildingTipsType.Upgrade);
                }
                else {
                    list.Add(BuildingTipsType.SpeedUp);
                }
                break;
            case BuildProIdEnum.BUILD_PRO_MINE_FIELD:
            case BuildProIdEnum.BUILD_PRO_RICE_FIELD:
                list.Add(BuildingTipsType.Info);

                if (building.floorCd == null) {
                    list.Add(BuildingTipsType.Upgrade);
                }
                else {
                    list.Add(BuildingTipsType.SpeedUp);
                }
                if (building.IsCanHarvest()) {
                    list.Add(BuildingTipsType.Collect);
                }
                break;
            default:
                break;
        }
        // A building already at that maximum level loses Upgrade; SpeedUp is not removed.
        if (building.floorData.tLv == userLv) {
            list.Remove(BuildingTipsType.Upgrade);
        }
        return list;
    }
}
