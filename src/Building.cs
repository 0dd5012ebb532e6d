using UnityEngine;
using System.Collections;

/// <summary>
/// One building of the city, keyed by the floor (plot) it stands on. Init fills it from the floor
/// data; while an upgrade cooldown runs it counts down once a second (buildingCDTime, raising
/// timeCountEvent) and asks the server to finish the upgrade (FLOOR_FIHISH_UP_LV) when it ends. A
/// click opens the building's action menu.
/// </summary>
public class Building : MonoBehaviour
{
    public int floorID;
    public SwitchMenu switchMenu;
    public UISprite buildingSprite;
    public UILabel nameLabel;
    public UILabel gainLabel;
    public GameObject levelUpEffect;

    [HideInInspector]
    public BuildPro buildingPro;
    [HideInInspector]
    public FloorData floorData;
    /// <summary>
    /// The running upgrade cooldown of this floor, or null when none runs.
    /// </summary>
    [HideInInspector]
    public FloorCd floorCd;
    [HideInInspector]
    public string buildingCDTime = string.Empty;
    public BuildingEventHandler timeCountEvent;

    /// <summary>
    /// A floor whose build id is not in the building table (an empty plot) has no buildingPro.
    /// </summary>
    public void Init(FloorData floorData)
    {
        this.floorData = floorData;
        buildingPro = null;
        Singleton<UserDataManager>.Instance.downLoadDataManager.mBuildProList.TryGetValue((BuildProIdEnum)floorData.tBuildProId, out buildingPro);
        floorCd = null;
        foreach (FloorCd cd in Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorCdDataList.Values)
        {
            if (cd.tFloorProId == floorID && TimeManager.GetFitureSyn(cd.tCdTime) > 0)
            {
                floorCd = cd;
            }
        }
        nameLabel.text = buildingPro == null ? string.Empty : buildingPro.tName + " Lv" + floorData.tLv;
        buildingSprite.spriteName = GameSceneManager.GetBuildingSpriteName(floorData.tBuildProId);
        StopCoroutine("CountDown");
        if (floorCd != null)
        {
            StartCoroutine("CountDown");
        }
    }

    /// <summary>
    /// A floor that is not open yet: nothing stands on it.
    /// </summary>
    public void Init()
    {
        floorData = null;
        buildingPro = null;
        floorCd = null;
        nameLabel.text = string.Empty;
        buildingSprite.spriteName = string.Empty;
        StopCoroutine("CountDown");
    }

    /// <summary>
    /// tGainCd is the time (server epoch seconds) from which the output can be collected.
    /// </summary>
    public bool IsCanHarvest()
    {
        return floorData != null && TimeManager.GetFitureSyn(floorData.tGainCd) <= 0;
    }

    /// <summary>
    /// Shows "+num" (and "+num2" when given, the main city's forage) over the building for 1.5 s.
    /// </summary>
    public void ShowGain(int num, int num2 = 0)
    {
        gainLabel.text = "+" + num + (num2 > 0 ? " +" + num2 : string.Empty);
        gainLabel.gameObject.SetActive(true);
        StopCoroutine("HideEffect");
        StartCoroutine("HideEffect");
    }

    public void ShowLevelUp()
    {
        levelUpEffect.SetActive(true);
        StopCoroutine("HideEffect");
        StartCoroutine("HideEffect");
    }

    IEnumerator HideEffect()
    {
        yield return new WaitForSeconds(1.5f);
        gainLabel.gameObject.SetActive(false);
        levelUpEffect.SetActive(false);
    }

    /// <summary>
    /// An empty plot with a building of its own in the table (BuildPro.tFloorId) offers to build
    /// it; a built one opens the action menu. A floor that is not open does nothing.
    /// </summary>
    void OnClick()
    {
        if (floorData == null)
        {
            return;
        }
        if (buildingPro == null)
        {
            foreach (BuildPro pro in Singleton<UserDataManager>.Instance.downLoadDataManager.mBuildProList.Values)
            {
                if (pro.tFloorId == floorID)
                {
                    buildingPro = pro;
                    PopViewManager.CreatePopPanel("Lobby/EnsureUpgradePop").GetComponent<UpgradeOrBuildingPop>().InitUpgrade(this);
                    buildingPro = null;
                    return;
                }
            }
            return;
        }
        switchMenu.ShowMenu(this);
    }

    IEnumerator CountDown()
    {
        int cdTime = TimeManager.GetFitureSyn(floorCd.tCdTime);
        while (cdTime > 0)
        {
            buildingCDTime = TimeManager.GetTimeString(cdTime, "HH:mm:ss");
            if (timeCountEvent != null)
            {
                timeCountEvent();
            }
            yield return new WaitForSeconds(1f);
            cdTime = TimeManager.GetFitureSyn(floorCd.tCdTime);
        }
        buildingCDTime = string.Empty;
        floorCd = null;
        if (timeCountEvent != null)
        {
            timeCountEvent();
        }
        Singleton<SendPacket>.Instance.FLOOR_FIHISH_UP_LV(floorID);
    }
}
