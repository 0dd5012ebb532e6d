/*
 * Holds exclusive chip data per hero id, with one dictionary for the player's own side and one for
 * the enemy side. FriendChipDataInit rebuilds one side from a binary stream, linking each entry to
 * hero data from the hero data manager and to chip configs from the downloaded tables;
 * GetFriendChipData then reads from that same side. The isSelf flag picks the dictionary and the
 * hero list together, so calls for one side must pass the same flag.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class FriendChipDataManager
{
    public Dictionary<int, FriendChipData> mFriendChipDataDic = new Dictionary<int, FriendChipData>();
    public Dictionary<int, FriendChipData> mEnemyFriendChipDataDic = new Dictionary<int, FriendChipData>();

    public FriendChipDataManager()
    {

    }

	/// <summary>
	/// 获取伙伴专属因子信息
	/// </summary>
	/// <returns>The friend chip data.</returns>
	public FriendChipData GetFriendChipData(int heroId, bool isSelf)
	{
		Dictionary<int, FriendChipData> chipDic = mFriendChipDataDic; 
		if (!isSelf) 
		{
			chipDic = mEnemyFriendChipDataDic;
		}

        FriendChipData friendChipData = null;
        // Returns null both when the hero has no entry and when init dropped the hero for missing
        // hero data.
        if (chipDic.ContainsKey(heroId))
        {
            friendChipData = chipDic[heroId];
        }

        return friendChipData;
    }

    /// <summary>
    /// 伙伴化因信息的初始化
    /// </summary>
    /// <param name="br"></param>
	public void FriendChipDataInit(BinaryReader br, bool isSelf)
    {
		Dictionary<int, FriendChipData> chipDic = mFriendChipDataDic; 
		if (!isSelf) 
		{
			chipDic = mEnemyFriendChipDataDic;
		}

	    Dictionary<int, HeroData> heroList = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList;
		if (!isSelf) 
		{
			heroList = Singleton<UserDataManager>.Instance.heroDataManager.mEmeryHeroDataList;
		}
			
        // Clearing makes each call a full replacement of that side rather than a merge.
        chipDic.Clear();

        //伙伴信息初始化
        int heroFriendChipNum = br.ReadInt32();
        for (int i = 0; i < heroFriendChipNum; i++)
        {
            int heroId = br.ReadInt32();
            int isReward1 = br.ReadInt32();
            int isReward2 = br.ReadInt32();
            int isReward3 = br.ReadInt32();

            FriendChipData friendChipData = new FriendChipData();
			if(heroList.ContainsKey(heroId))    
            {
				friendChipData.mHeroData = heroList[heroId];
            }
            else
            {
                Debug.LogError("FriendChipDataInit heroData not found, heroId = " + heroId);
            }


            //专属因子信息初始化
            int num = br.ReadInt32();
            for (int j = 0; j < num; j++)
            {
                // All four values are read before the lookup, so the reader stays positioned on
                // the next record even when the config id is unknown.
                int proId = br.ReadInt32();
                int isOpen = br.ReadInt32();
                int upId = br.ReadInt32();
                int isChange = br.ReadInt32();
                
                if(Singleton<UserDataManager>.Instance.downLoadDataManager.mFriendChipProDic.ContainsKey(proId))
                {
                    friendChipData.mFriendChipProDic[proId] = new OpenFriendChipData();
                    friendChipData.mFriendChipProDic[proId].mFriendChipPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mFriendChipProDic[proId];
                }
                else
                {
                    Debug.LogError("FriendChipDataInit FriendChipPro not found, FriendChipProId = " + proId);
                }
                
            }

            // Entries whose hero was not found are parsed but not stored, so later lookups for
            // that hero return null.
            if(friendChipData.mHeroData != null)
            {
                chipDic[heroId] = friendChipData;
            }
        }
	}
}
