/// <summary>
/// Pairs one ranker table row with the owned ranker of its type, if any, for the ranker list. IsOwn
/// scans the player's ranker data to check whether this exact row is owned. GetRankeTelectImg reads
/// a talent image by ranker type and skill. GetOpenStr returns the unlock text while the ranker
/// building is below the row's unlock level, and an empty string otherwise.
/// </summary>
public class RankerShowData
{
    public RankerPro mRankerPro;
    public RankerData mRankerData;

    public RankerShowData()
    { }
    /// <summary>
    /// 名将是否拥有了
    /// </summary>
    public bool IsOwn()
    {
        var data = UserDataManager.Instance.mRankerDataManager.mRankeDataList;
        foreach (RankerData temp in data.Values)
        {
            if (temp.tRankProId == mRankerPro.tId)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 获得名将技能图片
    /// </summary>
    public string GetRankeTelectImg(RankerSkillTypeEnum telent)
    {
        return UserDataManager.Instance.downLoadDataManager.mRankerTelentTypeProList[mRankerPro.tRankerType].mRankerTelentTypeProList[telent].tImg;
    }
    /// <summary>
    /// 获得名将开启描述
    /// </summary>
    public string GetOpenStr()
    {
        int rankLv = 0;
        var data1 = UserDataManager.Instance.downLoadDataManager.mRankerTypeProList;
        foreach (RankerTypeByLvPro typeByLvtemp in data1.Values)
        {
            foreach (RankerTypePro tempPro in typeByLvtemp.mRankerTypeProList.Values)
            {
                // Searches every type; if the id appears more than once, the last unlock level
                // found is used.
                if (tempPro.tRankerProId == mRankerPro.tId)
                {
                    rankLv = tempPro.UnLockLevel;
                }

            }
        }
        int buildLv = 1;
        buildLv = UserDataManager.Instance.mFloorDataManager.GetFloorDataByBuildProId(BuildProIdEnum.BUILD_PRO_RANKER).tLv;
        // A row missing from the unlock table keeps level 0 and so never shows the text.
        if (buildLv < rankLv)
        {
            return "兵营" + rankLv + "级开启";
        }
        return string.Empty;
    }
}
