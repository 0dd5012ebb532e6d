/*
 * Keeps the rune shop's chip label, grid and item prefab, and exposes the last started instance
 * through a static property.
 */
using UnityEngine;

public class RuneShop : MonoBehaviour
{
    public UILabel runeChipLabel;//符文碎片的数量
    public UIGrid runeGrid;

    public GameObject itemPrefab;//兑换符文的item预设体

    static RuneShop instance;
    /// <summary>
    /// Null until Start runs.
    /// </summary>
    public static RuneShop Instance
    {
        get
        {
            return instance;
        }
    }
    // Use this for initialization
    void Start()
    {
        instance = this;
    }
    //设置兑换符文道具的一览界面
    public void SetItem()
    {
        
    }
}
