/*
 * Parses one friend chip row and links it into the hero-name table. The constructor reads id, hero
 * name id and two descriptions, then five effect ids, then five groups of five columns, each
 * passed to FriendChipInfo. That makes thirty-four columns in all. It then adds itself to the
 * matching HeroNameProList entry's mFriendChipProList. mAdditionData sums the resolved effects
 * each time it is read.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 好友碎片
/// </summary>
public class FriendChipPro
{
    public int tId;

    public int tHeroNameProId;

    /// <summary>
    /// 描述（自己玩的时候）
    /// </summary>
    public string tDescSelfUse;

    /// <summary>
    /// 描述（客户使用的时候）
    /// </summary>
    public string tDesc;

    /// <summary>
    /// 从1-5匹配的时候激活的效果列表,5只能是1或不激活
    /// </summary>
    public List<GemEffectPro> mGemEffectProList = new List<GemEffectPro>();

    public List<FriendChipInfo> mFriendChipInfoList = new List<FriendChipInfo>();

    public FriendChipPro()
    { }

    public FriendChipPro(string text)
    {
        string[] strArray = text.Split('\t');
        int i = 0;
        tId = int.Parse(strArray[i++].Trim());

        tHeroNameProId = int.Parse(strArray[i++].Trim());

        tDescSelfUse = strArray[i++].Trim();

        tDesc = strArray[i++].Trim();
        mGemEffectProList.Clear();
        // Effect ids that are found are appended in order; id 0 is skipped without a log, and
        // other missing ids are logged. So the list can be shorter than five, and its indices do
        // not always line up with column positions.
        for (int j = 0; j < 5; j++)
        {
            int tGemEffectId = int.Parse(strArray[i++].Trim());
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList.ContainsKey(tGemEffectId))
            {
                GemEffectPro tGemEffectPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList[tGemEffectId];
                mGemEffectProList.Add(tGemEffectPro);

            }
            else
            {

                if (tGemEffectId != 0)
                {
                    Debuger.LogError(" GemEffectPro not found id : " + tGemEffectId + " in FriendChipPro id: " + tId);

                }
            }
        }

        mFriendChipInfoList.Clear();
        for (int j = 0; j < 5; j++)
        {
            // C# evaluates arguments left to right, so the five i++ reads take consecutive columns
            // in order. For example, the first group uses columns 9 to 13 and the second uses 14
            // to 18.
            FriendChipInfo tFriendChipInfo = new FriendChipInfo(strArray[i++], strArray[i++], strArray[i++], strArray[i++], strArray[i++]);
            mFriendChipInfoList.Add(tFriendChipInfo);

        }
        // Registration is a side effect of construction: building the same row twice adds it to
        // the hero's list twice. An unknown hero name id is only logged.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList.ContainsKey(tHeroNameProId))
        {
            Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList[tHeroNameProId].mFriendChipProList.Add(this);
        }
        else
        {
            Debuger.LogError("mHeroNameProList not found id : " + tHeroNameProId + " in FriendChipPro id: " + tId);
        }

    }

    /// <summary>
    ///GemEffectPro 获得加成属性
    /// </summary>
    public AdditionData mAdditionData
    {
        // A new AdditionData is built and summed over the current mGemEffectProList on every read.
        // Nothing is cached, and an empty list gives a fresh AdditionData.
        get
        {
            AdditionData mAdditionData = new AdditionData();

            for (int i = 0; i < mGemEffectProList.Count; i++)
            {

                mAdditionData += new AdditionData(mGemEffectProList[i]);

            }

            return mAdditionData;
        }
    }
}
