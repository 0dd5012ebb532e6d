/*
 * Lists every exchange offer flagged for display, reusing row objects between rebuilds, and shows
 * a countdown to the daily refresh. Start builds the list once, and each
 * FORGING_STONE_GOODS_EXCHANGE reply rebuilds it so counts and limits update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoodsExchangeManager : MonoBehaviour {
    public UIGrid exGrid;
    public GameObject exListPrefab;
    private List<GoodsExchangeList> exchangeList = new List<GoodsExchangeList>();
    public UILabel countDownLab;

    void Init()
    {
        int i = 0;
        foreach (GoodsExchangePro goodsExchangePro in Singleton<UserDataManager>.Instance.downLoadDataManager.mGoodsExchangeProDic.Values)
        {
            if (goodsExchangePro.tIsNeedShow == 1)
            {
                // Rows are created only when more offers are shown than rows exist; surplus rows
                // are hidden by the loop below.
                if (i >= exchangeList.Count)
                {
                    GameObject exGrid = NGUITools.AddChild(this.exGrid.gameObject, exListPrefab);
                    exchangeList.Add(exGrid.GetComponent<GoodsExchangeList>());
                }
                exchangeList[i].gameObject.SetActive(true);
                exchangeList[i].GetComponent<GoodsExchangeList>().Init(goodsExchangePro);
                i++;
            }
        }
        for (int j = i; j < exchangeList.Count; j++)
        {
            exchangeList[j].gameObject.SetActive(false);
        }

        // Stopping before starting keeps a single countdown running when Init is called again.
        StopCoroutine("TimeCountDown");
        StartCoroutine("TimeCountDown");
    }

    // Use this for initialization
    void Start()
    {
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

    void OnReceive(Opcodes obj)
    {
        switch (obj)
        {
            case Opcodes.FORGING_STONE_GOODS_EXCHANGE:
                Init();
                break;

            default:
                break;
        }
    }

	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Updates the label once. While time remains, it waits a second and restarts itself by name so
    /// each tick reads the time again; at zero or less it ends.
    /// </summary>
    IEnumerator TimeCountDown()
    {
        int refreshTime = Singleton<UserDataManager>.Instance.mDailyRefreshManager.tDailyTimeRefresh + 2;
        int remainTime = TimeManager.GetFitureSyn(refreshTime);
        string timeString = TimeManager.GetTimeString(remainTime, LabelDescManager.GetStr("DailyDiscountManager_TimeCountDownTips"));
        countDownLab.text = timeString;
        // For the English Sanguo language, the localized text is replaced with a fixed format.
        if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo)
        {
            countDownLab.text = string.Format("Resets in: {0}", TimeManager.GetTimeString(remainTime, "HH:MM:SS"));
        }
        if (remainTime > 0)
        {
            yield return new WaitForSeconds(1);
            StopCoroutine("TimeCountDown");
            StartCoroutine("TimeCountDown");
        }
    }
}
