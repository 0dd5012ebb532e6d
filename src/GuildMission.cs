/*
 * Builds one button per league task from mLeagueTaskDataManager.mLeagueTaskDataList and places
 * each button in the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildMission : MonoBehaviour {

    public GameObject prefab;
    public UIGrid grid;
    private List<LeagueTaskData> mLeagueTaskData = new List<LeagueTaskData>();
    void Start() {
        Init();
    }
    void Init() {
        mLeagueTaskData = Singleton<UserDataManager>.Instance.mLeagueTaskDataManager.mLeagueTaskDataList;
        foreach (LeagueTaskData item in mLeagueTaskData) {
            GameObject it = Instantiate(prefab) as GameObject;
            DailyBtnScript btnscript = it.GetComponent<DailyBtnScript>();

            //绑定按钮数据
            btnscript.Init(item);
            //按钮放到grid上
            it.transform.parent = grid.transform;
            // Setting the parent keeps the world transform, so the local position and scale are
            // reset to line up each button with the grid.
            it.transform.localPosition = Vector3.zero;
            it.transform.localScale = prefab.transform.localScale;
            grid.repositionNow = true;

        }
    }
}
