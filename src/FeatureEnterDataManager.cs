/*
 * Tracks a per-feature entry flag keyed by feature id. InitFeatureEnterData clears the map and
 * then reuses ChangeFeatureEnterData, which updates existing entries in place and creates missing
 * ones.
 */
using System.Collections.Generic;
using System.IO;

/**************
* 游戏功能入口数据管理器
* **************/

public class FeatureEnterDataManager
{
    public Dictionary<FeatureEnterProIdEnum, FeatureEnterData> mFeatureEnterDataDic = new Dictionary<FeatureEnterProIdEnum, FeatureEnterData>();


    public void InitFeatureEnterData(BinaryReader br)   //功能入口之前检测是否有红点连接信息
    {
        mFeatureEnterDataDic.Clear();
        ChangeFeatureEnterData(br);
    }

    public void ChangeFeatureEnterData(BinaryReader br)
    {
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            FeatureEnterData mFeatureEnterData = null;
            FeatureEnterProIdEnum tId = (FeatureEnterProIdEnum)br.ReadInt32();
            if (mFeatureEnterDataDic.ContainsKey(tId))
            {
                mFeatureEnterData = mFeatureEnterDataDic[tId];
            }
            else
            {
                mFeatureEnterData = new FeatureEnterData();
                mFeatureEnterDataDic[tId] = mFeatureEnterData;
                mFeatureEnterData.tId = tId;
            }
			// Only tIsEnter is updated per record; ids absent from a change packet keep their
			// previous value.
			mFeatureEnterData.tIsEnter = br.ReadInt32();
        }
    }
}
