/*
 * Maps each RankerLeader child to a seat number. Init then sets up the seats that hold a living
 * hero of the given side and hides every other seat.
 */
using System.Collections.Generic;
using UnityEngine;

public class TroopInit : MonoBehaviour
{
    public Dictionary<int, RankerLeader> rankers;
    public Camps camp;
    public GameObject row;

    void Awake()
    {
        var allRanker = GetComponentsInChildren<RankerLeader>();
        rankers = new Dictionary<int, RankerLeader>();
        foreach (var rankerLeader in allRanker)
        {
            // The seat is the single digit at index 8 of the object name; a name whose ninth
            // character is '3' gives seat 3. A repeated seat makes Add throw.
            int seatID = int.Parse(rankerLeader.name.Substring(8,1));
            rankers.Add(seatID,rankerLeader);
        }
    }

    public void Init(HeroFighting[] heroFightingList, Camps camp)
    {
        this.camp = camp;
        var fightingDict = new Dictionary<int, HeroFighting>();
        foreach (var heroFighting in heroFightingList)
        {
            if (heroFighting.alive)
            {
                // Two living heroes with the same seatId would make Add throw.
                fightingDict.Add(heroFighting.seatId,heroFighting);
            }
        }
        foreach (var seat in rankers.Keys)
        {
            if (fightingDict.ContainsKey(seat))
            {
                rankers[seat].Init(fightingDict[seat]);
                rankers[seat].row = FightingManager.Instance.row;
            }
            else
            {
                rankers[seat].gameObject.SetActive(false);
            }
        }
    }
}
