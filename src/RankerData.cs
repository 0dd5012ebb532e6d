/*
 * Holds one owned ranker's table id, its attack, HP and defence talent levels, and its ranker
 * table row. Each stat is the row's base value scaled by 0.001 plus the talent bonus for the
 * current level. GetRankerTelentPro finds that bonus by reading the downloaded talent table by
 * skill type and by level plus an optional offset. mRankerPro must be assigned before Atk, Hp or
 * Defend is read.
 */
using System.Collections.Generic;

/// <summary>
///  玩家的名将数据
/// </summary>
public class RankerData {
    public int tRankProId;
    public int tAtkLv;
    public int tHpLv;
    public int tDefendLv;
    public RankerPro mRankerPro;

    public RankerData()
    { }
    /// <summary>
    /// 获得名将技能的值
    /// </summary>
    public float GetRankerValueByType(RankerSkillTypeEnum skillEnum)
    {
        // Routes a skill type to the matching total stat property; other types log an error and
        // give 0.
        switch (skillEnum)
        {
            case RankerSkillTypeEnum.INC_ATK:
                {
                    return Atk;
                }
            case RankerSkillTypeEnum.INC_DENFED:
                {
                    return Defend;
                }
            case RankerSkillTypeEnum.INC_HP:
                {
                    return Hp;
                }
            default:
                {
                    Debuger.LogError("GetRankerValueByType skillEnum not found, skillEnum = " + skillEnum);
                    return 0;
                }
        }
    }

    /// <summary>
    /// 攻击力
    /// </summary>
    public float Atk
    {
        get
        {
            // Example: a base tAtk of 2000 and a talent tIncValue of 500 give 2.0 + 0.5 = 2.5.
            return GetIncAtk() + mRankerPro.tAtk * 0.001f;
        }
    }
    /// <summary>
    /// 血量加成
    /// </summary>
    /// <returns></returns>
    public float GetIncHp()
    {
        // Talent values are stored scaled by 1000, so they are divided back here; when there is no
        // row for the current level, no bonus is added.
        RankerTelentPro tempPro = GetRankerTelentPro(RankerSkillTypeEnum.INC_HP);
        if (tempPro == null)
        {
            return 0;
        }
        else
        {
            return tempPro.tIncValue / 1000f;
        }
    }
    /// <summary>
    /// 攻击力加成
    /// </summary>
    /// <returns></returns>
    public float GetIncAtk()
    {
        RankerTelentPro tempPro = GetRankerTelentPro(RankerSkillTypeEnum.INC_ATK);
        if (tempPro == null)
        {
            return 0;
        }
        else
        {
            return tempPro.tIncValue / 1000f;
        }
    }
    /// <summary>
    /// 获得加成
    /// </summary>
    /// <returns></returns>
    public float GetIncValue(RankerSkillTypeEnum type)
    {
        RankerTelentPro tempPro = GetRankerTelentPro(type);
        if (tempPro == null)
        {
            return 0;
        }
        else
        {
            // Unlike the other bonus getters, this returns the raw table value without dividing by
            // 1000.
            return tempPro.tIncValue;
        }
    }
    /// <summary>
    /// 获得所有伤害类型加成
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public float GetIncValueIndex(RankerSkillTypeEnum type, int index)
    {
        // index is a level offset: 0 reads the current level's row and 1 the next.
        RankerTelentPro tempPro = GetRankerTelentPro(type, index);
        if (tempPro == null)
        {
            return 0;
        }
        else
        {
            return tempPro.tIncValue / 1000f;
        }
    }
    /// <summary>
    /// 防御力加成
    /// </summary>
    /// <returns></returns>
    public float GetIncDefend()
    {
        RankerTelentPro tempPro = GetRankerTelentPro(RankerSkillTypeEnum.INC_DENFED);
        if (tempPro == null)
        {
            return 0;
        }
        else
        {
            return tempPro.tIncValue / 1000f;
        }
    }

    /// <summary>
    /// 获得下一级的攻击力加成
    /// </summary>
    /// <returns></returns>
    public float GetNextLvIncAtk()
    {
        // Offset 1 reads the next level's row, so this gives 0 when no row exists for that level.
        RankerTelentPro tempPro = GetRankerTelentPro(RankerSkillTypeEnum.INC_ATK, 1);
        if (tempPro == null)
        {
            return 0;
        }
        else
        {
            return tempPro.tIncValue / 1000f;
        }
    }
    /// <summary>
    /// 获得下一级的血量加成
    /// </summary>
    /// <returns></returns>
    public float GetNextLvIncHp()
    {
        RankerTelentPro tempPro = GetRankerTelentPro(RankerSkillTypeEnum.INC_HP, 1);
        if (tempPro == null)
        {
            return 0;
        }
        else
        {
            return tempPro.tIncValue / 1000f;
        }
    }
    /// <summary>
    /// 获得下一级防御力加成
    /// </summary>
    /// <returns></returns>
    public float GetNextLvIncDefend()
    {
        RankerTelentPro tempPro = GetRankerTelentPro(RankerSkillTypeEnum.INC_DENFED, 1);
        if (tempPro == null)
        {
            return 0;
        }
        else
        {
            return tempPro.tIncValue / 1000f;
        }
    }

    /// <summary>
    /// 通过名将类型与等级名将创建的tRankerTelentPro
    /// </summary>
    public RankerTelentPro GetRankerTelentPro(RankerSkillTypeEnum rst, int lvInc = 0)
    {
        // The row's level is the stored talent level plus lvInc, so tAtkLv 3 with lvInc 1 reads
        // level 4. Callers treat a null result as no row for that level, and skill types other
        // than these three give null.
        Dictionary<RankerSkillTypeEnum, RankerTelentProListByType> tDic = UserDataManager.Instance.downLoadDataManager.mRankerTelentProList;
        switch (rst)
        {
            case RankerSkillTypeEnum.INC_ATK:
                {
                    return tDic[RankerSkillTypeEnum.INC_ATK].GetRankerTelentPro(tAtkLv + lvInc);
                }
            case RankerSkillTypeEnum.INC_HP:
                {
                    return tDic[RankerSkillTypeEnum.INC_HP].GetRankerTelentPro(tHpLv + lvInc);
                }
            case RankerSkillTypeEnum.INC_DENFED:
                {
                    return tDic[RankerSkillTypeEnum.INC_DENFED].GetRankerTelentPro(tDefendLv + lvInc);
                }
            default:
                {
                    break;
                }
        }
        return null;
    }

    /// <summary>
    /// 生命值
    /// </summary>
    public float Hp
    {
        get
        {
            // Hp and Defend follow the same rule as Atk: the scaled base value plus the current
            // talent bonus.
            return GetIncHp() + mRankerPro.tHp * 0.001f;
        }
    }
    /// <summary>
    /// 防守
    /// </summary>
    public float Defend
    {
        get
        {
            return GetIncDefend() + mRankerPro.tDefend * 0.001f;
        }
    }
}
