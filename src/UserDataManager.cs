/*
 * Holds the client's per-player state and its helper logic. AdditionData turns gem effect records
 * into stat bonuses, sums them, grows them by level and scores them as a battle rating using
 * coefficients from the downloaded config. UserAttr keeps typed attributes that are created lazily
 * from config, and it parses login packets. UserDataManager is the singleton that owns the
 * per-feature data managers. VipDataManager and WineDataManager read that singleton's config and
 * user attributes, while WordsShielding masks listed words with asterisks. The packet readers
 * consume a BinaryReader in a fixed field order, so their reads must stay in the sequence the
 * packet carries them.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

#region GemEffect
/// <summary>
/// Stat bundle for gem and equipment bonuses. The int fields hold flat values or rates in the units
/// the effect constructor produces, and the float fields hold tValue1 scaled by 0.001. The *PCT
/// fields are multipliers that only GetAdditionWithPCT applies.
/// </summary>
public class AdditionData
{
    public int atkGrowUp;
    public int defendGrowUp;
    public int hpGrowUp;

    public int leader;
    public int atk;
    public int defend;
    public int hp;

    public int atkSort;
    public int hitRate;
    public int critRate;
    public int avoidRate;
    public int skillCritRate;

    public int minHurt;
    public int blockRateRate;
    public int turnAtkRate;
    public int linkHitRate;
    
    public float suckBlood;
    public int skillLinkRate;
    public float skillImmunityBadEffect;

    public float atkPCT;
    public float hpPCT;
    public float defendPCT;
    public float minHurtPCT;
    public float atkSortPCT;
    

    public AdditionData()
    {
    }

    /// <summary>
    /// Builds a bundle holding exactly one effect with every other field at zero, so += on a fresh
    /// instance is plain assignment. Float effects scale tValue1 by 0.001 (150 becomes 0.15). Rate
    /// effects scale it by 0.1 with truncation (155 becomes 15). Flat stats copy it unchanged.
    /// Revive, and any type not listed, yields an all-zero bundle.
    /// </summary>
    public AdditionData(GemEffectPro mGemEffectPro)
    {
        switch (mGemEffectPro.effectType)
        {
            case GemEffectTypeEnum.GEM_EFFCET_SUCK_BLOOD:
                suckBlood += mGemEffectPro.tValue1 * 0.001f;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_ATK:
                atk += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_ATKSORT:
                atkSort += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_AVOID:
                avoidRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_BLOCKRATE:
                blockRateRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_CRITRATE:
                critRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_DEFEND:
                defend += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_HITLINKRATE:
                linkHitRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_HITRATE:
                hitRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_HP:
                hp += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_LEADER:
                leader += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_MINHURT:
                minHurt += mGemEffectPro.tValue1;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_REVIVE:
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_SKILLCRITRATE:
                skillCritRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_SKILLLINKRATE:
                skillLinkRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_IMMUNITYBADEFFECT:
                skillImmunityBadEffect += mGemEffectPro.tValue1 * 0.001f;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_TURNATKRATE:
                turnAtkRate += (int)(mGemEffectPro.tValue1 * 0.1f);
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_ATKPCT:
                atkPCT += mGemEffectPro.tValue1 * 0.001f;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_DEFENDPCT:
                defendPCT += mGemEffectPro.tValue1 * 0.001f;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_HPPCT:
                hpPCT += mGemEffectPro.tValue1 * 0.001f;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_MINHURTPCT:
                minHurtPCT += mGemEffectPro.tValue1 * 0.001f;
                break;
            case GemEffectTypeEnum.GEM_EFFECT_ADD_ATKSORTPCT:
                atkSortPCT += mGemEffectPro.tValue1 * 0.001f;
                break;
        }
    }

    //lv增的是每级的，降星之后的属性应该按照降星后级数不变的情况下去算
    public void SetEquipCal(int lv, int args)
    {
        // Adds level growth to every non-zero stat except the five *PCT fields, which are left
        // untouched. Rate stats use the tenfold-smaller rate formula. Zero stats stay zero, so a
        // piece only grows what it already grants.
        SetEquipCal(ref atkGrowUp, lv, args);
        SetEquipCal(ref defendGrowUp, lv, args);
        SetEquipCal(ref hpGrowUp, lv, args);
        SetEquipCal(ref leader, lv, args);
        SetEquipCal(ref atk, lv, args);
        SetEquipCal(ref defend, lv, args);
        SetEquipCal(ref hp, lv, args);
        SetEquipCal(ref atkSort, lv, args);
        SetEquipRateCal(ref hitRate, lv, args);
        SetEquipRateCal(ref critRate, lv, args);
        SetEquipRateCal(ref avoidRate, lv, args);
        SetEquipRateCal(ref skillCritRate, lv, args);
        SetEquipCal(ref minHurt, lv, args);
        SetEquipRateCal(ref blockRateRate, lv, args);
        SetEquipRateCal(ref turnAtkRate, lv, args);
        SetEquipRateCal(ref linkHitRate, lv, args);
        SetEquipCal(ref suckBlood, lv, args);
        SetEquipRateCal(ref skillLinkRate, lv, args);
        SetEquipCal(ref skillImmunityBadEffect, lv, args);
    }

    /// <summary>
    /// Adds (lv - 1) * args to a non-zero stat, truncating toward zero, so level 1 adds nothing.
    /// Example: atk 30 at lv 5 with args 3 gives 30 + 12 = 42.
    /// </summary>
    private void SetEquipCal(ref int changeValue, int lv, int args)
    {
        if (changeValue != 0)
        {
            float calValue = (lv - 1f) * args;
            changeValue += (int)calValue;
        }
    }
    /// <summary>
    /// Float counterpart of the int overload: it adds the integer (lv - 1) * args to a non-zero
    /// float stat.
    /// </summary>
    private void SetEquipCal(ref float changeValue, int lv, int args)
    {
        if (changeValue != 0)
        {
            changeValue += (lv - 1) * args;
        }
    }

    /// <summary>
    /// Rate stats grow ten times slower, by (lv - 1) * args / 10, truncated. Example: critRate 15
    /// at lv 5 with args 3 gives 12 / 10 = 1.2, so critRate becomes 16.
    /// </summary>
    public void SetEquipRateCal(ref int changeValue, int lv, int args)
    {
        if (changeValue != 0)
        {
            float calValue = (lv - 1f) * args / 10f;
            changeValue += (int)calValue;
        }
    }

    /// <summary>
    /// Logs a subset of the int stats at error level for debugging and changes no state.
    /// </summary>
    public void ShowEffect()
    {
        AdditionData tmp = this;
        Debuger.LogError("tmp.atkGrowUp = " + tmp.atkGrowUp + " tmp.defendGrowUp = " + tmp.defendGrowUp + " tmp.hpGrowUp = " + tmp.hpGrowUp + " tmp.leader = " + tmp.leader + " tmp.atk = " + tmp.atk + " tmp.defend = " + tmp.defend + " tmp.h = " + tmp.hp + " atkSort = " + tmp.atkSort + " tmp.hitRate = " + tmp.hitRate + " tmp.critRate = " + tmp.critRate + "  tmp.avoidRate = " + tmp.avoidRate + " tmp.skillCritRate = " + tmp.skillCritRate + " tmp.skillCritRate = " + tmp.skillCritRate + " tmp.minHurt = " + tmp.minHurt + " tmp.blockRateRate = " + tmp.blockRateRate + " tmp.turnAtkRate = " + tmp.turnAtkRate);
    }
    public override string ToString()
    {
        // Formats the combat stats for logs; the growth fields and *PCT fields are not included.
        return "leader:" + leader + " atk:" + atk + " defend:" + defend + " hp:" + hp + " atkSort:" + atkSort + " hitRate:" + hitRate + " critRate:" + critRate + " avoidRate:" + avoidRate + " skillCritRate:" + skillCritRate + " minHurt:" + minHurt + " blockRateRate:" + blockRateRate + " turnAtkRate:" + turnAtkRate + " linkRate:" + linkHitRate + " suckBlood:" + suckBlood + " skillLinkRate:" + skillLinkRate + " skillImmunityBadEffect:" + skillImmunityBadEffect;
    }

    public AdditionData Clone()
    {
        // MemberwiseClone copies every field, and all of them are value types, so the copy changes
        // independently of the original. Clone before GetAdditionWithPCT when the unscaled values
        // are still needed.
        return this.MemberwiseClone() as AdditionData;
    }

    //selfRate主属性为百分之多少、args1领袖取属性系数、args2总兵力属性取属性系数、args3整体属性系数
    private int GetBattleEffectCal(int selfRate, int args1, int args2, int args3)
    {
        // Rating for one rate stat. args1 scales hp and args2 scales atk, both per thousand, and
        // raw defend is added to form a weighted sum. selfRate takes that sum as a percentage,
        // then args3 scales it per thousand and the result is truncated. Example: selfRate 20, hp
        // 1000, args1 500, atk 200, args2 1000, defend 50, args3 1000 gives 0.2 * (500 + 200 + 50)
        // * 1 = 150.
        return (int)(selfRate / 100f * ((float)hp * args1 / 1000f + (float)atk * args2 / 1000f + defend) * args3 / 1000f);
    }

    public int GetBattleEffect()
    {
        // Every coefficient is read from the downloaded config through the singleton on each call,
        // so that config must be loaded first.
        DownLoadDataManger downLoadData = Singleton<UserDataManager>.Instance.downLoadDataManager;
        // Each flat stat is weighted per thousand. Hp is computed in float and truncated only in
        // the final sum. Atk, defend, minHurt and atkSort multiply then divide in integers,
        // truncating per term. Example: atk 200 with a coefficient of 1500 adds 300.
        float leaderBaseAtt = (hp / 1000f) * downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_HP_ARGS);
        int atkBaseAtt = atk * downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_ATK_ARGS) / 1000;
        int defendBaseAtt = defend * downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_DEFEND_ARGS) / 1000;

        int critRateValue = GetBattleEffectCal(critRate, downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_CRIT_RATE_AGRS1), downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_CRIT_RATE_AGRS2), downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_CRIT_RATE_AGRS3));
        int avoidRateValue = GetBattleEffectCal(avoidRate, downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_AVOID_RATE_ARGS1), downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_AVOID_RATE_ARGS2), downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_AVOID_RATE_ARGS3));
        int blockRateRateValue = GetBattleEffectCal(blockRateRate, downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_BLOCK_RATE_ARGS1), downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_BLOCK_RATE_ARGS2), downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_BLOCK_RATE_ARGS3));
        // Hit rate counts only above a baseline of ARGS1 / 10. For example, hitRate 90 with ARGS1
        // 800 leaves 10, and a hit rate below the baseline gives a negative term.
        int selfHitRate = (int)(hitRate - downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_HIT_RATE_ARGS1) / 10f);
        int hitRateValue = GetBattleEffectCal(selfHitRate, downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_HIT_RATE_ARGS2), downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_HIT_RATE_ARGS3), downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_HIT_RATE_ARGS4));
        int minHurtValue = minHurt * downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_EFFECT_MIN_HURT_ARGS1) / 1000;
        int skillCritRateValue = GetBattleEffectCal(skillCritRate, downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_SKILL_SCRIT_RATE_ARGS1), downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_SKILL_SCRIT_RATE_ARGS2), downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_SKILL_SCRIT_RATE_ARGS3));
        int atkSortValue = atkSort * downLoadData.GetIntProValue(IntProEnum.INT_BATTLE_SKILL_ATK_SORT_ARGS) / 1000;

        // Sum of ten weighted terms. Leader, turnAtkRate, linkHitRate, skillLinkRate, suckBlood,
        // skillImmunityBadEffect, the growth fields and the *PCT fields do not contribute.
        int battleEffect = (int)leaderBaseAtt + atkBaseAtt + defendBaseAtt + critRateValue + avoidRateValue + blockRateRateValue + hitRateValue + minHurtValue + skillCritRateValue + atkSortValue;
        return battleEffect;
    }

    /// <summary>
    /// Applies the percentage bonuses in place and returns this same instance, not a copy, so a
    /// second call compounds the bonus. Example: hp 1000 with hpPCT 0.15 becomes 1150. The *PCT
    /// fields themselves are kept.
    /// </summary>
    public AdditionData GetAdditionWithPCT()
    {
        hp = (int)(hp * (1 + hpPCT));
        atk = (int)(atk * (1 + atkPCT));
        defend = (int)(defend * (1 + defendPCT));
        atkSort = (int)(atkSort * (1 + atkSortPCT));
        minHurt = (int)(minHurt * (1 + minHurtPCT));
        return this;
    }

    public static AdditionData GetAdditionData(List<GemEffectPro> mGemEffectProList)
    {
        // Folds every effect into one bundle; each + allocates a new instance, and an empty list
        // yields all zeros.
        AdditionData additionData = new AdditionData();
        foreach (var v in mGemEffectProList)
            additionData += new AdditionData(v);
        return additionData;
    }

    public static AdditionData operator +(AdditionData a, AdditionData b)
    {
        // Sums field by field into a new instance without modifying either operand. Every field of
        // the class is summed, including the growth fields and *PCT fields.
        return new AdditionData()
        {
            atkGrowUp = a.atkGrowUp + b.atkGrowUp,
			leader = a.leader + b.leader,
			atk = a.atk + b.atk,
			defend = a.defend + b.defend,
            defendGrowUp = a.defendGrowUp + b.defendGrowUp,
			hp = a.hp + b.hp,
            hpGrowUp = a.hpGrowUp + b.hpGrowUp,
			atkSort = a.atkSort + b.atkSort,
			hitRate = a.hitRate + b.hitRate,
			critRate = a.critRate + b.critRate,
			avoidRate = a.avoidRate + b.avoidRate,
			skillCritRate = a.skillCritRate + b.skillCritRate,
			minHurt = a.minHurt + b.minHurt,
			blockRateRate = a.blockRateRate + b.blockRateRate,
			turnAtkRate = a.turnAtkRate + b.turnAtkRate,
            linkHitRate = a.linkHitRate + b.linkHitRate,
			suckBlood = a.suckBlood + b.suckBlood,
			skillLinkRate = a.skillLinkRate + b.skillLinkRate,
			skillImmunityBadEffect = a.skillImmunityBadEffect + b.skillImmunityBadEffect,
            atkPCT = a.atkPCT + b.atkPCT,
            hpPCT = a.hpPCT + b.hpPCT,
            defendPCT = a.defendPCT + b.defendPCT,
            minHurtPCT = a.minHurtPCT + b.minHurtPCT,
            atkSortPCT = a.atkSortPCT + b.atkSortPCT,
        };
    }
}
#endregion

/// <summary>
/// Pairs a stored attribute value with its config row; instances are created only by
/// UserAttr.CheckValid.
/// </summary>
internal class UserAttrOne
{
    public int mValue;
    public UserAttrPro mUserAttrPro;
    public UserAttrOne()
    {

    }
}

/// <summary>
/// Player profile parsed from login packets, plus a lazily filled map of numeric attributes keyed
/// by AttrType.
/// </summary>
public class UserAttr
{
    public string tNickName;
    public int tUserId;
    public int tIsGm;
    public string tTeachNickName;
    public CountryPro mCountryPro;
    public int tIsOpenAutoBattle;
    public int tBattleSpeedLv;
    public int tIsGetPayFirstReward;
    public BanneretPro mBanneretPro = new BanneretPro();
    public int mSrcLv;
    public bool tIsSkipLuckyBox;
    public int tNickNameChangeNum;
    public int tMuscleCd;
    public int tEnergyCd;
    public int tSearchCd;

    /// <summary>
    /// InitBaseUserInfo reads this through the singleton and sends no banneret level-up message
    /// while it is true.
    /// </summary>
    public bool mIsInitLoginInfo = false;

    /// <summary>
    /// An entry appears on the first valid access through CheckValid and starts at 0.
    /// </summary>
    Dictionary<AttrType, UserAttrOne> mUserAttrList = new Dictionary<AttrType, UserAttrOne>();

    public UserAttr()
    {

    }
    /// <summary>
    /// CheckValid logs invalid or unconfigured types, and the value is then dropped.
    /// </summary>
    public void SetAttr(AttrType attrType, int value)
    {
        if(!CheckValid(attrType))
        {
            return;
        }

        mUserAttrList[attrType].mValue = value;
    }

    /// <summary>
    /// Returns -1 for an invalid or unconfigured type; a valid type that was never set reads 0.
    /// </summary>
    public int GetAttr(AttrType attrType)
    {
        if (!CheckValid(attrType))
        {
            return -1;
        }

        return mUserAttrList[attrType].mValue;
    }


    /// <summary>
    /// Drops every entry; later accesses recreate them at 0 with a fresh config lookup.
    /// </summary>
    public void ResetAttr()
    {
        mUserAttrList.Clear();

    }

    /// <summary>
    /// Accepts types strictly between 0 and ATTR_MAX that have a row in mUserAttrProList, and
    /// creates the entry on first use. The entry is stored only after the config lookup succeeds,
    /// so a failed check leaves the map unchanged.
    /// </summary>
    private bool CheckValid(AttrType attrType)
    {
        if ((int)(attrType) >= (int)(AttrType.ATTR_MAX) || (int)attrType <= 0)
        {
            Debuger.LogError("attrtype err attrtype = " + attrType);
            return false;
        }


        if (!mUserAttrList.ContainsKey(attrType))
        {
            UserAttrOne tUserAttrOne = new UserAttrOne(); ;
            Dictionary<AttrType, UserAttrPro> dic = Singleton<UserDataManager>.Instance.downLoadDataManager.mUserAttrProList;
            if (!dic.ContainsKey(attrType))
            {
                Debuger.LogError("CheckValid attrPro not found, attrType = " + attrType);
                return false;
            }

            tUserAttrOne.mUserAttrPro = dic[attrType];

            mUserAttrList[attrType] = tUserAttrOne;
        }

        return true;
    }
    /// <summary>
    /// Reads the login profile in the exact order the packet carries it, so adding, removing or
    /// reordering a read shifts every later field. An unknown country is logged and leaves
    /// mCountryPro unchanged.
    /// </summary>
    public void InitUserInfo(BinaryReader br)
    {
        tNickName = Singleton<PacketManager>.Instance.GetString(br);
        tUserId = br.ReadInt32();
        tIsGm = br.ReadInt32();
        tTeachNickName = Singleton<PacketManager>.Instance.GetString(br);

        CountryTypeEnum countryEnum = (CountryTypeEnum)br.ReadInt32();
        if(Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList.ContainsKey(countryEnum))
        	mCountryPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList[countryEnum];
        else
		    Debuger.LogError("InitUserInfo countryPro not found, countryProId = " + countryEnum);
        
        tIsGetPayFirstReward = br.ReadInt32();
        tIsOpenAutoBattle = br.ReadInt32();
        tBattleSpeedLv = br.ReadInt32();
        // The login count goes to MyAppflyerWrap.SetRegisterEvent. When it is 0 or 1 on the
        // PubGame platform, it also triggers CreateRole with the stored server id.
        int loginSum = br.ReadInt32();
        MyAppflyerWrap.SetRegisterEvent(loginSum);
        Debuger.Log("loginSum" + loginSum);
        // Any value other than 1 reads as false.
        tIsSkipLuckyBox = br.ReadInt32() == 1? true : false;


        if (loginSum <= 1 && GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumPubGame)
        {
            PubGameBridge.Instance.CreateRole(MyPlayerPrefs.GetServerId().ToString());
        }

        // The five-star reward cooldown belongs to another manager but arrives in this packet, so
        // it is written there mid-read.
        Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.tFiveStarGetRewardCd = br.ReadInt32();
        tNickNameChangeNum = br.ReadInt32();
    }

    /// <summary>
    /// Captures the previous banneret id before it is overwritten. A level-up message is sent only
    /// when the new id is larger, the previous id is non-zero, and mIsInitLoginInfo is false; the
    /// id itself serves as the level in this comparison.
    /// </summary>
    public void InitBaseUserInfo(BinaryReader br)
    {
        int tBanneretLv = 0;
        if (mBanneretPro != null)
        {
            tBanneretLv = mBanneretPro.tId;
        }

        int buannertId = br.ReadInt32();
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList.ContainsKey(buannertId))
        {
            mBanneretPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mBanneretProList[buannertId];
            if (buannertId > tBanneretLv && tBanneretLv != 0 && !Singleton<UserDataManager>.Instance.mUserAttr.mIsInitLoginInfo)
            {
                Singleton<PacketManager>.Instance.SendMssgToView(Opcodes.USER_BANNERET_LV_UP, true);
            }
        }
        else
            Debuger.LogError("InitBaseUserInfo BanneretPro not found, id = " + buannertId);
        
        // This field is read whether or not the banneret id was found, which keeps the stream
        // aligned.
        Singleton<UserDataManager>.Instance.mRunesDataManager.tRuneDecomposeType = (CommonColorTypeEnum)br.ReadInt32();
    }

    /// <summary>
    /// Prices the next muscle purchase from the row for buyCount + 1. When that row is missing, it
    /// uses the row for buyCount instead. One of the two rows must exist, because the result is
    /// dereferenced.
    /// </summary>
    public int RecoverMuscleNeedGold()
    {
        int buyCount = GetAttr(AttrType.ATTR_MUSCLE_BUY_NUM);

        NumPricePro tNumPricePro = Singleton<UserDataManager>.Instance.downLoadDataManager.
        GetNumPricePro(NumPriceProTypeEnum.NumPriceProTypeEnumMuscle, buyCount + 1);

        if (tNumPricePro == null)
        {
            tNumPricePro = Singleton<UserDataManager>.Instance.downLoadDataManager.
                GetNumPricePro(NumPriceProTypeEnum.NumPriceProTypeEnumMuscle, buyCount);
        }

        return tNumPricePro.tCostGold;
    }
}

/// <summary>
/// Singleton hub that creates the per-feature data managers in its field initializers; other
/// classes reach them through Singleton&lt;UserDataManager&gt;.Instance.
/// </summary>
public class UserDataManager : Singleton<UserDataManager>
{
    public bool isAnounced = false;
    public RecommendServerManager recommendServerManager = new RecommendServerManager();
    /// <summary>
    /// Fetched from GlobalModule's component when the singleton is built, so that component must
    /// already exist.
    /// </summary>
    public DownLoadDataManger downLoadDataManager = GlobalModule.Instance.GetComponent<DownLoadDataManger>();

    public TroopBattleManager troopDataManager = new TroopBattleManager();
    public HeroDataManager heroDataManager = new HeroDataManager();
    public UserAttr mUserAttr = new UserAttr();

    public FloorDataManager mFloorDataManager = new FloorDataManager();
    public WineDataManager mWineDataManager = new WineDataManager();
    public ArenaDataManager mArenaDataManager = new ArenaDataManager();
    public KitBagDataManager mKitBagDataManager = new KitBagDataManager();
    public ShopDataManager mShopDataManager = new ShopDataManager();
    public RankerDataManager mRankerDataManager = new RankerDataManager();
    
    public HeroTurnDataManager mHeroTurnDataManager = new HeroTurnDataManager();
    public GateDataManager mGateDataManager = new GateDataManager();
    public DailyRefreshManager mDailyRefreshManager = new DailyRefreshManager();
    public EquipTrainDataManager mEquipTrainDataManager = new EquipTrainDataManager();

    public SystemMailManager mSystemMailManager = new SystemMailManager();
    public ChatDataManager mChatDataManager = new ChatDataManager();
    public ItemBoxDataManager mItemBoxDataManager = new ItemBoxDataManager();
    public VipDataManager mVipDataManager = new VipDataManager();
    public PaymentDataManager mPaymentDataManager = new PaymentDataManager();
    public SignInDataManager mSignInDataManager = new SignInDataManager();
    public EliteDataManager mEliteDataManager = new EliteDataManager();
    public PlunderDataManager mPlunderDataManager = new PlunderDataManager();
    public SortDataManager mSortDataManager = new SortDataManager();
    public ActivityDataManager mActivityDataManager = new ActivityDataManager();

    public TaskDataManager mTaskDataManager = new TaskDataManager();
	public RewardDataManager mRewardDataManager = new RewardDataManager();
    public MailDataManager mMailDataManager = new MailDataManager();
    public SecretShopManager mSecretShopManager = new SecretShopManager();
    public GuideDataManager mGuideDataManager = new GuideDataManager();
    public StarSoulDataManager mStarSoulDataManager = new StarSoulDataManager();
    public SetDataManager mSetDataManager = new SetDataManager();

    public PrestigeShopManager mPrestigeShopManager = new PrestigeShopManager();
    public OnlineRewardDataManager mOnlineRewardDataManager = new OnlineRewardDataManager();
    public NewRewardDataManager mNewRewardDataManager = new NewRewardDataManager();

    public PayOneRewardDataManager mPayOneRewardDataManager = new PayOneRewardDataManager();

    public MonthCardDataManager mMonthCardDataManager = new MonthCardDataManager();

    public GoldExchangeDataManager mGoldExchangeDataManager = new GoldExchangeDataManager();

    public LuckyBoxDataManager mLuckyBoxDataManager = new LuckyBoxDataManager();

    public IllustrationsDataManager mIllustrationsDataManager = new IllustrationsDataManager();

    public FeatureEnterDataManager mFeatureEnterDataManager = new FeatureEnterDataManager();
	public LeagueDataManager mLeagueDataManager = new LeagueDataManager();
	public RunesDataManager mRunesDataManager = new RunesDataManager();
	public ChipExchangeDataManager mChipExchangeDataManager = new ChipExchangeDataManager();
	public LeagueTaskDataManager mLeagueTaskDataManager = new LeagueTaskDataManager();

    public LeagueWarDataManager mLeagueWarDataManager = new LeagueWarDataManager();
    public TeamBattleDataManager mTeamBattleDataManager = new TeamBattleDataManager();
    public FiveStarRewardDataManager mFiveStarRewardDataManager = new FiveStarRewardDataManager();
    public ChipPlunderDataManager mChipPlunderDataManager = new ChipPlunderDataManager();
    public DailyDiscountDataManager mDailyDiscountDataManager = new DailyDiscountDataManager();
    public GoodsExchangeDataManager mGoodsExchangeDataManager = new GoodsExchangeDataManager();
    public MagicDataManager mMagicDataManager = new MagicDataManager();
	public PracticeDataManager mPracticeDataManager = new PracticeDataManager();
    public FriendChipDataManager mFriendChipDataManager = new FriendChipDataManager();
    public TaskActivityDataManager mTaskActivityDataManager = new TaskActivityDataManager();
    public LoginDataManager mLoginDataManager = new LoginDataManager();
    public FairArenaDataManager mFairArenaDataManager = new FairArenaDataManager();
    public FairShopDataManager mFairShopDataManager = new FairShopDataManager();


    protected UserDataManager()
    {
    }

    /// <summary>
    /// Resets only the chat, item box and activity selection state; the other managers keep their
    /// data.
    /// </summary>
    public void Reset()
    {
        mChatDataManager.Reset();
        mItemBoxDataManager.Reset();
        mActivityDataManager.ResetEneterSelect();
    }

    /// <summary>
    /// Shortens a count with a localized unit label, truncating by integer division. 9999 stays
    /// "9999"; 25000 gives "2" plus the ten-thousand label; 3500000 gives "3" plus the million
    /// label; 12000000 gives "1" plus the ten-million label; 250000000 gives "2" plus the
    /// hundred-million label. Negative counts take the first branch unchanged.
    /// </summary>
    public static string GetCountString(int count)
    {
        if (count < 10000)
            return count.ToString();
        if (count < 1000000)
            return (count / 10000) + LabelDescManager.GetStr("UserDataManager_GetCountString_TenThousand");
        if (count < 10000000)
            return (count / 1000000) + LabelDescManager.GetStr("UserDataManager_GetCountString_Million");
        if (count < 100000000)
            return (count / 10000000) + LabelDescManager.GetStr("UserDataManager_GetCountString_TenMillion");
        return (count / 100000000) + LabelDescManager.GetStr("UserDataManager_GetCountString_HundredMillion");
    }
}

public class VipDataManager
{
	public VipDataManager()
	{
	}

    /// <summary>
    /// Copies the config's VIP rows into a new list in the dictionary's enumeration order.
    /// </summary>
    public List<VipLvPro> GetVipLvPro()
    {
        List<VipLvPro> tList = new List<VipLvPro>();
        Dictionary<int, VipLvPro> tDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList;
        foreach (var value in tDic.Values)
        {
            tList.Add(value);
        }
        return tList;
    }

    //下一级的VIP礼包，还差多少金币
    public int GetNextLvNeedGold()
    {
        // Gold still to pay for the next VIP level, clamped at 0. For example, 5000 needed and
        // 4200 paid gives 800, and paying more than needed gives 0.
        int needGold = GetNextLvSumGold() - GetPayGold();
        if (needGold < 0)
            needGold = 0;
        return needGold;
    }

    //下一级VIP礼包总需多少金币
    public int GetNextLvSumGold()
    {
        // Uses the next level's row when it exists and otherwise the current level's. It returns 0
        // when neither row exists.
        VipLvPro tVipLvPro = null;
        int tNextLv = GetVipLv() + 1;
        if(!Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList.ContainsKey(tNextLv))
        {
            tNextLv = GetVipLv();
        }

        if(!Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList.ContainsKey(tNextLv))
        {
            return 0;
        }

        tVipLvPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mVipLvProList[tNextLv];
        return tVipLvPro.tNeedGold;
    }

    /// <summary>
    /// Both getters go through UserAttr.GetAttr, so they return -1 when the attribute type is out
    /// of range or unconfigured.
    /// </summary>
    public int GetVipLv()
    {
        return Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV);
    }

    public int GetPayGold()
    {
        return Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_GOLD);
    }
}

/// <summary>
/// One seat of the wine refresh list, with its int flags stored as received.
/// </summary>
public class WineRefresh
{
    public int tSeatId;
    public int tHeroProId;
    public int tIsSelect;
    public int tIsBuy;
    public int tIsOpen;
}

public class WineBuyMsg
{
    public int mSeatId;
}

/// <summary>
/// Seat list keyed by seat id. InitWineRefreshList rebuilds it in full, and InitWineBuyMsg and
/// ChangeSelectHero update single seats.
/// </summary>
public class WineDataManager
{
    public Dictionary<int, WineRefresh> mWineRefreshList = new Dictionary<int, WineRefresh>();
    public int tWineRefreshCd;
    public WineBuyMsg mWineBuyMsg = new WineBuyMsg();


    public WineDataManager()
    {

    }

    /// <summary>
    /// Passes the stored cooldown value to TimeManager.GetFitureSyn and returns its result.
    /// </summary>
    public int GetWineCdDownDown()
    {
        return TimeManager.GetFitureSyn(tWineRefreshCd);
    }

    /// <summary>
    /// Marks the bought seat. The seat id must already be present from an earlier
    /// InitWineRefreshList, because the dictionary indexer throws KeyNotFoundException for a
    /// missing key.
    /// </summary>
    public void InitWineBuyMsg(BinaryReader br)
    {
        mWineBuyMsg.mSeatId = br.ReadInt32();
        mWineRefreshList[mWineBuyMsg.mSeatId].tIsBuy = 1;
    }

    /// <summary>
    /// Replaces the list with data read in this order: a count, then five ints per seat, then the
    /// cooldown. A repeated seat id keeps its last record.
    /// </summary>
    public void InitWineRefreshList(BinaryReader br)
    {
        mWineRefreshList.Clear();

        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            WineRefresh tWineRefresh = new WineRefresh();
            tWineRefresh.tSeatId = br.ReadInt32();
            tWineRefresh.tHeroProId = br.ReadInt32();
            tWineRefresh.tIsSelect = br.ReadInt32();
            tWineRefresh.tIsBuy = br.ReadInt32();
            tWineRefresh.tIsOpen = br.ReadInt32();

            mWineRefreshList[tWineRefresh.tSeatId] = tWineRefresh;
        }

        tWineRefreshCd = br.ReadInt32();
    }

    /// <summary>
    /// Updates only the selection flag; an unknown seat is logged and nothing changes.
    /// </summary>
    public void ChangeSelectHero(BinaryReader br)
    {
        int seatId = br.ReadInt32();
        int isSelect = br.ReadInt32();
        if(mWineRefreshList.ContainsKey(seatId))
        {
            mWineRefreshList[seatId].tIsSelect = isSelect;
        }
        else
        {
            Debuger.LogError("ChangeSelectHero seatid err ,seatId = " + seatId);
        }
    }
}

/// <summary>
/// Masks words loaded from Table/ShieldWord. Words are bucketed by first character, so each text
/// position tries only the words that could start there.
/// </summary>
public class WordsShielding : Singleton<WordsShielding>
{
    public Dictionary<char, List<string>> dicList;

    WordsShielding()
	{
		// The asset must exist under Resources/Table, since the load result is dereferenced.
		TextAsset tTextAsset = Resources.Load("Table/ShieldWord") as TextAsset;
        InitDic(tTextAsset.text);
    }

    /// <summary>
    /// Scans left to right. At each position it tries the words in that character's bucket, longest
    /// first, and replaces the first match with the same number of asterisks before resuming after
    /// it. Example: with "ab" and "abc" listed, "abcd" becomes "***d", not "**cd". Unmatched
    /// characters are copied unchanged.
    /// </summary>
    public string Shield(string text)
    {
        StringBuilder buff = new StringBuilder(text.Length);
        int len = text.Length;
        for (int i = 0; i < len; i++)
        {
            char c = text[i];
            if (dicList.ContainsKey(c))
            {
                int isFound = 0;
                //测列表长度排序 保证先替换长的
				dicList[c].Sort((string a, string b) =>
				{
					return b.Length.CompareTo(a.Length);
				});
                // The in-place longest-first sort above lets the break below keep the longest word
                // that matches here.
                foreach (string s in dicList[c])
                {
                    if (s.Length + i <= len)
                    {
                        string tem = text.Substring(i, s.Length);
                        if (tem == s)
                        {
                            isFound = 1;
                            buff.Append(GetString(tem));

                            // Minus one because the loop's i++ then lands on the first character
                            // after the match.
                            i = i + s.Length - 1;
                            break;
                        }
                    }
                }
                if (isFound == 0)
                {
                    buff.Append(c);
                }
            }
            else
            {
                buff.Append(c);
            }
        }
        return buff.ToString();
    }

    /// <summary>
    /// Reports whether the text contains any listed word, using the same longest-first scan as
    /// Shield. It returns true at the first match and false for empty text or no match, and it also
    /// re-sorts every bucket it touches.
    /// </summary>
    public bool ShieldContent(string text)
    {
        StringBuilder buff = new StringBuilder(text.Length);
        int len = text.Length;
        for (int i = 0; i < len; i++)
        {
            char c = text[i];
            if (dicList.ContainsKey(c))
            {
                int isFound = 0;
                //测列表长度排序 保证先替换长的
				dicList[c].Sort((string a, string b) =>
				{
					return b.Length.CompareTo(a.Length);
				});
                foreach (string s in dicList[c])
                {
                    if (s.Length + i <= len)
                    {
                        string temStr = text.Substring(i, s.Length);
                        if (temStr == s)
                        {
                            isFound = 1;
                            buff.Append(GetString(temStr));
                            i = i + s.Length - 1;
                            return true;
                        }
                    }
                }
                if (isFound == 0)
                {
                    buff.Append(c);
                }
            }
            else
            {
                buff.Append(c);
            }
        }
        return false;
    }

    /// <summary>
    /// Builds the buckets from newline-separated words. Trim also removes the trailing carriage
    /// return left by CRLF files, and duplicate lines are stored twice.
    /// </summary>
    public void InitDic(string dic)
    {
        dicList = new Dictionary<char, List<string>>();
        string s = dic;
        string[] words = s.Split('\n');
        foreach (string w in words)
        {
            // The key is the raw first character before trimming, and blank lines are skipped.
            if (w.Trim().Length == 0)
                continue;
            char tem = w[0];
            if (dicList.ContainsKey(tem))
            {
                dicList[tem].Add(w.Trim());
            }
            else
            {
                List<string> l = new List<string>();
                l.Add(w.Trim());
                dicList.Add(tem, l);
            }
        }
    }
    /// <summary>
    /// Returns one asterisk per character, so "abc" gives "***" and an empty value gives an empty
    /// string.
    /// </summary>
    private static string GetString(string value)
    {
        string res = string.Empty;
        for (int i = 0; i < value.Length; i++)
        {
            res += "*";
        }


        return res;
    }
}
