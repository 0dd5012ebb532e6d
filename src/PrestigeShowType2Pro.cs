/*
 * Sub-category data: id, display name and its prestige shop entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrestigeShowType2Pro 
{
    public int mShowType2;
    public string mName;
    public List<PrestigeShopPro> mPreStigeShopProList = new List<PrestigeShopPro>(); 
}
