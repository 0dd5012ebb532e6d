/// <summary>
/// 支付优惠礼包status
/// </summary>
public enum PayFirstStatusEnum
{
    /// <summary>
    /// 未充值
    /// </summary>
    PAY_FIRST_STATUS_NOT_PAY = 0, 
    /// <summary>
    /// 已充值，未领取奖励
    /// </summary>
    PAY_FIRST_STATUS_HAS_PAY_NOT_REWARD = 1,
    /// <summary>
    /// 已领取奖励
    /// </summary>
    PAY_FIRST_STATUS_HAS_GET_REWARD = 2
};

/// <summary>
/// 充值类型(月卡ID)
/// </summary>
public enum PaymentProIdEnum
{
    /// <summary>
    /// This is a single product id that identifies the month card, not a full list of payment
    /// types.
    /// </summary>
    PaymentProIdEnumMonthCard = 7
};

/// <summary>
/// 平台选择枚举
/// </summary>
public enum PlatEnum
{
	/// <summary>
	/// These values are fixed integers that identify a distribution channel. Do not renumber them,
	/// because stored or exchanged values would then map to another channel.
	/// </summary>
	PlatEnumBase = 0,            //正常平台
    PlatEnumMi = 1,              //小米
	PlatEnumIOS91 = 2,           //IOS 91
    PlatEnumBDY = 3,             //百度云（单游）
    PlatEnumUC = 4,              //UC
	PlatWdj = 5,                 //豌豆荚
	PlatEnumTbt = 6,             //天翼
	PlatEnumKaiying = 7,         //凯英
	PlatEnumIOSAppStore = 8,     //Appstore
	PlatEnumPP = 9,              //PP
	PlatEnumTStore = 10,         //Tstore
	PlatEnum1SDK = 11,           //1号店
	PlatEnumTorreTor = 12,       //冷静川
	PlatEnumHGGooglePlay = 13,   //hg googleplay
	PlatEnumXy = 14,             //易接PP助手 xy;25phb
    PlatEnumQihoo360 = 15,       //Qihoo 360 android
    PlatEnumPubGame = 16,       //PubGame 发行渠道，分android和ios
    PlatEnumHGIOS = 17,          //hg ios
    PlatEnumOppo = 18,          //Oppo
    PlatEnumPelranex = 19,      //Pelranex
    PlatEnumBJ = 20,            //BJ
    /// <summary>
    /// This is an upper bound, one past the last channel. Add new channels below it and raise it to
    /// match.
    /// </summary>
    PlatEnumMax = 22,
};
/// <summary>
/// 平台枚举
/// </summary>
public enum PlatTorreTorSubEnum
{
    /// <summary>
    /// Members that exist in both this enum and PlatEnum share the same numbers. PlatEnumIOS91 is
    /// the exception: it appears here only as Plat91 = 2. The values 8, 11 and 12 are not defined
    /// here, so casting a PlatEnum of those values yields an unnamed value.
    /// </summary>
    PlatBase = 0,          //正常平台
    PlatMi = 1,            //小米
    Plat91 = 2,            //91
    PlatBDY = 3,           //百度云
    PlatUC = 4,            //UC
    PlatWanDouJia = 5,     //豌豆荚
    PlatTbt = 6,           //天翼平台
    PlatKaiYing = 7,		  //凯英平台
    PlatEnumPP = 9,         //PP
    PlatEnumTStore = 10,    //Tstore
    PlatEnumHGGooglePlay = 13, //hg googleplay
    PlatEnumXy = 14,            //易接PP助手 xy;25phb
    PlatEnumQihoo360 = 15,       //Qihoo 360 android
    PlatEnumPubGame = 16,        //PubGame
    PlatEnumHGIOS = 17,        //hg ios
    PlatEnumOppo = 18,             //Oppo
    PlatTorreTorSubEnumQF = 21,    //QF
    /// <summary>
    /// This bound is kept equal to PlatEnum.PlatEnumMax. Raise both together.
    /// </summary>
    PlatMax = 22,
};

/// <summary>
/// 需要显示的UI界面
/// </summary>
public enum PopViewEnum  
{
    /// <summary>
    /// None = 0 is the default value of an unset PopViewEnum field. It is the only value that names
    /// no screen.
    /// </summary>
    None = 0, 
    /// <summary>
    /// 游戏的“重试/退出”界面
    /// </summary>
    Ini_WindowTips = 1,  
    /// <summary>
    /// 登陆/注册
    /// </summary>
    Login_LoginPop = 2,  
    /// <summary>
    /// There is no doc comment from here to 108, but each value still names one screen. Most of
    /// them have a matching constant in PopViewPath.
    /// </summary>
    Login_RegisterPop = 3,  
    /// <summary>
    /// 主界面的Panel
    /// </summary>
    Lobby_MallPanel = 4,  
    Lobby_SelectLevelPop = 5,  
    Lobby_ArenaPop = 6,  
    Lobby_BuildingInfoPop = 7,  
    Lobby_EnsureUpgradePop = 8,  
    Lobby_SelectHeroPop = 9,  
    Lobby_WinePanel = 10,  
    Lobby_KitbagPop = 11,  
    Lobby_BarrackPanel = 12,  
    /// <summary>
    /// 建造Panel
    /// </summary>
    Lobby_CreateBuildingPop = 13,  
    Lobby_HeroEvolve = 14,  
    Lobby_HeroLevelUp = 15,  
    Lobby_EquipLevelUp = 16,  
    Lobby_HeroPop = 17,  
    Lobby_NineTroopPop = 18,  
    Lobby_HeroSkill = 19,  
    Lobby_EnsureFightingPop = 20,  
    Lobby_MailBoxPanel = 21,  
    Lobby_SellPop = 22,  
    Lobby_VipPanel = 23,  
    Lobby_RegisterPanel = 24,  
    Lobby_ChatWindowPanel = 25,  
    Lobby_SellHeroPop = 26,  
    Lobby_NewHeroCompose = 27,
    Lobby_LuckyBoxPanel = 28,
    Lobby_EnsureSpeedUp = 29,
    /// <summary>
    /// The "WinOfLose" spelling matches the prefab name in PopViewPath.Fighting_WinOrLose, so do
    /// not correct it on one side only.
    /// </summary>
    Fighting_WinOfLosePanel = 30,
    Lobby_PlunderPop = 31,  
    Lobby_RankingPanel = 32,  
    Lobby_PlotPanel = 33,  
    Fighting_LeadTalkPop = 34,  
    Lobby_SetupPanel = 35,  
    Lobby_MissionPanel = 36,  
    Lobby_InvitePanel = 37,  
    Lobby_ShowHeroSkill = 38,  
    Lobby_RemoveBuildingPop = 39,  
    Lobby_BuyEnsurePanel = 40,  
    Lobby_HeroEvolveSuccess = 41, 
    Lobby_EquipEvolveSuccess = 42, 
    Lobby_GetHeroPop = 43,  
    Lobby_StorePanel = 44,  
    Lobby_CommonBackground = 45,  
    Lobby_ShowChipPop = 46,
    Lobby_PromotionPop = 47,  
    Lobby_RechargePanel = 48,  
    Lobby_NoviceLeadPop = 49,  
    Lobby_BanLvUpPanel = 50, 
    Lobby_LvUpPanel = 51, 
    Lobby_GemCompose = 52, 
    Lobby_SweepResultPanel = 53, 
    Ini_ItemInfoPanel = 54, 
    Lobby_StarSoulPanel = 55, 
    Lobby_NewSkillChange = 56, 
    Lobby_NewSkillSelectHero = 57, 
    Lobby_EquipShow = 58, 
    Lobby_LevelUpPanel = 59, 
    StarComposeSuccess = 60, 
    Lobby_UsePop = 61,
    OnlineRewardPanel = 62,
    Lobby_GoldPointPanel = 63,
    ChipSelectHero = 64,
    Lobby_ChipUpPanel = 65,
    Lobby_ChipNum = 66,
	Lobby_Illustrations = 67,
    Lobby_ArenaInPanel = 68,
    Lobby_MutiFightingInPanel = 69,
    Lobby_GateInPanel = 70,
    Lobby_GatePanel = 71,
    /// <summary>
    /// 主界面公会
    /// </summary>
    Lobby_GuildManager = 72,
    Lobby_GuildIn = 73,
    Lobby_GuildCreatePanel = 74,
    Lobby_Destiny = 75,
    Lobby_RobPanel = 76,
    Lobby_RobingPanel = 77,
    Lobby_MagicPanel = 78,
    Lobby_MagicBagPanel = 79,
    Lobby_MagicStrengthenPanel = 80,
    Lobby_RewardShow = 81,

    /// <summary>
    /// New screens are appended with the next number. Existing numbers must not shift, because they
    /// identify screens by value.
    /// </summary>
    Lobby_SelectPracticeLevelPanel = 82,
    Lobby_PracticeTowerPanel = 83,
    Lobby_MagicGoodsPanel = 84,
    Lobby_RankOfTower = 85,
    Lobby_BoxReward = 86,
    Lobby_PracticeStore = 87,
    Lobby_MagicGodSelectPanel = 88,
    Lobby_GodWeaponSelectEquipPanel = 89,
    Lobby_GodWeaponBreakPanel = 90,
    Lobby_GodWeaponDetailsPanel = 91,
    Lobby_GodWeaponForfingPanel = 92,
    Lobby_PracticeSweepPanel = 93,
    Lobby_InstructionBookPanel = 94,
    Lobby_ItemPathPanel = 95,
    /// <summary>
    /// This is the last screen id and there is no Max sentinel. Code that sizes tables from this
    /// enum has to use this value.
    /// </summary>
    Fighting_EnsureQuitPanel = 96
};

/// <summary>
/// Opposite pairs sit on adjacent values: 1/2, 3/4, 5/6 and 7/8. None = 0 means no animation.
/// </summary>
public enum PopViewInOutAnim
{
    /// <summary>
    /// This is the default value of an unset field.
    /// </summary>
    None = 0, 
    UpToDown = 1,
    DownToUp = 2,
    LeftToRight = 3,
    RightToLeft = 4,
    FadeIn = 5, 
    FadeOut = 6, 
    ZoomIn = 7, 
    ZoomOut = 8 
};

/// <summary>
/// 界面路径
/// </summary>
public static class PopViewPath
{
    /// <summary>
    /// Each value is a path relative to a resources root, with no leading or trailing slash. It is
    /// meant to be joined after a folder prefix such as ResourcesFloder.PopViewFloder, which ends
    /// in "/". For example "PopView/" + "Lobby/MallPanel" gives "PopView/Lobby/MallPanel".
    /// </summary>
    public const string Ini_WindowTips = "Ini/WindowTips";
    public const string Login_LoginPop = "Login/LoginPop";
    public const string Login_RegisterPop = "Login/RegisterPop";
    public const string Lobby_MallPanel = "Lobby/MallPanel";
    public const string Lobby_SelectLevelPop = "Lobby/SelectLevelPop";
    public const string Lobby_ArenaInPanel = "Lobby/ArenaInPanel"; 
    public const string Lobby_ArenaPop = "Lobby/ArenaPop";
    public const string Lobby_ArenaRankingPop = "Lobby/ArenaRankingPop";
    public const string Lobby_ArenaHonorPop = "Lobby/HonorPop";
    /// <summary>
    /// Only the prefab name differs from the constant's name; the resource "Lobby/HonorPop" has no
    /// "Arena" prefix.
    /// </summary>
    public const string Lobby_BuildingInfoPop = "Lobby/BuildingInfoPop";
    public const string Lobby_EnsureUpgradePop = "Lobby/EnsureUpgradePop";
    public const string Lobby_SelectHeroPop = "Lobby/SelectHeroPop";
    public const string Lobby_WinePanel = "Lobby/WinePanel";
    public const string Lobby_KitbagPop = "Lobby/KitbagPop";
    public const string Lobby_BarrackPanel = "Lobby/BarrackPanel";
    public const string Lobby_CreateBuildingPop = "Lobby/CreateBuildingPop";
    public const string Lobby_HeroEvolve = "Lobby/HeroEvolve";
    public const string Lobby_HeroLevelUp = "Lobby/HeroLevelUp";
    public const string Lobby_EquipLevelUp = "Lobby/EquipLevelUp";
    public const string Lobby_HeroPop = "Lobby/HeroPop";
    /// <summary>
    /// The constant is named NewTroop but the path points at the NineTroopPop prefab, which matches
    /// PopViewEnum.Lobby_NineTroopPop. Renaming either side alone breaks the load.
    /// </summary>
    public const string Lobby_NewTroopPop = "Lobby/NineTroopPop";
    /// <summary>
    /// The constant is named SkillPop but loads the HeroSkill prefab, which pairs with
    /// PopViewEnum.Lobby_HeroSkill.
    /// </summary>
    public const string Lobby_SkillPop = "Lobby/HeroSkill";
    public const string Lobby_EnsureFightingPop = "Lobby/EnsureFightingPop";
    public const string Lobby_MailBoxPanel = "Lobby/MailBoxPanel";
    public const string Lobby_SellPop = "Lobby/SellPop";
    public const string Lobby_Vippanel = "Lobby/VipPanel";
    public const string Lobby_RegisterPanel = "Lobby/RegisterPanel";
    public const string Lobby_ChatWindow = "Lobby/ChatWindowPanel";
    public const string Lobby_SellHeroPop = "Lobby/SellHeroPop";
    public const string Lobby_HeroCompose = "Lobby/NewHeroCompose";
    public const string Lobby_LuckyBox = "Lobby/LuckyBoxPanel";
    public const string Lobby_ScorBox = "Lobby/BoxIntPanel";
    /// <summary>
    /// The prefab name carries a "Pop" suffix that PopViewEnum.Lobby_EnsureSpeedUp lacks. A path
    /// built from the enum name would not find it.
    /// </summary>
    public const string Lobby_EnsureSpeedUp = "Lobby/EnsureSpeedUpPop";
    /// <summary>
    /// The constant is spelled "WinOrLose" but the prefab is "WinOfLosePanel", matching
    /// PopViewEnum.Fighting_WinOfLosePanel. The resource name has to stay as written.
    /// </summary>
    public const string Fighting_WinOrLose = "Fighting/WinOfLosePanel";
    public const string Lobby_Plunder = "Lobby/PlunderPop";
    public const string Lobby_Ranking = "Lobby/RankingPanel";
    public const string Lobby_Plot = "Lobby/PlotPanel";
    public const string Fight_Dialogue = "Fighting/LeadTalkPop";
    public const string Lobby_Setup = "Lobby/SetupPanel";
    public const string Lobby_Mission = "Lobby/MissionPanel";
    public const string Lobby_Invite = "Lobby/InvitePanel";
    public const string Lobby_ShowHeroSkill = "Lobby/ShowHeroSkill";
    public const string Lobby_ShowHero = "Lobby/ShowPanel";
    public const string Lobby_RemoveBuilding = "Lobby/RemoveBuildingPop";
    public const string Lobby_BuyEnsurePanel = "Lobby/BuyEnsurePanel";
    public const string Lobby_HeroEvolveSuccess = "Lobby/HeroEvolveSuccess";
    public const string Lobby_EquipEvolveSuccess = "Lobby/EquipEvolveSuccess";
    public const string Lobby_GetHero = "Lobby/GetHeroPop";
    public const string Lobby_Store = "Lobby/StorePanel";
    public const string Lobby_CommonBackground = "Lobby/CommonBackground";
    public const string Lobby_ShowChipPop = "Lobby/ShowChipPop";
    public const string Lobby_Promotion = "Lobby/PromotionPop";
    /// <summary>
    /// The constant is named FirstPay but loads the RechargePanel prefab, which pairs with
    /// PopViewEnum.Lobby_RechargePanel.
    /// </summary>
    public const string Lobby_FirstPayPanel = "Lobby/RechargePanel";
    public const string Lobby_NoviceLeadPop = "Lobby/NoviceLeadPop";
    public const string Lobby_BanLvUpPanel = "Lobby/BanLvUpPanel";
    public const string Lobby_LvUpPanel = "Lobby/LvUpPanel";
    public const string Lobby_GemCompose = "Lobby/GemCompose";
    public const string Lobby_SweepResultPanel = "Lobby/SweepResultPanel";
    public const string Ini_ItemInfoPanel = "Ini/ItemInfoPanel";
    public const string Lobby_StarSoulPanel = "Lobby/StarSoulPanel";
    public const string Lobby_NewSkillChange = "Lobby/NewSkillChange";
    public const string Lobby_NewSkillSelectHero = "Lobby/NewSkillSelectHero";
    public const string Lobby_EquipShow = "Lobby/EquipShow";
    public const string LevelUp = "Lobby/LevelUpPanel";
    public const string StarCompose = "Lobby/StarComposeSuccess";
    public const string UseItem = "Lobby/UsePop";
    /// <summary>
    /// The capital L in "OnLine" differs from PopViewEnum.OnlineRewardPanel. Resource paths are
    /// matched by exact string, so the casing must stay.
    /// </summary>
    public const string OnlineReward = "Lobby/OnLineRewardPanel";
    public const string GoldPointPanel = "Lobby/GoldPointPanel";
    /// <summary>
    /// The prefab is "ChipSelectpanel" with a lower-case p, unlike the enum member ChipSelectHero.
    /// Keep the casing exactly.
    /// </summary>
    public const string ChipSelectHero = "Lobby/ChipSelectpanel";
    public const string ChipUpPanel = "Lobby/ChipUpPanel";
    public const string ChipShowNum = "Lobby/ChipNum";
    public const string Announcement = "Lobby/Announcement";
    public const string Illustrations = "Lobby/Illustrations";
    public const string HeroInfromation = "Lobby/HeroInfromation";
    public const string Lobby_MutiFightingInPanel = "Lobby/MutiFightingInPanel";
    public const string Lobby_GateInPanel = "Lobby/GateInPanel";
    public const string Lobby_GatePanel = "Lobby/GatePanel";
    public const string Lobby_ElitePanel = "Lobby/ElitePanel";
    public const string GemComposeSuccess = "Lobby/GemComposeSuccess";
    public const string Lobby_AdvancePanel = "Lobby/AdvancePanel";
    public const string Lobby_DemonPanel = "Lobby/DemonPanel";
    public const string Lobby_TreasurePanel = "Lobby/TreasurePanel";
    /// <summary>
    /// This constant and its path start with a lower-case g, unlike the other entries. The exact
    /// string is what gets loaded.
    /// </summary>
    public const string guildManager = "Lobby/guildManager";
    public const string Lobby_GuildCreatePanel = "Lobby/GuildCreatePanel";
    public const string Lobby_CreateGuildSettingsPanel = "Lobby/CreateGuildSettingsPanel";
    public const string Lobby_GuildInfoPanel = "Lobby/GuildInfoPanel";
    public const string Lobby_GuildListPanel = "Lobby/GuildListPanel";
    /// <summary>
    /// The constant is named Hufu but loads the prefab "TigerRune".
    /// </summary>
    public const string Lobby_HufuPanel = "Lobby/TigerRune";
    public const string Lobby_DebSwap = "Lobby/DebSwap";
    public const string Lobby_GuildWar = "Lobby/GuildWar";
    public const string Lobby_CountryWar = "Lobby/CountryWar";
    public const string Lobby_GuildBossPanel = "Lobby/GuildBossPanel";
    public const string Lobby_HeroRunesTips = "Lobby/HeroRunesTips";
    public const string Lobby_RunesIntroduce = "Lobby/RunesIntroduce";
    public const string Lobby_TeamBattle = "Lobby/TeamBattle";
    public const string Lobby_TeamBattleGame = "Lobby/TeamBattleGame";
    public const string Lobby_EnterDemonPanel = "Lobby/EnterDemonPanel";
    public const string Lobby_ChangeChipAddOnePanel = "Lobby/ChangeChipAddOnePanel";
    public const string Lobby_RuneBag = "Lobby/RuneBag";
    public const string Lobby_RuneShop = "Lobby/RuneShop";
    public const string Lobby_GuildAppLication = "Lobby/GuildApplication";
    public const string Lobby_MonthCard = "Lobby/MonthCard";
    public const string Lobby_BattaleEffectShow = "Lobby/BattaleEffectShow";
    public const string Lobby_RobPanel = "Lobby/RobPanel";
    public const string Lobby_RobingPanel = "Lobby/RobingPanel";
    public const string Lobby_UpdateTips = "Lobby/UpdateTips";
};


public static class ResourcesFloder
{ 
    /// <summary>
    /// Every folder value ends in "/". That lets a caller append a file or sub-path directly, with
    /// no separator of its own.
    /// </summary>
    public const string PopViewFloder = "PopView/";
    public const string EffectFloder = "Effect/";
    public const string HeroTexFloder = "HeroTex/";  
    public const string FightingBackground = "FightingBackground/";
    public const string Common = "Common/";
}

/// <summary>
/// 练功房商店分类
/// </summary>
public enum PracticeShopType
{
    /// <summary>
    /// The tiers start at 1, so a zero value is not a valid shop type.
    /// </summary>
    PracticeShopType_Primary = 1,
    PracticeShopType_Middle = 2,
    PracticeShopType_Advanced = 3,
};

public enum PracticeTowerStatus
{
    /// <summary>
    /// The statuses start at 1, and 5 means the tower is not started. A default of 0 matches no
    /// status.
    /// </summary>
    PracticeTowerStatusInFighting = 1, //正在通塔
    PracticeTowerStatusFail = 2, //挑战失败
    PracticeTowerStatusWaitForGetLayerReward = 3, //等待领取层奖励
    PracticeTowerStatusWinAll = 4, //通关
    PracticeTowerStatusNotEnter = 5, //没有开启通塔
};

public enum PracticeWinConditionType
{
    /// <summary>
    /// The values start at 1. Each one selects how a practice level is judged as won: all killed,
    /// remaining HP, surviving count, or killed within a round limit.
    /// </summary>
    KillAll = 1, //全部击杀胜利
    HpLimit = 2, //回合内存活角色的剩余血量总和达到指定血量
    SurvivalNum = 3, //回合内存活角色数达到指定数量
    RoundNum = 4, //在指定回合数内击杀对方的全部英雄
};
public enum RankerSkillTypeEnum
{
    /// <summary>
    /// The values start at 1, so 0 is not a valid skill type.
    /// </summary>
    INC_ATK = 1,
    INC_HP = 2,
    INC_DENFED = 3,
};

public enum RankerTypeEnum
{
    /// <summary>
    /// The types start at 1. RANKER_TYPE_MAX = 4 is one past the last real type.
    /// </summary>
    RANKER_TYPE_GUN = 1,
    RANKER_TYPE_BOWS = 2,
    RANKER_TYPE_HORSE = 3,
    /// <summary>
    /// This is an upper bound, not a real type. A loop over types runs from 1 while the value is
    /// below this.
    /// </summary>
    RANKER_TYPE_MAX = 4,
};
public enum RuleTypeEnum
{
    /// <summary>
    /// 普通规则
    /// </summary>
    RULE_TYPE_BASE = 0,
    /// <summary>
    /// 宝石规则
    /// </summary>
    RULE_TYPE_GEM = 1,
    /// <summary>
    /// 碎片符灵新出现规则
    /// </summary>
    RULE_TYPE_CHIP = 2,
    /// <summary>
    /// 1对1
    /// </summary>
    RULE_ONE_TO_ONE = 3,
    /// <summary>
    /// 多对1
    /// </summary>
    RULE_MULI_TO_ONE = 4,
    /// <summary>
    /// There is no comment on this rule, but it keeps its fixed value 5.
    /// </summary>
    RULE_REWARD = 5,

    /// <summary>
    /// This is an upper bound, one past the last rule. Add new rules below it and raise it.
    /// </summary>
    RULE_TYPE_MAX = 6
}
public enum PriceType
{
    /// <summary>
    /// The values start at 1. "SLIVER" is the member's spelling as it stands.
    /// </summary>
    PRICE_TYPE_GOLD = 1,
    PRICE_TYPE_SLIVER = 2,
}
public enum SexType
{
    /// <summary>
    /// The values start at 1, so 0 means unset.
    /// </summary>
    SEX_MAN = 1,
    SEX_WOMAN = 2,
}
/// <summary>
/// 商店类型
/// </summary>
public enum ShopLimitType
{
    /// <summary>
    /// 每日限购
    /// </summary>
    SHOP_LIMIT_TYPE_DAILY = 1,
    /// <summary>
    /// 总限购
    /// </summary>
    SHOP_LIMIT_TYPE_ALL = 2,
}
/// <summary>
/// The values start at 1: 1 is a single item and 2 is a packet.
/// </summary>
public enum ShopShowType
{
    /// <summary>
    /// 物品
    /// </summary>
    SHOP_SHOW_TYPE_ITEM = 1,
    /// <summary>
    /// 礼包
    /// </summary>
    SHOP_SHOW_TYPE_PACKET = 2,
}
/// <summary>
/// 999 is set well apart from real shop ids so that it cannot collide with them. Its doc comment
/// limits it to UI display.
/// </summary>
public enum ShopIdEnum
{
    /// <summary>
    /// 建筑CD，这个值仅用在UI表现
    /// </summary>
    SHOP_ID_BUILD_CD = 999, 
}

/// <summary>
/// ShowRewardGoodsEnumMax bounds the range 0 to 1. Add new kinds below it and raise it.
/// </summary>
public enum ShowRewardGoodsEnum
{ 
    /// <summary>
    /// 基础值
    /// </summary>
    ShowRewardGoodsEnumBase = 0, 
    /// <summary>
    /// 公平竞技场的宝箱积分
    /// </summary>
    ShowRewardGoodsEnumFairArenaScore = 1,
    /// <summary>
    /// This is an upper bound, one past the last kind, not a kind to show.
    /// </summary>
    ShowRewardGoodsEnumMax = 2

}
/// <summary>
/// The values start at 0, so an unset field reads as HP_ADD.
/// </summary>
public enum ShowTextType
{
    /// <summary>
    /// 血量增加
    /// </summary>
    HP_ADD = 0, 
    /// <summary>
    /// 血量减少
    /// </summary>
    HP_SUB = 1, 
    /// <summary>
    /// 增益BUFF
    /// </summary>
    BUFF_ADD = 2,
    /// <summary>
    /// 减益BUFF
    /// </summary>
    BUFF_SUB = 3, 
}
/// <summary>
/// 签到状态
/// </summary>
public enum SignInStatusEnum
{
    /// <summary>
    /// 已领取
    /// </summary>
    SIGN_IN_STATUS_HAS_GET = 1, 
    /// <summary>
    /// 今天可领取
    /// </summary>
    SIGN_IN_STATUS_NOW = 2, 
    /// <summary>
    /// 不能领取，未到时间
    /// </summary> 
    SIGN_IN_STATUS_CAN_NOT_GET = 3, 
}

/// <summary>
/// These values start at 0 and run in order without gaps. That makes each one usable as an index
/// into a table with 10 entries.
/// </summary>
public enum SkillEffect { AtkOneRate = 0, AtkTwoRate = 1, AtkAllRate = 2, IncAtkAllRate = 3, IncHpLeastRate = 4, IncHpAllRate = 5, AtkFrontRate = 6, AtkPierceRate = 7, DefendOneRate = 8, AtkBackRate = 9 }

public enum SkillEffectTypeEnum
{
    //基础值
    SKILL_EFFECT_BASE = 0,
    //增加攻击
    SKILL_EFFECT_ADD_ATK = 1,
    //增加生命
    SKILL_EFFECT_ADD_HP = 2,
    //增加防御
    SKILL_EFFECT_ADD_DEFENED = 3,
    //眩晕
    SKILL_EFFECT_DIZZY = 4,
    //清空攻击方增益BUFF
    SKILL_EFFECT_CLEAR_GOOD_BUFF = 5,
    //清除技能cd
    SKILL_EFFECT_CLEAR_CD = 6,
    //减少攻击
    SKILL_EFFECT_SUB_ATK = 7,
    //防御技能
    SKILL_EFFECT_DEFFEND_SKILL = 8,
    //移除负面buff
    SKILL_EFFECT_CLEAR_HARMFUL_BUFF = 9,
    //部分SKILL增加暴击
    SKILL_EFFECT_ADD_SKILL_CRIT = 10,
    //增加必杀连击值
    SKILL_EFFECT_ADD_SKILL_LINK = 11,
    //增加闪避
    SKILL_EFFECT_ADD_AVOID = 12,
    //增加暴击
    SKILL_EFFECT_ADD_CRIT = 13,
    //增加先手值
    SKILL_EFFECT_ADD_ORDER = 14,
    //增加格挡
    SKILL_EFFECT_ADD_BLOCK = 15,
    //增加出手次数
    SKILL_EFFECT_ADD_TURN_ATK = 16,
    //禁言效果
    SKILL_EFFECT_SLIENCE = 17,
    //消耗MOMENTUM
    SKILL_EFFECT_COST_ENERGY = 18,
    //消耗防御值
    SKILL_EFFECT_COST_DEFEND = 19,
    //BUFF效果中吸血转化为攻击力的百分比
    SKILL_EFFECT_SUCK_BLOOD = 20,
    //增加命中值
    SKILL_EFFECT_ADD_HIT_RATE = 21,
    //0回合伤害由必杀代替
    SKILL_EFFECT_DEFINE_NORMAL_ATK = 22,
    /// <summary>
    /// 智取BUFF
    /// </summary>
    SKILL_EFFECT_ADD_PROTECT = 23,
    //掠夺（扣自己的血）
    SKILL_EFFECT_COSTBLOOD = 24,
    /// <summary>
    /// 最大值
    /// </summary>
    SKILL_EFFECT_MAX

}
public enum SkillEnum
{
    /// <summary>
    /// 错误
    /// </summary>
    SKILL_TYPE_BAS = 0, 
   /// <summary>
    /// 猛击
    /// </summary>
    SKILL_MENG_JI = 2001,  
    /// <summary>
    /// 突击
    /// </summary>
    SKILL_TU_JI = 2002,  
    /// <summary>
    /// 富兵
    /// </summary>
    SKILL_FU_BING = 2003,  
    /// <summary>
    /// 重击
    /// </summary>
    SKILL_ZHONG_JI = 2004,  
    /// <summary>
    /// 神勇突击
    /// </summary>
    SKILL_SHEN_YONG_TU_JI = 2005,  
    /// <summary>
    /// 治疗术老
    /// </summary>
    SKILL_ZHI_LIAO_OLD = 2006,  
    /// <summary>
    /// 群疗术老
    /// </summary>
    SKILL_QUN_LIAO_OLD = 2007,  
    /// <summary>
    /// 横扫千军12回合
    /// </summary>
    SKILL_HENG_SAO_QIAN_JUN_OLD = 2008,  
    /// <summary>
    /// 百步穿杨12回合
    /// </summary>
    SKILL_BAI_BU_CHUAN_YANG_OLD = 2009,  
    /// <summary>
    /// 盾击
    /// </summary>
    SKILL_DUN_JI = 2010,  
    /// <summary>
    /// 治疗术
    /// </summary>
    SKILL_ZHI_LIAO = 2011,  
    /// <summary>
    /// 回春术
    /// </summary>
    SKILL_HUI_CHUN_SHU = 2012,  
    /// <summary>
    /// 圣疗
    /// </summary>
    SKILL_SHENG_LIAO = 2013,  
    /// <summary>
    /// 穿云剑
    /// </summary>
    SKILL_CHUAN_YUN_JIAN = 2021,  
    /// <summary>
    /// 百步穿杨
    /// </summary>
    SKILL_BAI_BU_CHUAN_YANG = 2022,  
    /// <summary>
    /// 炼怒弃射
    /// </summary>
    SKILL_LIAN_NU_QI_SHE = 2023,  
    /// <summary>
    /// 全军突击
    /// </summary>
    SKILL_QUAN_JUN_TU_JI = 2031,  
    /// <summary>
    /// 大突击
    /// </summary>
    SKILL_DA_TU_JI = 2032,  
    /// <summary>
    /// 狂野突击
    /// </summary>
    SKILL_KUANG_YE_TU_JI = 2033,  
    /// <summary>
    /// 群疗
    /// </summary>
    SKILL_QUN_LIAO = 2041,  
    /// <summary>
    /// 强力群疗
    /// </summary>
    SKILL_QUN_LIAO_LUAN_WU = 2042,  
    /// <summary>
    /// 群体圣疗
    /// </summary>
    SKILL_QUN_TI_SHENG_LIAO = 2043,  
    /// <summary>
    /// 横扫
    /// </summary>
    SKILL_HENG_SAO = 2051,  
    /// <summary>
    /// 横扫千军
    /// </summary>
    SKILL_HENG_SAO_QIAN_JUN = 2052,  
    /// <summary>
    /// 穿透攻击
    /// </summary>
    SKILL_CHUAN_TOU_GONG_JI = 2053,  
    /// <summary>
    /// 迅猛冲击
    /// </summary>
    SKILL_XUN_MENG_CHONG_JI = 2054,  
    /// <summary>
    /// 全军强化
    /// </summary>
    SKILL_QUAN_JUN_QIANG_HUA = 2061,  
    /// <summary>
    /// 全军防御
    /// </summary>
    SKILL_QUAN_JUN_FANG_YU = 2062,  
    /// <summary>
    /// 全军闪避
    /// </summary>
    SKILL_QUAN_JUN_SHAN_BI = 2063,  
    /// <summary>
    /// 全军暴击
    /// </summary>
    SKILL_QUAN_JUN_BAO_JI = 2064,  
    /// <summary>
    /// 兵贵神速
    /// </summary>
    SKILL_BING_GUI_SHEN_SU = 2065,  
    /// <summary>
    /// 全军格挡
    /// </summary>
    SKILL_QUAN_JUN_GE_DANG = 2066,  
    /// <summary>
    /// 老当益壮
    /// </summary>
    SKILL_LAO_DANG_YI_ZHUANG = 2071,  
    /// <summary>
    /// 禁制诏
    /// </summary>
    SKILL_JIN_ZHONG_ZHAO = 2072,  
    /// <summary>
    /// 荐人乱武
    /// </summary>
    SKILL_JIAN_REN_LUAN_WU = 2073,  
    /// <summary>
    /// 群体沉默
    /// </summary>
    SKILL_QUN_TI_CHEN_MO = 2081,  
    /// <summary>
    /// 斗转星移
    /// </summary>
    SKILL_DOU_ZHUAN_XING_YI = 2082,  
    /// <summary>
    /// 禁中诏(点将)
    /// </summary>
    SKILL_JIN_ZHONG_ZHAO_1 = 3101,  
    /// <summary>
    /// 八门金锁
    /// </summary>
    SKILL_BA_MEN_JIN_SUO = 3102,  
    /// <summary>
    /// 荐人乱武
    /// </summary>
    SKILL_JIAN_REN_LUAN_WU_1 = 3103,  
    /// <summary>
    /// 護盾防身(点将)
    /// </summary>
    SKILL_HU_DUN_FANG_SHEN = 3104,  
    /// <summary>
    /// 老当益壮
    /// </summary>
    SKILL_LAO_DANG_YI_ZHUANG_1 = 3105,  
    /// <summary>
    /// 致命一击
    /// </summary>
    SKILL_ZHANSHA = 3106,  
    /// <summary>
    /// 威猛突击
    /// </summary>
    SKILL_WEI_MENG_TU_JI = 3201,  
    /// <summary>
    /// 伏击
    /// </summary>
    SKILL_FU_JI = 3202,  
    /// <summary>
    /// 猛击(点将)
    /// </summary>
    SKILL_MENG_JI_1 = 3203,  
    /// <summary>
    /// 突击(点将)
    /// </summary>
    SKILL_TU_JI_1 = 3204,  
    /// <summary>
    /// 百人斩
    /// </summary>
    SKILL_BAI_REN_ZHAN = 3205,  
    /// <summary>
    /// 急中生智
    /// </summary>
    SKIL_JI_ZHONG_GONG_JI = 3206,  
    /// <summary>
    /// 暴力突击
    /// </summary>
    SKILL_BAO_LI_TU_JI = 3207,  
    /// <summary>
    /// 压制
    /// </summary>
    SKILL_YA_ZHI = 3208,  
    /// <summary>
    /// 暗箭伤人
    /// </summary>
    SKILL_AN_JIAN_SHANG_REN = 3209,  
    /// <summary>
    /// 神之疲幽
    /// </summary>
    SKILL_SHEN_ZHI_PI_YOU = 3301,  
    /// <summary>
    /// 霸王之怒
    /// </summary>
    SKILL_BA_WANG_ZHI_NU = 3302,  
    /// <summary>
    /// 江东之虎
    /// </summary>
    SKILL_JIANG_DONG_ZHI_HU = 3303,  
    /// <summary>
    /// 全军防御单体
    /// </summary>
    SKILL_QUAN_JUN_FANG_YU_1 = 3304,  
    /// <summary>
    /// 全军格挡(点将)
    /// </summary>
    SKILL_QUAN_JUN_GE_DANG_1 = 3305,  
    /// <summary>
    /// 火烧连营
    /// </summary>
    SKILL_HUO_SHAO_LIAN_YING = 3306,  
    /// <summary>
    /// 全军沉默(点将)
    /// </summary>
    SKILL_QUAN_JUN_CHEN_MO = 3307,  
    /// <summary>
    /// 神勇突击(点将)
    /// </summary>
    SKILL_SHEN_YONG_TU_JI_1 = 3401,  
    /// <summary>
    /// 炼怒弃射(点将)
    /// </summary>
    SKILL_LIAN_NU_QI_SHE_1 = 3402,  
    /// <summary>
    /// 霜杯风幻
    /// </summary>
    SKILL_SHUANG_BEI_FENG_HUAN = 3403,  
    /// <summary>
    /// 海贼之女
    /// </summary>
    SKILL_HAI_ZEI_ZHI_NV = 3404,  
    /// <summary>
    /// 传声大法
    /// </summary>
    SKILL_ZHUAN_SHENG_DA_FA = 3405,  
    /// <summary>
    /// 破釜沉舟
    /// </summary>
    SKILL_PO_FU_CHEN_ZHOU = 3406,  
    /// <summary>
    /// 大体沉默(点将)
    /// </summary>
    SKILL_DA_TI_CHEN_MO = 3407,  
    /// <summary>
    /// 嬉戏大法
    /// </summary>
    SKILL_XI_XING_DA_FA = 3408,  
    /// <summary>
    /// 圣疗(点将)
    /// </summary>
    SKILL_SHENG_LIAO_1 = 4101,  
    /// <summary>
    /// 回春术(点将)
    /// </summary>
    SKILL_HUI_CHUN_SHU_1 = 4102,  
    /// <summary>
    /// 禁击治疗
    /// </summary>
    SKILL_JIN_JI_ZHI_LIAO = 4103,  
    /// <summary>
    /// 荒厅秘术
    /// </summary>
    SKILL_HUANG_TING_MI_SHU = 4104,  
    /// <summary>
    /// 连环击
    /// </summary>
    SKILL_LIAN_HUAN_JI = 4201,  
    /// <summary>
    /// 群体治疗
    /// </summary>
    SKILL_QUN_TI_ZHI_LIAO = 4202,  
    /// <summary>
    /// 天使降临
    /// </summary>
    SKILL_TIAN_SHI_JIANG_LIN = 4203,  
    /// <summary>
    /// 强力群疗(点将)
    /// </summary>
    SKILL_QUN_LIAO_LUAN_WU_1 = 4204,  
    /// <summary>
    /// 千里行
    /// </summary>
    SKILL_QIAN_LI_XING = 3501,  
    /// <summary>
    /// 百步穿杨(点将)
    /// </summary>
    SKILL_BAI_BU_CHUAN_YANG_1 = 3502,  
    /// <summary>
    /// 横扫千军(点将)
    /// </summary>
    SKILL_HENG_SAO_QIAN_JUN_1 = 3503,  
    /// <summary>
    /// 飞龙在天
    /// </summary>
    SKILL_FEI_LONG_ZAI_TIAN = 3504,  
    /// <summary>
    /// 飞天符
    /// </summary>
    SKILL_FEI_TIAN_FU = 3505,  
    /// <summary>
    /// 弋檑双雕
    /// </summary>
    SKILL_YI_JIAN_SHUANG_DIAO = 3506,  
    /// <summary>
    /// 穿云箭(点将)
    /// </summary>
    SKILL_CHUAN_YUN_JIAN_1 = 3507,  
    /// <summary>
    /// 迅猛突击
    /// </summary>
    SKILL_XUN_MENG_TU_JI = 3601,  
    /// <summary>
    /// 穿透突击
    /// </summary>
    SKILL_CHUAN_TOU_TU_JI = 3602,  
    /// <summary>
    /// 穿透攻击(点将)
    /// </summary>
    SKILL_CHUAN_TOU_GONG_JI_1 = 3603,  
    /// <summary>
    /// 迅猛攻击
    /// </summary>
    SKILL_XUN_MENG_GONG_JI = 3604,  
    /// <summary>
    /// 埋伏骑射
    /// </summary>
    SKILL_MAI_FU_QI_SHE = 3605,  
    /// <summary>
    /// 弓箭乱射
    /// </summary>
    SKILL_GONG_JIAN_LUAN_SHE = 3701,  
    /// <summary>
    /// 列队突击
    /// </summary>
    SKILL_LIE_DUI_TU_JI = 3702,  
    /// <summary>
    /// 群体埋伏
    /// </summary>
    SKILL_QUN_TI_MAI_FU = 3703,  
    /// <summary>
    /// 落花萃雪
    /// </summary>
    SKILL_LUO_HUA_CUI_XUE = 3704,  
    /// <summary>
    /// 大突击(点将)
    /// </summary>
    SKILL_DA_TU_JI_1 = 3801,  
    /// <summary>
    /// 闪电风暴
    /// </summary>
    SKILL_SHAN_DIAN_FENG_BAO = 3802,  
    /// <summary>
    /// 狂暴龙卷
    /// </summary>
    SKILL_KUANG_BAO_LONG_JUAN = 3803,  
    /// <summary>
    /// 江东霸王
    /// </summary>
    SKILL_JIANG_DONG_BA_WANG = 3804,  
    /// <summary>
    /// 神火计
    /// </summary>
    SKILL_SHEN_HUO_JI = 3805,  
    /// <summary>
    /// 闪电雷鸣
    /// </summary>
    SKILL_SHAN_DIAN_LEI_MING = 3806,  
    /// <summary>
    /// 狂野突击(点将)
    /// </summary>
    SKILL_KUANG_YE_TU_JI_1 = 3807,  
    /// <summary>
    /// 全军突击(点将)
    /// </summary>
    SKILL_QUAN_JUN_TU_JI_1 = 3808,  
    /// <summary>
    /// 全军冲击
    /// </summary>
    SKILL_QUAN_JUN_CHONG_JI = 3901,  
    /// <summary>
    /// 黑暗风暴
    /// </summary>
    SKILL_HEI_AN_FENG_BAO = 3902,  
    /// <summary>
    /// 再次冲锋
    /// </summary>
    SKILL_ZAI_CI_CHONG_FENG = 6001,  
    /// <summary>
    /// 连锁攻击
    /// </summary>
    SKILL_LIAN_SUO_GONG_JI = 6002,  
    /// <summary>
    /// 重复射击
    /// </summary>
    SKILL_CHONG_FU_SHE_JI = 6003,  
    /// <summary>
    /// 连续射击
    /// </summary>
    SKILL_LIAN_XU_SHE_JI = 6004,  
    /// <summary>
    /// 二连击
    /// </summary>
    SKILL_ER_LIAN_JI = 6005,  
    /// <summary>
    /// 连续突击
    /// </summary>
    SKILL_LIAN_XU_TU_JI = 6006,  
    /// <summary>
    /// 连击横扫
    /// </summary>
    SKILL_LIAN_JI_HENG_SAO = 6007,  
    /// <summary>
    /// 连锁冲击
    /// </summary>
    SKILL_LIAN_SUO_CHONG_JI = 6008,  
    /// <summary>
    /// 持续治疗
    /// </summary>
    SKILL_CHI_XU_ZHI_LIAO = 6009,  
    /// <summary>
    /// 连锁群疗
    /// </summary>
    SKILL_LIAN_SUO_QUN_LIAO = 6010,  
    /// <summary>
    /// This is an upper bound, one past the largest id, 6010, and not a skill. The ids have gaps
    /// (2013 to 2021, 3106 to 3201 and more), and the 3501–3807 block is declared out of numeric
    /// order. So loops up to this bound must skip undefined values.
    /// </summary>
    SKILL_TYPE_MAX = 6011
}
/// <summary>
/// This enum repeats the SkillEnum ids from 2001 to 2082 with the same numbers, so a value can be
/// cast between the two. It also adds 2093, which SkillEnum does not define. Casting 2093 to
/// SkillEnum gives an unnamed value.
/// </summary>
public enum SkillShowEnum
{
    /// <summary>
    /// 错误
    /// </summary>
    SKILL_TYPE_BAS = 0, 
   /// <summary>
    /// 猛击
    /// </summary>
    SKILL_MENG_JI = 2001,  
    /// <summary>
    /// 突击
    /// </summary>
    SKILL_TU_JI = 2002,  
    /// <summary>
    /// 富兵
    /// </summary>
    SKILL_FU_BING = 2003,  
    /// <summary>
    /// 重击
    /// </summary>
    SKILL_ZHONG_JI = 2004,  
    /// <summary>
    /// 神勇突击
    /// </summary>
    SKILL_SHEN_YONG_TU_JI = 2005,  
    /// <summary>
    /// 治疗术老
    /// </summary>
    SKILL_ZHI_LIAO_OLD = 2006,  
    /// <summary>
    /// 群疗术老
    /// </summary>
    SKILL_QUN_LIAO_OLD = 2007,  
    /// <summary>
    /// 横扫千军12回合
    /// </summary>
    SKILL_HENG_SAO_QIAN_JUN_OLD = 2008,  
    /// <summary>
    /// 百步穿杨12回合
    /// </summary>
    SKILL_BAI_BU_CHUAN_YANG_OLD = 2009,  
    /// <summary>
    /// 盾击
    /// </summary>
    SKILL_DUN_JI = 2010,  
    /// <summary>
    /// 治疗术
    /// </summary>
    SKILL_ZHI_LIAO = 2011,  
    /// <summary>
    /// 回春术
    /// </summary>
    SKILL_HUI_CHUN_SHU = 2012,  
    /// <summary>
    /// 圣疗
    /// </summary>
    SKILL_SHENG_LIAO = 2013,  
    /// <summary>
    /// 穿云剑
    /// </summary>
    SKILL_CHUAN_YUN_JIAN = 2021,  
    /// <summary>
    /// 百步穿杨
    /// </summary>
    SKILL_BAI_BU_CHUAN_YANG = 2022,  
    /// <summary>
    /// 炼怒弃射
    /// </summary>
    SKILL_LIAN_NU_QI_SHE = 2023,  
    /// <summary>
    /// 全军突击
    /// </summary>
    SKILL_QUAN_JUN_TU_JI = 2031,  
    /// <summary>
    /// 大突击
    /// </summary>
    SKILL_DA_TU_JI = 2032,  
    /// <summary>
    /// 狂野突击
    /// </summary>
    SKILL_KUANG_YE_TU_JI = 2033,  
    /// <summary>
    /// 群疗
    /// </summary>
    SKILL_QUN_LIAO = 2041,  
    /// <summary>
    /// 强力群疗
    /// </summary>
    SKILL_QUN_LIAO_LUAN_WU = 2042,  
    /// <summary>
    /// 群体圣疗
    /// </summary>
    SKILL_QUN_TI_SHENG_LIAO = 2043,  
    /// <summary>
    /// 横扫
    /// </summary>
    SKILL_HENG_SAO = 2051,  
    /// <summary>
    /// 横扫千军
    /// </summary>
    SKILL_HENG_SAO_QIAN_JUN = 2052,  
    /// <summary>
    /// 穿透攻击
    /// </summary>
    SKILL_CHUAN_TOU_GONG_JI = 2053,  
    /// <summary>
    /// 迅猛冲击
    /// </summary>
    SKILL_XUN_MENG_CHONG_JI = 2054,  
    /// <summary>
    /// 全军强化
    /// </summary>
    SKILL_QUAN_JUN_QIANG_HUA = 2061,  
    /// <summary>
    /// 全军防御
    /// </summary>
    SKILL_QUAN_JUN_FANG_YU = 2062,  
    /// <summary>
    /// 全军闪避
    /// </summary>
    SKILL_QUAN_JUN_SHAN_BI = 2063,  
    /// <summary>
    /// 全军暴击
    /// </summary>
    SKILL_QUAN_JUN_BAO_JI = 2064,  
    /// <summary>
    /// 兵贵神速
    /// </summary>
    SKILL_BING_GUI_SHEN_SU = 2065,  
    /// <summary>
    /// 全军格挡
    /// </summary>
    SKILL_QUAN_JUN_GE_DANG = 2066,  
    /// <summary>
    /// 老当益壮
    /// </summary>
    SKILL_LAO_DANG_YI_ZHUANG = 2071,  
    /// <summary>
    /// 禁制诏
    /// </summary>
    SKILL_JIN_ZHONG_ZHAO = 2072,  
    /// <summary>
    /// 荐人乱武
    /// </summary>
    SKILL_JIAN_REN_LUAN_WU = 2073,  
    /// <summary>
    /// 群体沉默
    /// </summary>
    SKILL_QUN_TI_CHEN_MO = 2081,  
    /// <summary>
    /// 斗转星移
    /// </summary>
    SKILL_DOU_ZHUAN_XING_YI = 2082,  
    /// <summary>
    /// 单体火球术
    /// </summary>
    SKILL_DAN_TI_HUO_QIU = 2093
}
/// <summary>
/// 目标类型
/// </summary>
public enum SkillTargetTypeEnum
{
    //基础值
    SKILL_TARGET_BASE = 0,
    //单体
    SKILL_TARGET_ONE = 1,
    //随机
    SKILL_TARGET_RANDOM = 2,
    //全体
    SKILL_TARGET_ALL = 3,
    //纵排（前排）
    SKILL_TARGET_VERTICAL_FRONT = 4,
    //纵排（中排）
    SKILL_TARGET_VERTICAL_MIDDLE = 5,
    //纵排（后排）
    SKILL_TARGET_VERTICAL_BACK = 6,
    //横排（左）
    SKILL_TARGET_HORIZONTAL_FIRST = 7,
    //横排（中）
    SKILL_TARGET_HORIZONTAL_SECOND = 8,
    //横排（右）
    SKILL_TARGET_HORIZONTAL_THIRD = 9,

    //血量最少的一个目标
    SKILL_TARGET_LEAST_HP = 10,
    //三角阵法
    SKILL_TARGET_FULL_THREE = 11,
    //全体（纵排）
    SKILL_TARGET_FULL_VERTICAL = 12,
    //全体（横排）
    SKILL_TARGET_FULL_HORIZONTAL = 13,
    //减益BUFF单体
    SKILL_TARGET_SUB_ONE = 14,
    //上下两格
    SKILL_TARGET_UP_AND_DOWN = 15,
    //纵排（前排->后排）
    SKILL_TARGET_FRONT_TO_BACK = 16,
    //纵排（后排->前排）
    SKILL_TARGET_BACK_TO_FRONT = 17,
    /// <summary>
    /// The lower-case t is the member's spelling as it stands. This is an upper bound, one past the
    /// last target type.
    /// </summary>
    SKILL_tARGET_MAX = 18
}

/// <summary>
/// The slots run from 0 to 3 without gaps. That makes each one usable as an index into an array of
/// four equipment slots.
/// </summary>
public enum SlotKind { Head = 0, Clothes = 1, Wrist = 2, Token = 3 }

/// <summary>
/// 排行榜数据
/// </summary>
public enum SortDataEnum
{
    /// <summary>
    /// The categories start at 1, so a default of 0 names no leaderboard.
    /// </summary>
    SORT_DATA_ENUM_SCORE = 1, //积分
    SORT_DATA_ENUM_GATE = 2, //过关
    SORT_DATA_BATTLE_EFFECT = 3,//战力
    SORT_DATA_HERO_SCORE = 4,//武将排行
};
