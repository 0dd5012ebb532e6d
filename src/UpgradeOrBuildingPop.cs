using UnityEngine;

/// <summary>
/// Confirm popup (Lobby/EnsureUpgradePop) to upgrade, build or remove a building. Upgrading costs
/// tLvUpArgs × level² silver (the price the upgrade button shows) and a free builder; building and
/// removing cost nothing here. The server checks the rest.
/// </summary>
public class UpgradeOrBuildingPop : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel descLabel;
    public UILabel costLabel;
    public GameObject ensureBtn;
    public GameObject cancelBtn;

    private enum PopType
    {
        Upgrade,
        Build,
        Remove,
    }
    private PopType popType;
    private int floorID;
    private BuildProIdEnum buildProId;
    private int costSilver;

    void Start()
    {
        UIEventListener.Get(ensureBtn).onClick = Ensure;
        UIEventListener.Get(cancelBtn).onClick = Close;
    }

    /// <summary>
    /// An empty plot (floor build id 0) is built with building.buildingPro; otherwise the building
    /// goes up one level.
    /// </summary>
    public void InitUpgrade(Building building)
    {
        floorID = building.floorID;
        buildProId = building.buildingPro.tId;
        titleLabel.text = building.buildingPro.tName;
        if (building.floorData.tBuildProId == 0)
        {
            popType = PopType.Build;
            descLabel.text = building.buildingPro.tDesc;
            costSilver = 0;
            costLabel.text = string.Empty;
            return;
        }
        popType = PopType.Upgrade;
        int lv = building.floorData.tLv;
        descLabel.text = "Lv" + lv + "→Lv" + (lv + 1);
        costSilver = building.buildingPro.tLvUpArgs * lv * lv;
        costLabel.text = costSilver.ToString();
    }

    public void InitRemove(Building building)
    {
        popType = PopType.Remove;
        floorID = building.floorID;
        titleLabel.text = building.buildingPro.tName;
        descLabel.text = LabelDescManager.GetStr("BtnTips_Init_Remove_tipsName");
        costSilver = 0;
        costLabel.text = string.Empty;
    }

    /// <summary>
    /// An upgrade needs a builder not busy with another cooldown and enough silver; with too little
    /// silver IsRequestEnough offers to buy it and nothing is sent.
    /// </summary>
    void Ensure(GameObject sender)
    {
        FloorDataManager floorDataManager = Singleton<UserDataManager>.Instance.mFloorDataManager;
        switch (popType)
        {
            case PopType.Upgrade:
                if (floorDataManager.GetUsedCdCount() >= floorDataManager.mFloorCdDataList.Count)
                {
                    PacketManager.Instance.ShowErrCode(Errcode.ERR_FLOOR_CD_FULL);
                    return;
                }
                if (!GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, costSilver))
                {
                    return;
                }
                Singleton<SendPacket>.Instance.FLOOR_BUILD_UP_LV(floorID);
                break;
            case PopType.Build:
                Singleton<SendPacket>.Instance.FLOOR_BUILD_CREATE(floorID, buildProId);
                break;
            case PopType.Remove:
                Singleton<SendPacket>.Instance.FLOOR_BUILD_DELETE(floorID);
                break;
        }
        Close(sender);
    }

    void Close(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
