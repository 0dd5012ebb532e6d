/*
 * Keeps the hero codex. InitIllustrationsData clears both maps and creates a locked entry for
 * every hero name config flagged for display, grouped by the country of its first hero config. It
 * then applies the unlock list from the same stream. The flat map and the per-country maps share
 * the same IllustrationsData objects, so a change made through one is visible through the other.
 * The remaining readers update per-hero fate progress, the global dice counters and the result of
 * one dice roll.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class IllustrationsData
{
    public int tHeroNameProId;
    /// <summary>
    /// 0 means locked and 1 unlocked. Entries start at 0, and only ChangeIllustrationsData sets
    /// them to 1.
    /// </summary>
    public int tIsOpen;

    public HeroNamePro mHeroNamePro;
    public int tLv; // 等级
    public int tExp; // 经验
    public int tRewardLv; // 以及领取奖励的章节
    public int tDiceNum; // 今日已投掷次数
    public int tWinStreakNum; // 连胜次数
    public int tWinStreakReward; // 已领取连胜次数
}

public class IllustrationsDataByCountry
{
    public CountryPro mCountryPro;
    /// <summary>
    /// Keyed by hero name config id, the same key as the manager's flat map.
    /// </summary>
    public Dictionary<int, IllustrationsData> mIllustrationsDataDic = new Dictionary<int, IllustrationsData>();
}

public class FateDiceBackMsg
{
    public int mDiceNum;
    public bool mIsWin;
}

public class IllustrationsDataManager
{
    public int tDiceNum; // 今天还能投掷次数
    public int tDiceBuyNum; // 今天已经购买的命运骰子次数
    public int tShopBuyNum; // 商店剩余量，FFFFFFFF（-1）代表无限制
    
    public int mSendBackExp;
    public Dictionary<int, IllustrationsData> mIllustrationsDataDic = new Dictionary<int, IllustrationsData>();
    public Dictionary<CountryTypeEnum, IllustrationsDataByCountry> mIllustrationsDataByCountryDic = new Dictionary<CountryTypeEnum, IllustrationsDataByCountry>();

    // 服务器到UI命令包
    public FateDiceBackMsg mFateDiceBackMsg = new FateDiceBackMsg(); // 投掷骰子返回包

   
    public void InitIllustrationsData(BinaryReader br)
    {
        // 清空状态
        mIllustrationsDataByCountryDic.Clear();
        // Both maps are cleared first, so every call rebuilds the codex from config instead of
        // merging.
        mIllustrationsDataDic.Clear();

        // 根据预设置信息创建所有图鉴数据
        foreach (HeroNamePro heroNamePro in Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList.Values)
        {
            if (heroNamePro.tIsIllustrationsShow == 0) continue;
            if (!mIllustrationsDataDic.ContainsKey(heroNamePro.tId))
            {
                IllustrationsData tempIllustrationsData = new IllustrationsData();
                tempIllustrationsData.mHeroNamePro = heroNamePro;
                tempIllustrationsData.tHeroNameProId = heroNamePro.tId;
                tempIllustrationsData.tIsOpen = 0;

                CountryTypeEnum countryType;
                // The country comes from the first hero config under the name, and the country
                // config must exist for that key.
                if (tempIllustrationsData.mHeroNamePro.mHeroProList.Count > 0)
                {
                    countryType = tempIllustrationsData.mHeroNamePro.mHeroProList[0].tCountryID;
                }
                else
                {
                    Debuger.LogError("InitIllustrationsData countryId not found, proId = " + heroNamePro.tId);
                    // A name with no hero pro is not listed, as in ChangeIllustrationsData.
                    continue;
                }

                IllustrationsDataByCountry illustrationsByCountry = null;
                if (mIllustrationsDataByCountryDic.ContainsKey(countryType))
                {
                    illustrationsByCountry = mIllustrationsDataByCountryDic[countryType];
                }
                else
                {
                    illustrationsByCountry = new IllustrationsDataByCountry();
                    illustrationsByCountry.mCountryPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList[countryType];
                    mIllustrationsDataByCountryDic[countryType] = illustrationsByCountry;
                }

                mIllustrationsDataDic[heroNamePro.tId] = tempIllustrationsData;
                illustrationsByCountry.mIllustrationsDataDic[heroNamePro.tId] = tempIllustrationsData;
            }
        }

        // 解析服务器发来的图鉴状态数据
        ChangeIllustrationsData(br);
    }

    public void ChangeIllustrationsData(BinaryReader br)
    {
        // Reads a count, then one int32 id per record. Skipped ids have already been read, so the
        // stream stays aligned.
        int illustrationsCount = br.ReadInt32();
        for(int i = 0; i < illustrationsCount; ++i) // 图鉴解锁信息同步
        {
            int heroNameProId = br.ReadInt32();
            IllustrationsData illuData = null;
            // An id missing from the codex is still added when its config exists and has a hero
            // config, even if that config is not flagged for display.
            if (!mIllustrationsDataDic.ContainsKey(heroNameProId))
            {
                if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList.ContainsKey(heroNameProId))
                {
                    Debuger.LogError("ChangeIllustrationsData HeroNamePro not found, proId = " + heroNameProId);
                    continue;
                }
                illuData = new IllustrationsData();
                illuData.tHeroNameProId = heroNameProId;
                illuData.mHeroNamePro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroNameProList[heroNameProId];
                // Entries whose name config has no hero config are skipped, because the country is
                // taken from the first one.
                if (illuData.mHeroNamePro.mHeroProList.Count <= 0) // 错误数据判断
                {
                    Debuger.LogError("ChangeIllustrationsData HeroNamePro has not found heroPro, heroNameProId = " + heroNameProId);
                    continue;
                }

                mIllustrationsDataDic[illuData.tHeroNameProId] = illuData;
                // Every listed id ends unlocked in either branch. Ids not listed keep their state,
                // so this call never locks an entry.
                illuData.tIsOpen = 1;

                CountryTypeEnum countryId = illuData.mHeroNamePro.mHeroProList[0].tCountryID;
                IllustrationsDataByCountry tempIllByCountry = null;
                if (!mIllustrationsDataByCountryDic.ContainsKey(countryId))
                {
                    tempIllByCountry = new IllustrationsDataByCountry();
                    tempIllByCountry.mCountryPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList[countryId];
                    tempIllByCountry.mIllustrationsDataDic[heroNameProId] = illuData;
                    mIllustrationsDataByCountryDic[countryId] = tempIllByCountry;
                }
                else
                {
                    tempIllByCountry = mIllustrationsDataByCountryDic[countryId];
                }
                tempIllByCountry.mIllustrationsDataDic[heroNameProId] = illuData;
            }
            else
            {
                illuData = mIllustrationsDataDic[heroNameProId];
            }

            // 状态改变都置为已经解锁
            illuData.tIsOpen = 1;
        }
    }

    public void IlluFateChange(BinaryReader br)
    {
        // Each record is nine int32 values read in full before the lookup. An unknown id therefore
        // still consumes its whole record, and the next record starts in the right place.
        int heroCount = br.ReadInt32();
        for (int i = 0; i < heroCount; ++i)
        {
            int heroNameProId = br.ReadInt32();
            int lv = br.ReadInt32();
            int exp = br.ReadInt32();
            int rewardLv = br.ReadInt32();
            int diceNum = br.ReadInt32();
            int wingStreakNum = br.ReadInt32();
            int wingStreakReward = br.ReadInt32();
            int shopLeftNum = br.ReadInt32(); // 命运骰子商店剩余量
            int shopBuyNum = br.ReadInt32(); // 命运骰子商店当日已购买量

            // Only known ids are updated, and their per-hero fields are overwritten outright, not
            // merged.
            if (mIllustrationsDataDic.ContainsKey(heroNameProId))
            {
                IllustrationsData illuData = mIllustrationsDataDic[heroNameProId];
                illuData.tLv = lv;
                illuData.tExp = exp;
                illuData.tRewardLv = rewardLv;
                illuData.tDiceNum = diceNum;
                illuData.tWinStreakNum = wingStreakNum;
                illuData.tWinStreakReward = wingStreakReward;
            }
            else
            {
                Debug.LogError("IlluFateChange illutration not found, heroNameProId = " + heroNameProId);
            }
        }
    }

    public void FateChange(BinaryReader br)
    {
        // Reads three int32 values straight into the counters, in field order.
        tDiceNum = br.ReadInt32();
        tDiceBuyNum = br.ReadInt32();
        tShopBuyNum = br.ReadInt32();
    }

    public void InitFateDiceBackMsg(BinaryReader br)
    {
        mFateDiceBackMsg.mDiceNum = br.ReadInt32();
        // Only the value 1 means a win; 0 or any other value is a loss.
        mFateDiceBackMsg.mIsWin = br.ReadInt32() == 1 ? true : false;
    }
}
