/*
 * Lists where a prop can be obtained. Each Init clears the grid's children, filters the downloaded
 * LootList for entries whose ProId matches the card id, adds one prefab row per match through
 * PropLootPosition and asks the UIGrid to lay them out again. The two overloads differ only in
 * where the card comes from.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropLootManager : MonoBehaviour
{
    public GameObject grid;
    public GameObject prefab;

    void Delete()
    {
        foreach (Transform t in grid.transform)
        {
            Destroy(t.gameObject);
        }
    }

    internal void Init(HeroOfferShowData data)
    {
        Delete();
        List<PropsLootPro> mLootList = Singleton<UserDataManager>.Instance.downLoadDataManager.LootList;
        // No match leaves the grid empty, and each matching LootList entry gets its own row,
        // duplicates included.
        List<PropsLootPro> findLootList = mLootList.FindAll(a => a.ProId == data.mCard.GetId());
        foreach (PropsLootPro item in findLootList)
        {
            GameObject go = NGUITools.AddChild(grid, prefab);
            PropLootPosition p = go.GetComponent<PropLootPosition>();
            p.Init(item);
        }
        // The grid object must carry a UIGrid component, since it is fetched without a null check.
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    internal void Init(EquipTurnShowData equipTurnShowData)
    {
        Delete();
        List<PropsLootPro> mLootList = Singleton<UserDataManager>.Instance.downLoadDataManager.LootList;
        // Same filter as the other overload, with the card taken from offerPro.
        List<PropsLootPro> findLootList = mLootList.FindAll(a => a.ProId == equipTurnShowData.offerPro.mCard.GetId());
        foreach (PropsLootPro item in findLootList)
        {
            GameObject go = NGUITools.AddChild(grid, prefab);
            PropLootPosition p = go.GetComponent<PropLootPosition>();
            p.Init(item);
        }
        grid.GetComponent<UIGrid>().repositionNow = true;
    }
}
