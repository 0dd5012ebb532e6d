using UnityEngine;

/// <summary>
/// Building details popup (Lobby/BuildingInfoPop): name, level, description, output per hour, output
/// limit and storage at the building's level. Also gives the storage of the gold and forage houses.
/// </summary>
public class BuildingInfoPop : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UILabel descLabel;
    public UILabel productLabel;
    public UILabel limitLabel;
    public UILabel storeLabel;
    public GameObject closeBtn;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
    }

    public void InitInfo(Building building)
    {
        BuildPro pro = building.buildingPro;
        int lv = building.floorData.tLv;
        nameLabel.text = pro.tName;
        levelLabel.text = "Lv" + lv;
        descLabel.text = pro.tDesc;
        productLabel.text = pro.tProductGap > 0 ? ((int)(pro.mProductNum(lv) * 3600)).ToString() : "0";
        limitLabel.text = pro.mProductLimit(lv).ToString();
        storeLabel.text = pro.mStoreLimit(lv).ToString();
    }

    /// <summary>
    /// Storage of the gold house at the given level, or at its current level when that is lower
    /// (so the default gives the current storage). Without a gold house there is no limit
    /// (int.MaxValue).
    /// </summary>
    public static int GetGoldHouseVolume(int lv = int.MaxValue)
    {
        return GetHouseVolume(BuildProIdEnum.BUILD_PRO_GOLD_HOUSE, lv);
    }

    /// <summary>
    /// Same as GetGoldHouseVolume, for the forage house.
    /// </summary>
    public static int GetForageHouseVolume(int lv = int.MaxValue)
    {
        return GetHouseVolume(BuildProIdEnum.BUILD_PRO_FORAGE_HOUSE, lv);
    }

    static int GetHouseVolume(BuildProIdEnum buildProId, int lv)
    {
        FloorData house = Singleton<UserDataManager>.Instance.mFloorDataManager.GetFloorDataByBuildProId(buildProId);
        BuildPro pro;
        if (house == null || !Singleton<UserDataManager>.Instance.downLoadDataManager.mBuildProList.TryGetValue(buildProId, out pro))
        {
            return int.MaxValue;
        }
        return pro.mStoreLimit(System.Math.Min(lv, house.tLv));
    }

    void Close(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
