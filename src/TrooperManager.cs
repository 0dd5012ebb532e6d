/*
 * Fills the five troop seats on Start: each seat is cleared, seats found in the troop data are
 * filled, and all seats are numbered from 1. Close removes this panel and shows SelectHeroManager
 * again; Confirm opens the "Lobby/SelectHeroPop" panel and destroys this one.
 */
using UnityEngine;
using System.Collections.Generic;


public class TrooperManager : MonoBehaviour
{

    public TroopPosition[] position = new TroopPosition[5];

    public GameObject CloseBtn;

    void Start()
    {
        Init();

    }

    private void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
        if(SelectHeroManager.instance != null)
                SelectHeroManager.instance.gameObject.SetActive(true);
    }

    private void Confirm(GameObject go)
    {
        PopViewManager.CreatePopPanel("Lobby/SelectHeroPop");
        Destroy(this.gameObject);
    }

    public void Init()
    {
        foreach (TroopPosition pos in position)
        {
            pos.InitHero();
        }
        Dictionary<int, TroopSeatData> seatData = Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList;
        foreach (KeyValuePair<int, TroopSeatData> kv in seatData)
        {
            // Keys are 1-based seat numbers, so key 1 fills position[0]; every key must lie
            // between 1 and position.Length.
            position[kv.Key-1].UpdateHero(kv.Value.mHeroData);
        }
        for (int i = 0; i < position.Length;i++ )
        {
            position[i].seatId = i + 1;
        }
        
    }
}
