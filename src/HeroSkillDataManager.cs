/*
 * Builds the skill-transfer screens for one hero. The manager holds three skill slots keyed 1 to
 * 3. GetSkillOfferShowData scans every other eligible hero and groups them by skill id into
 * SkillOfferShowData entries. Each entry builds a chain preview of the receiving hero's slots,
 * with the offered skill placed in the chosen slot. GetHeroSkillOfferList lists the donor heroes
 * for one skill, and the two Init methods fill the slots from three int32 values read from a
 * stream in slot order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

// 负责处理英雄技能槽相关的操作,由HeroData负责管理
public class SkillOfferShowData
{
    public int mSlotSeatId; // 孔的编号
    public HeroData mHeroData; // 源
    public SkillPro mSkillPro; // 当前应该给出的技能
    public List<SkillOfferSlotShowData> mSkillOfferSlotShowData = new List<SkillOfferSlotShowData>(); // 用于显示的连锁效果
    public int mHeroNum; // 拥有该技能的英雄个数

    public void SetSkillOfferSlotShowData()
    {
        // 首先，把这个英雄的第一技能头
        SkillOfferSlotShowData skillOfferSlotShowData = new SkillOfferSlotShowData();
        // Entry 0 is always the hero's first skill with no chain rate, placed ahead of the three
        // numbered slots.
        skillOfferSlotShowData.mSkillPro = mHeroData.GetSkillPro();
        skillOfferSlotShowData.mSlotSeatId = 0; // 0代表为第一技能了
        skillOfferSlotShowData.mRateStr = string.Empty;
        mSkillOfferSlotShowData.Add(skillOfferSlotShowData);

        //然后，把剩余的非空技能的mHeroSkillData拿出来
        Dictionary<int, HeroSkillData> mRealHeroSkillDataList = new Dictionary<int, HeroSkillData>();
        // The walk stops at the first empty slot unless it is the slot being offered, which lets
        // the offered skill fill a gap. Slots after that point are left out of the preview.
        foreach(HeroSkillData heroSkillData in mHeroData.mHeroSkillDataManager.mHeroSkillDataList.Values)
        {
           
            // 之前孔位的技能不存在，则后续技能一定都不存在了，此时，判断当前技能是否为本次offer技能，若是，则，当前技能也插入到表中即可
            if(heroSkillData.mSkillPro == null && heroSkillData.mSlotSeatId != mSlotSeatId)
            {
                break;
            }

            // 判断是否需要替换为待给予技能
            if(heroSkillData.mSlotSeatId == mSlotSeatId)
            {
                // 将当前的更替为offer技能
                HeroSkillData offerSkill = new HeroSkillData();
                // A fresh HeroSkillData is used so the hero's real slot object is not overwritten
                // by the preview.
                offerSkill.mHeroData = mHeroData;
                offerSkill.mSlotSeatId = this.mSlotSeatId;
                offerSkill.mSkillPro = this.mSkillPro;
                mRealHeroSkillDataList[offerSkill.mSlotSeatId] = offerSkill;
            }
            else
            {
                mRealHeroSkillDataList[heroSkillData.mSlotSeatId] = heroSkillData;
            }
        }

        // 依次对其中的每一个技能加入连锁信息，加入的技能为下一个技能的信息, 同时，添加技能配置信息
       
        foreach (HeroSkillData heroSkillData in mRealHeroSkillDataList.Values)
        {
            SkillOfferSlotShowData skillOfferSlotShowData_2 = new SkillOfferSlotShowData();
            SkillPro beforeSkillPro;
            if (heroSkillData.mSlotSeatId == 1) // 当前技能位1，则之前的技能为自己的第一技能
            {
                beforeSkillPro = skillOfferSlotShowData.mSkillPro;
            }
            else
            {
                beforeSkillPro = mRealHeroSkillDataList[heroSkillData.mSlotSeatId - 1].mSkillPro;
            }
            int rate = heroSkillData.GetRate();
            
            skillOfferSlotShowData_2.mSkillPro = heroSkillData.mSkillPro;
            skillOfferSlotShowData_2.mSlotSeatId = heroSkillData.mSlotSeatId;
            // The rate is per mille and is shown as a percent: 750 becomes 75 and the label 75%.
            skillOfferSlotShowData_2.mRateStr = (rate / 1000.0f * 100.0f).ToString() + "%";
            mSkillOfferSlotShowData.Add(skillOfferSlotShowData_2);
        }
    }

   
}

public class HeroSkillDataManager
{
    public HeroData mHeroData;
    public Dictionary<int, HeroSkillData> mHeroSkillDataList = new Dictionary<int, HeroSkillData>(); // 对应三个技能孔位,mSlotSeatId从1开始, key为slotId

    public HeroSkillDataManager()
    {
        for(int i = 0; i < 3; ++i)
        {
            HeroSkillData heroSkillData = new HeroSkillData();
            int slotId = i + 1;
            mHeroSkillDataList[slotId] = heroSkillData;
            heroSkillData.mSlotSeatId = slotId;
        }
    }

    public static string GetRateStr(int skillRate)
    {
        int rate = skillRate;
        // A zero rate yields an empty string instead of a label. Otherwise 500 per mille becomes
        // 50 and is formatted into the localized chain template.
        if (rate == 0)
        {
            return string.Empty;
        }
        float realRateFloat = rate / 1000.0f * 100.0f;
        return string.Format(LabelDescManager.GetStr("HeroSkillDataManager_GetRateStr_chain"), realRateFloat.ToString());
    }


    public static int GetSkillRate(SkillPro rankerPro, SkillPro beforeRankerPro) // rankerPro为当前排位的
    {
        // 计算本次连锁的概率， 从服务器获取到初始概率，再从服务器获取到概率递减值, 计算差值， 然后 初始 - gap
        int SkillChainRateInit = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.SKILL_CHAIN_RATE_INIT);
        int SkillChainRateGap = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.SKILL_CHAIN_RATE_GAP);
        // Each energy point the current skill costs above the previous one lowers the rate by the
        // gap. For example, init 800, gap 100 and costs 5 and 3 give 800 − 200 = 600. No clamping
        // is applied, so a cheaper current skill yields more than the initial value.
        int costEnergyGap = rankerPro.tCostEnergy - beforeRankerPro.tCostEnergy;
        return SkillChainRateInit - costEnergyGap * SkillChainRateGap;
    }

    public List<SkillOfferShowData> GetSkillOfferShowData(int slotSeatId) // 从服务器获取给出技能相关信息， 其中，附带了符合当前职业的技能效果槽
    {
        HeroColorPro heroColorPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mHeroColorProList[mHeroData.heroPro.tColorType];
        // A slot number above the count that the hero's color opens logs an error and returns null
        // rather than an empty list.
        if (slotSeatId > heroColorPro.tOpenSkillNum)
        {
            Debuger.LogError("GetSkillOfferShowData slotSeatId out of rannge, slotSeatId = " + slotSeatId);
            return null;
        }

        List<SkillOfferShowData> skillOfferList = new List<SkillOfferShowData>();
        Dictionary<int, HeroData> mHeroDataList = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList;
        TroopBattleManager troopBattleManager = Singleton<UserDataManager>.Instance.troopDataManager;

        // 添加所有拥有可用技能的英雄到列表中
        Dictionary<int, SkillOfferShowData> offerDataTempList = new Dictionary<int, SkillOfferShowData>();
        // Donors exclude the hero itself, heroes in the troop and any hero below red color.
        foreach (HeroData heroData in mHeroDataList.Values)
        {
            // 自己则不添加
            if (heroData.tHeroId == mHeroData.tHeroId)
            {
                continue;
            }

            // 出战英雄则不显示以满足隐藏功能
            if (troopBattleManager.IsHeroInTroop(heroData.tHeroId))
            {
                continue;
            }

            if (heroData.heroPro.tColorType < HeroColorTypeEnum.HERO_COLOR_TYPE_RED)
            {
                continue;
            }

            
           
            // 符合条件，添加技能
            if (!offerDataTempList.ContainsKey(heroData.tSkillId)) // 技能槽不存在则创建，已经存在了，添加该技能的数量即可
            {
                // Heroes sharing a skill id collapse into one entry, e.g. three eligible heroes
                // with skill 12 give one entry with mHeroNum 3.
                SkillOfferShowData skillOfferData = new SkillOfferShowData();
                // The entry's hero is the receiving hero, so SetSkillOfferSlotShowData builds the
                // preview from the receiver's own slots.
                skillOfferData.mHeroData = mHeroData;
                skillOfferData.mSlotSeatId = slotSeatId;
                skillOfferData.mHeroNum = 1;
                skillOfferData.mSkillPro = heroData.GetSkillPro();
                skillOfferData.SetSkillOfferSlotShowData();
                offerDataTempList[heroData.tSkillId] = skillOfferData;
            }
            else
            {
                offerDataTempList[heroData.tSkillId].mHeroNum++;
            }
            
            Debuger.LogError(heroData.heroPro.tName + " " + heroData.heroPro.tColorType);
        }

        foreach(SkillOfferShowData skillOfferShowData in offerDataTempList.Values) // 加入到显示列表中
        {
            skillOfferList.Add(skillOfferShowData);
        }

        return skillOfferList;
    }

    /// <summary>
    /// Sorts ascending by color type, and equal colors compare as 0. List.Sort is unstable, so
    /// heroes of equal color may not keep their relative order.
    /// </summary>
    private int SortByColor(HeroData p1, HeroData p2)
    {
        if (p1.heroPro.tColorType < p2.heroPro.tColorType)
        {
            return -1;
        }
        if (p1.heroPro.tColorType > p2.heroPro.tColorType)
        {
            return 1;
        }
        return 0;
    }

    public List<HeroData> GetHeroSkillOfferList(SkillPro skillPro)
    {
        List<HeroData> heroList = new List<HeroData>();
        Dictionary<int, HeroData> mHeroDataList = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList;
        TroopBattleManager troopBattleManager = Singleton<UserDataManager>.Instance.troopDataManager;

        foreach (HeroData heroData in mHeroDataList.Values)
        {
            // 自己则不添加
            if (heroData.tHeroId == mHeroData.tHeroId)
            {
                continue;
            }

            // 出战英雄则不显示以满足隐藏功能
            if (troopBattleManager.IsHeroInTroop(heroData.tHeroId))
            {
                continue;
            }

            // 不符合色卡要求的则不显示
            if (heroData.heroPro.tColorType < mHeroData.heroPro.tColorType)
            {
                continue;
            }
            // Together with the color check above, donors must be at least the receiver's color
            // and carry exactly the requested skill id.
            if (heroData.GetSkillPro().tId != skillPro.tId)
            {
                continue;
            }
            heroList.Add(heroData);
        }        

        heroList.Sort(SortByColor);
        return heroList;
    }

    public void InitHeroSkillData(BinaryReader br, HeroData herodata)
    {
        // mHeroData is set first. The stream must hold three int32 skill indexes at its current
        // position, read for slots 1, 2 and 3 in that order.
        mHeroData = herodata;

        for (int i = 0; i < 3; ++i)
        {
            int skillIndex = br.ReadInt32();
            int slotID = i + 1;
            HeroSkillData heroSkillData = mHeroSkillDataList[slotID];
            heroSkillData.ChangeSkill(skillIndex, herodata, this);
        }
    }

    public void InitHeroSkillDataByHeroId(BinaryReader br)
    {
        for (int i = 0; i < 3; ++i)
        {
            int slotID = i + 1;
            int skillIndex = br.ReadInt32();
            // Uses the same three-value read order as InitHeroSkillData, but mHeroData is left as
            // it was.
            mHeroSkillDataList[slotID].ChangeHeroSkill(skillIndex);
        }
    }

    public int GetOpenSlotNum()
    {
        int num = 0;
        // Counts the slots that report open, so the result is between 0 and 3.
        foreach(HeroSkillData heroSkillData in mHeroSkillDataList.Values)
        {
            if (heroSkillData.IsOpen()) num++;
        }
        return num;
    }
}
