/*
 * One row of the loot list: Init copies a PropsLootPro's title and Detail into the two labels.
 */
using UnityEngine;

public class PropLootPosition : MonoBehaviour
{
    public UILabel title;
    public UILabel Desc;

    internal void Init(PropsLootPro item)
    {
        title.text = item.title;
        Desc.text = item.Detail;
    }
}
