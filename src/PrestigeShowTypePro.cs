/*
 * Main category data: type id, name and sub-categories keyed by integer.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrestigeShowTypePro
{
    public int mShowType;
    public string mName;
    public Dictionary<int, PrestigeShowType2Pro> mPrestigeShowType2ProDic = new Dictionary<int,PrestigeShowType2Pro>();
}
