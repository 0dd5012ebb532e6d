/*
 * Groups the tower data for one layer. Its gate rows are indexed by gate id and then by star level
 * in a nested dictionary filled through AddPraticeTowerPro. Its win condition is looked up from
 * the first layer row's condition id in the shared condition dictionary.
 * mPracticeTowerLayerProList must hold at least one entry before the condition property is read.
 */
using System.Collections.Generic;

/// <summary>
/// 整理好之后,记载在每一层里面的内容,方便使用时调用
/// </summary>
public class PracticeTowerLayerInfo
{
    public int mLayer;//第几层

    public List<PracticeTowerLayerPro> mPracticeTowerLayerProList = new List<PracticeTowerLayerPro>(); //改层对应的层

    public Dictionary<int, Dictionary<int, PracticeTowerPro>> mPracticeTowerProDic = new Dictionary<int, Dictionary<int, PracticeTowerPro>>();//改层对应的小关卡

    public PracticeTowerLayerConditionPro mPracticeTowerLayerConditionPro
    {
        get
        {
            // Only the first layer row's condition id is used; an empty list throws
            // ArgumentOutOfRangeException here.
            int tId = mPracticeTowerLayerProList[0].tPracticeTowerConditionProId;

            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerLayerConditionProDic.ContainsKey(tId))
            {
                return Singleton<UserDataManager>.Instance.downLoadDataManager.mPracticeTowerLayerConditionProDic[tId];
            }
            else
            {

                // An unknown condition id returns null rather than throwing.
                return null;
            }

        }
    }

    public PracticeTowerLayerInfo(int tlayerId)
    {
        mLayer = tlayerId;
    }

    public void AddPraticeTowerPro(PracticeTowerPro tmp)
    {
        // The inner dictionary for a gate is created the first time a row for that gate arrives.
        if (!mPracticeTowerProDic.ContainsKey(tmp.tGateId))
        {
            mPracticeTowerProDic.Add(tmp.tGateId, new Dictionary<int, PracticeTowerPro>());
        }

        // A second row with the same gate and star level is logged and dropped, so the first one
        // added is kept.
        if (mPracticeTowerProDic[tmp.tGateId].ContainsKey(tmp.tStarLv))
        {
            Debuger.LogError("PracticeTowerPro tStarLv already exists in PracticeTowerLayerInfo ,tid :" + tmp.tId + " tstarLv : " + tmp.tStarLv);
        }
        else
        {
            mPracticeTowerProDic[tmp.tGateId].Add(tmp.tStarLv, tmp);
        }


    }
}
