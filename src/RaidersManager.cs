/*
 * Guide screen with two tabs, Raiders and explanation, whose rows are built only the first time
 * each toggle is clicked. Both tabs use the same row prefab, whose Init overloads accept either
 * data type. After a build, the tables are repositioned a frame later, and GoFresh lets other code
 * ask for the same relayout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 图鉴攻略说明界面
/// </summary>
public class RaidersManager : MonoBehaviour
{

    public GameObject prefab;


    public GameObject RaidersTable;

    public GameObject ExplanationTable;

    public GameObject raidersToggle;

    public GameObject explanationToggle;


    /// <summary>
    /// A value of 1 means the tab is not built yet; the Init method sets 2 before building, so
    /// later clicks add no duplicate rows.
    /// </summary>
    int raidersIsNeedShow;//如果为1===需要更新
    int explanationIsNeedShow;//如果为1===需要更新

    void Start()
    {
        raidersIsNeedShow = 1;
        explanationIsNeedShow = 1;
        UIEventListener.Get(raidersToggle).onClick = CreateRaiders;
        UIEventListener.Get(explanationToggle).onClick = CreateExplanation;
    }

    IEnumerator Fresh()
    {
        // Waiting one frame lets the added rows exist before the tables measure them; both tables
        // are repositioned whichever one was built.
        yield return null;
        RaidersTable.GetComponent<UITable>().repositionNow = true;
        ExplanationTable.GetComponent<UITable>().repositionNow = true;
    }
    
    void CreateRaiders(GameObject go)
    {
        InitRaiders();
    }

    void CreateExplanation(GameObject go)
    {
        InitExplanation();
    }
    void InitRaiders()
    {
        if (raidersIsNeedShow == 1)
        {
            raidersIsNeedShow = 2;


            Dictionary<int, RaidersPro> raiders = Singleton<UserDataManager>.Instance.downLoadDataManager.mRaidersProDic;

            foreach (KeyValuePair<int, RaidersPro> list in raiders)
            {

                GameObject Obj = NGUITools.AddChild(RaidersTable, prefab);
                RaidersPrefab Content = Obj.GetComponent<RaidersPrefab>();

                Content.Init(list.Value);
            }
            StartCoroutine(Fresh());
        }
    }

    /// <summary>
    /// Mirrors InitRaiders for the explanation data and its table.
    /// </summary>
    void InitExplanation()
    {
        if (explanationIsNeedShow == 1)
        {
            explanationIsNeedShow = 2;

            Dictionary<int, ExplanationPro> explanation = Singleton<UserDataManager>.Instance.downLoadDataManager.mExplanationProDic;

            foreach (KeyValuePair<int, ExplanationPro> list in explanation)
            {

                GameObject Obj = NGUITools.AddChild(ExplanationTable, prefab);
                RaidersPrefab Content = Obj.GetComponent<RaidersPrefab>();

                Content.Init(list.Value);
            }
            StartCoroutine(Fresh());
        }
    }


    /// <summary>
    /// 该方法供外部调用更新ScrollView位置
    /// </summary>
    public void GoFresh()
    {
        StartCoroutine(Fresh());
    }
}
