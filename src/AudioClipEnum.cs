/// <summary>
/// Repeat 声音类型
/// </summary>
public enum AudioClipEnum
{
    /// <summary>
    /// Values are grouped in blocks (1000s common UI, 2000s music, 4000s battle) with gaps, so not
    /// every integer between AUDIO_BASE and AUDIO_MAX is a defined member.
    /// </summary>
    AUDIO_BASE = 0,

    //Common   
    COMMON_CRAFT_SUCCESS = 1000,   // 打造成功
    COMMON_HERO_LVLUP = 1001,   //英雄等级提升
    COMMON_HERO_UPGRADE = 1002,   //将领升阶
    COMMON_ADD_QUEUE = 1003,   //添加队列
    COMMON_ALERT = 1004,   // 警告
    COMMON_BACK = 1005,   // 背包
    COMMON_CLICK_FEEDBACK = 1007,   //有反馈的点击
    COMMON_COIN_CHANGE = 1008,   // 铜钱数字变化1S
    COMMON_EQUIP_SUCCESS = 1010,   //装备成功
    COMMON_SHOP_REFRESH_SUCCESS = 1011,   //商店刷新成功
    COMMON_CLOSE_POPUP_WINDOW = 1015,   //关闭弹窗界面
    COMMON_POPUP_SMALL = 1016,   //弹出小弹窗
    COMMON_POPUP_WINDOW = 1017,   //弹出大弹窗
    COMMON_REMOVE_QUEUE = 1018,          // 去除队列 

    SKILL_UNLOCK_SUCCESS = 1019, //解锁技能
    SKILL_UPGRADE_2 = 1020, //强化技能
    SKILL_UPGRADE_FAIL = 1021,    // 升级失败
    MAP_CHANGE_CHAPTER = 1022, // 切换章节
    SKILL_UPGRADE_3 = 1023,
    GETHERO_HANHUA = 1024,    // 获得将领
    REWARD_RESOURSE = 1026, //领取资源模块
    GET_ONE_RESOURSE = 1025, // 获得单个道具 粮食 树脂 铁矿经验 等
    /// <summary>
    /// The 2000 block holds looping background music rather than one-shot effects.
    /// </summary>
    BATTLE_BGM_ARENA = 2000,  // 战役BGm 竞技场BGM
    BATTLE_BGM_CRUSADE = 2001,  // 战役BGm 征伐BGM
    BATTLE_BGM = 2002,  // 战役BGm 冒险BGM
    BATTLE_BGM_2 = 2003,  // 副本BGM -- 北伐战役 完整BGM
    
    KAISHI_MUUSIC = 2004,   //游戏开始界面的音乐

    // Battle
    GONG_G = 4000,   //弓射击
    GONG_GBAOJI = 4001,   // 弓箭暴击
    QI_G = 4002,   //骑兵射击 
    QI_GBAOJI = 4003,   //骑兵暴击
    NV_DEATH = 4004,   //女将阵亡
    NAN_DEATH = 4005,   //男将阵亡
    BU_G = 4006,   //布射击 燕云十八骑之 突骑(后期的攻击和前期的攻击有区别但是不大,一个是金色盾射击一个是系统射击)  包括 扮的准备攻击 - - 游戏开始攻击
    BU_GBAOJI = 4007,   //布暴击 
    BATTLE_LOSE = 4008,  //战斗失败
    BATTLE_WIN = 4009,   //战斗胜利
    /// <summary>
    /// BATTLE_BEGIN_CLICK and BATTLE_BEGIN share 4010, so casting 4010 back or calling ToString
    /// yields only one of the two names; both play the same clip.
    /// </summary>
    BATTLE_BEGIN_CLICK = 4010,   //开始战斗 音源点击Type 1 Sound方法的音源
    BATTLE_BEGIN = 4010,   //开始战斗 
    BATTLE_FURY_FULL = 4011, //怒气满 这个音有点长 有点来的快 效果稍微短截一点
    /// <summary>
    /// The two chain sounds are keyed by attack count: 2 or more plays LIANSUO01, 3 or more plays
    /// LIANSUO02.
    /// </summary>
    LIANSUO01 = 4012,  //连锁攻击音效 当出手数大于等于2 播放
    LIANSUO02 = 4013, //连锁攻击音效 当出手数大于等于3 播放
    MAP_STAGE_DETAIL = 4014,

    /// <summary>
    /// One past the highest member (4014), usable as an exclusive upper bound.
    /// </summary>
    AUDIO_MAX = 4015,
}
