/// <summary>
/// Declares a callback that takes an Opcodes protocol ID, alongside fixed battle animation
/// durations and the numeric ID enums for battle value and battle timing entries.
/// </summary>
public delegate void EventPopViewHandler ( Opcodes protocolID);


/// <summary>
/// The skill background note counts 0.5 as half a second, so these durations read as seconds.
/// </summary>
public static class FightTimeDefine
{
    public const float HeroComeOutWaitTime = 0.5f;//武将出场时间
    public const float HeroMoveToTime = 1f;//武将移动位置时间
    public const float HeroFightingTime = 0.5f;//武将战斗时间
    public const float HeroMoveBackTime = 1f;//武将棋盘格
    public const float SkillBackgroundWaitTime = 0.5f;//技能ICON时间 技能边框到0.5秒背景出现
    public const float SkillNameShowWaitTime = 1f;//技能武将技能名出场时间
    public const float SkillShowTime = 3f; //技能出场显示的时间，通用的
    public const float BeAttackedTime = 0.5f;//被攻击武将抖动时间
}

/// <summary>
/// These values are IDs, not amounts: 20001 is the HP multiple entry, and 30000 to 30002 are the
/// three speed stages.
/// </summary>
public enum FightingValuePowerEnum
{
    FIGHTING_HPMULTIPLE = 20001,//血量的倍数
    FIGHTING_SPEEDONE = 30000,//三段速度中的第一段
    FIGHTING_SPEEDTWO = 30001,//三段速度中的第二段
    FIGHTING_SPEEDTHREE = 30002,//三段速度中的第三段
}

/// <summary>
/// Codes 1001 to 1008 match the FightTimeDefine constants in the same order, and 2001 to 2005 are
/// the combo steps.
/// </summary>
public enum FightingTimeTypeEnum
{
    FIGHTING_TIME_BASE = 0,
    HERO_COMEOUT_WAITTIME = 1001,//武将出场时间
    HERO_MOVETO_TIME = 1002,        //战斗移动时间
    HERO_FIGHTING_TIME = 1003, //个人战斗时间
    HERO_MOVE_BACK_TIME = 1004,//战斗移动返回时间
    SKILL_BACKGROUND_WAIT_TIME = 1005,//技能icon特效时间
    SKILL_NAME_SHOW_WAIT_TIME = 1006,//技能武将技能名出场时间
    SKILL_SHOW_TIME = 1007, //技能出场显示的时间，通用的
    BE_ATTACKED_TIME = 1008,//被攻击人抖动时间


    SKILL_LINK_BACKGROUD_COMEOUT_TIME = 2001, // 连击背景出现时间
    SKILL_LINK_HERO_COMEOUT_TIME = 2002,  //连击武将出现时间
    SKILL_LINK_FIRST_COMEOUT_TIME = 2003,  //连击武将出现后显示第一击文本t time
    SKILL_LINK_LOCK_COMEOUT_TIME = 2004,     //连击武将出现后2次攻击骨骼连线的出现
    SKILL_LINK_SECOUND_COMEOUT_TIME = 2005,   //连击锁骨出现后第二次攻击文本提示出现

    SKILL_SHEN_YONG_TU_JI_DELAY_TIME = 3001,//神勇突击技能时间

    SKILL_SHAKETIME = 10001,//震动服务器的标示

    /// <summary>
    /// This is one above the largest member, 10001, so every code lies between FIGHTING_TIME_BASE
    /// and this value.
    /// </summary>
    FIGHTING_TIME_MAX = 10002,
}
