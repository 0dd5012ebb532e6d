/*
 * Keeps star-soul layer state for the player and for an opponent, and turns that state into totals
 * of attribute bonuses. InitStarSoulLayerData reads a layer id and twelve per-slot flags into the
 * chosen side. InitAdditionData then rebuilds that side's total from the full bonus of each lower
 * layer plus a partial bonus for the current layer. CurrentLayerAdditionData supplies the partial
 * bonus by adding each composed soul's bonus and each line whose required souls are all composed.
 * All lookups go through the downloaded mStarSoulLayerProDic.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;


public class StarSoulLayerData
{
    /// <summary>
    /// One flag per soul slot; a value of 1 means the soul is composed, and any other value means
    /// it is not.
    /// </summary>
    public int[] mSoulIsCompose = new int[12];

    /// <summary>
    /// The layer id is stored only through this EncInt's value.
    /// </summary>
    private EncInt tStarSoulLayerproIdEnc;
    public int tStarSoulLayerProId
    {
        set
        {
            tStarSoulLayerproIdEnc.value = value;
        }
        get
        {
            return tStarSoulLayerproIdEnc.value;
        }
    }
}



public class StarSoulDataManager
{
    public StarSoulLayerData mStarSoulData = new StarSoulLayerData();
    public AdditionData mAdditionData = new AdditionData();

    #region 突破星魂层次
    public StarSoulLayerData mEnemyStarSoulLayerData = new StarSoulLayerData();
    public AdditionData mEnemyAdditionData = new AdditionData();
    #endregion
    
    /// <summary>
    /// isSelf picks the player's pair of objects or the enemy's; the read fills the existing layer
    /// object in place.
    /// </summary>
    public void InitStarSoulLayerData(BinaryReader br, bool isSelf = true)
    {
        AdditionData additionData = null;
        StarSoulLayerData starSoulLayerData = null;
        if (isSelf)
        {
            additionData = mAdditionData;
            starSoulLayerData = mStarSoulData;
        }
        else
        {
            additionData = mEnemyAdditionData;
            starSoulLayerData = mEnemyStarSoulLayerData;
        }
        starSoulLayerData.tStarSoulLayerProId = br.ReadInt32();
        for (int i = 0; i < 12; ++i)
        {
            starSoulLayerData.mSoulIsCompose[i] = br.ReadInt32();
        }
        InitAdditionData(additionData, starSoulLayerData, isSelf);
    }

    private void InitAdditionData(AdditionData additionData, StarSoulLayerData starSoulLayerData, bool isSelf = true)
    {
        additionData = new AdditionData();
        Dictionary<int, StarSoulLayerPro> layerProDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic;
        // Walks layers in the dictionary's enumeration order, adding each full layer bonus whose
        // id is below the current id. At the first key not below it, it adds the current layer's
        // partial bonus and stops. If every key is below the current id, no partial bonus is
        // added.
        foreach (int layerId in layerProDic.Keys)
        {
            if (layerId < starSoulLayerData.tStarSoulLayerProId)
            {
                additionData = additionData + layerProDic[layerId].additionData;
            }
            else
            {
                additionData = additionData + CurrentLayerAdditionData(isSelf);
                break;
            }
        }

        // The total is stored in the field for the chosen side.
        if (isSelf)
        {
            mAdditionData = additionData;
        }
        else
        {
            mEnemyAdditionData = additionData;
        }
    }

    /// <summary>
    /// 得到层数内的属性额外加成
    /// </summary>
    /// <param name="layer"></param>
    /// <returns></returns>
    public AdditionData GetStarSoulAdditionDataInLayer(int layer)
    {
        return Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic[layer].additionData;
    }


    /// <summary>
    /// 当前层加成属性
    /// </summary>
    public AdditionData CurrentLayerAdditionData(bool isSelf = true)
    {
        StarSoulLayerData data = null;
        if (isSelf)
        {
            data = mStarSoulData;
        }
        else
        {
            data = mEnemyStarSoulLayerData;
        }
        List<int> totalComposeSoul = new List<int>();
        AdditionData layerAdditionData = new AdditionData();

        if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic.ContainsKey(data.tStarSoulLayerProId))
        {
            Debug.LogError("CurrentLayerAdditionData layerProId err, proId = " + data.tStarSoulLayerProId);
        }
        StarSoulLayerPro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mStarSoulLayerProDic[data.tStarSoulLayerProId];
        
        // Slot i maps to soul id i+1, so flags set in slots 0 and 2 give ids 1 and 3 for the line
        // checks below.
        for (int i = 0; i < 12; ++i)
        {
            if (data.mSoulIsCompose[i]==1)
            {
                totalComposeSoul.Add(i+1);
                layerAdditionData += pro.starSoulProList[i].additionData;
            }
        }

        foreach (StarSoulLinePro tStarSoulLinePro in pro.starSoulLineProList)
        {
            if (LineOpen(tStarSoulLinePro, totalComposeSoul))
            {
                layerAdditionData += tStarSoulLinePro.additionData;
            }
        }
        return layerAdditionData;
    }

    /// <summary>
    /// True only when every id in tCostSoulId is in the list. With ids {1, 3} composed, a line
    /// costing {1, 3} opens and one costing {1, 2} does not. An empty cost array counts as open.
    /// </summary>
    private bool LineOpen(StarSoulLinePro starSoulLinePro, List<int>  starSoulIdList)
    {
        for (int i = 0; i < starSoulLinePro.tCostSoulId.Length; ++i)
        {
            if (false == starSoulIdList.Exists(o => o == starSoulLinePro.tCostSoulId[i]))
            {
                return false;
            }
        }
        return true;
    }
}
