/// <summary>
/// What a battle buff changes. The SkillAdditionDescPro table is keyed by these numbers (its first
/// column), so a row's id must match the member here.
/// </summary>
public enum AdditionType
{
    //攻击
    AddAtk = 1,
    //防御
    AddDefend = 2,
    //眩晕
    AddDizzy = 3,
    //免疫技能攻击
    AddSkillDefend = 4,
    //技能暴击率
    AddSkillCritRate = 5,
    //必杀连击率
    AddSkillLinkRate = 6,
    //闪避率
    AddAvoidRate = 7,
    //暴击率
    AddCritRate = 8,
    //先手值
    AddOrderSort = 9,
    //格挡率
    AddBlockRate = 10,
    //反击
    AddturnAtkRate = 11,
    //命中率
    AddHitRate = 12,
    //免疫普通攻击
    AddNormalAtk = 13,
    //护盾
    AddProtect = 14,
}
