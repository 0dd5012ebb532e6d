/// <summary>
/// Numeric codes are compared against values sent by the server, so each number must stay fixed and
/// match the server's table; renaming a member is harmless, renumbering is not. Codes are grouped
/// by feature in blocks of a hundred or so (100 for user, 200 for hero, 300 for troop and so on),
/// so a new code goes in its feature's block.
/// </summary>
public enum Errcode{
	/// <summary>
	/// Zero is success; any nonzero value is an error.
	/// </summary>
	PROC_CLIENT_SUCCESS = 0 ,			// 成功
	ERR_UNKNOW=1,						// 未知错误
	ERR_BAN_CHARACTER=2,				// 包含非法字符
	ERR_TOO_MANY_USER=3,				// 人数已满
	ERR_IN_CD=4,						// 冷却时间
	ERR_MSG_LEN=5,						// 消息体长度不正确
	ERR_INVALID_REQUEST=6,				// 非法请求
	ERR_TABLE=7,						// 道具表错误
	ERR_PLAT_NOT_SUPPORT=8,				// 不支持该平台
	/// <summary>
	/// Codes 1 to 9 are general failures not tied to a feature.
	/// </summary>
	ERR_SERVER_ID_NOT_FOUND=9,			// 服务器连接被踢,指定的server_id不存在
	ERR_USER_ACCOUNT_IS_NULL=100,		// 用户账号为空
	ERR_USER_PWD_IS_NULL=101,			// 用户密码为空
	ERR_USER_ACCOUNT_REPEAT=102, 		// 用户已注册
	ERR_USER_ACCOUNT_NOT_EXIST=103, 	// 用户不存在
	ERR_USER_SERVER_ID_ERR=104, 		// server_id不在范围
	ERR_USER_ROLE_SELECT_ID_ERR=105, 	// role_select_id不在范围
	ERR_USER_NICK_NAME_NULL=106, 		// 名称为空
	ERR_USER_ACCOUNT_REPEAT_CREATE_ROLE=107, // 已创建角色
	ERR_USER_NICK_NAME_REPEAT=108, 		// 玩家名重复
	ERR_USER_KICK_OFF_LINE=109, 		// 已被踢下线
	ERR_USER_SLIVER_NOT_ENOUGH=110, 	// 银两不足
	ERR_USER_LV_NOT_ENOUGH=111, 		// 玩家等级不够
	ERR_USER_GOLD_NOT_ENOUGH=112, 		// 元宝不足
	ERR_USER_VIP_LV_NOT_ENOUGH=113, 	// VIP等级不足
	ERR_USER_EXPLOLT_NOT_ENOUGH=114, 	// 功勋不足
	ERR_USER_SLIVER_FULL=115, 			// 银两达到上限
	ERR_USER_FORAGE_HOUSE_FULL=116, 	// 饲料达到上限
	ERR_USER_HAS_NOT_THIS_ATTR=117, 	// 玩家身上没有相应属性
	ERR_USER_RESOURCE_NOT_ENOUGH=118, 	// 玩家资源不够
	ERR_USER_NOT_EXIST=119, 			// 玩家不存在
	ERR_USER_EXPLOIT_FULL=120, 			// 功勋达到上限
	ERR_USER_PWD_ERR=121, 				// 密码错误
	ERR_USER_91_NOT_REGISTER=122, 		// 91平台未注册
	ERR_USER_91_ACCOUNT_IS_NULL=123, 	// 91平台账号为空
	ERR_USER_MUSCLE_NOT_ENOUGH=124, 	// 体力不足
	ERR_USER_MUSCLE_BUY_MAX=125, 		// 体力，达到今日购买上限
	ERR_USER_PRESTIGE_NOT_ENOUGH=126, 	// 威望不足
	ERR_USER_PRESTIGE_BUY_MAX=127, 		// 威望，达到今日购买上限
	ERR_USER_NOT_SUPPORT_LANUAGE=128, 	// 注册时，不支持该语言
	ERR_USER_ENERGY_NOT_ENOUGH=129,		// 精力不足
	ERR_USER_SCORE_BOX_NOT_ENOUGH=130,  // 天降财宝不足
	ERR_USER_PAY_GOLD_NOT_ENOUGH=131,   // 充值获得元宝不足
	/// <summary>
	/// The month card can't be extended while 28 or more days remain.
	/// </summary>
	ERR_USER_MONTH_CARD_TIME_CAN_NOT_ADD=132,   // 月卡剩余时间少于28天，无法增加记数
	ERR_USER_BUG_REPORT_TO_QUICK=133,   // bug提交过快
	ERR_USER_BUG_CAN_NOT_CHAT=134,		// bug不能聊天
	
	ERR_HERO_ID_NOT_EXIST=200, 			// 英雄ID不存在
	ERR_HERO_PRO_ID_NOT_EXIST=201, 		// 英雄配置ID，不存在
	ERR_HERO_LV_MAX=202, 				// 英雄等级达到上限
	ERR_HERO_LV_NOT_FULL=203, 			// 英雄等级不满，进阶功能无法使用
	ERR_HERO_COLOR_MAX=204, 			// 英雄进阶，达到上限
	ERR_HERO_COLOR_NOT_FOUND=205, 		// 英雄进阶配置数据没找到
	ERR_HERO_OFFER_NOT_ENOUGH=206, 		// 献祭，伙伴火力值不足
	ERR_HERO_OFFER_CAN_NOT_SELF=207, 	// 不能献祭，自己
	ERR_HERO_IN_TROOP=208, 				// 该伙伴处于编队，不能被献祭
	ERR_HERO_OFFER_ERR=209, 			// 要献祭的伙伴中，没有领队
	ERR_HERO_HAS_MAX=210, 				// 英雄资质，达到最大值
	ERR_HERO_HOUSE_NOT_FOUND=211, 		// 指定id的宿舍没有找到
	ERR_HERO_LV_MAX_THAN_HER_HOUSE=212, // 英雄升级达到宿舍上限
	ERR_HERO_CAN_NOT_SEND=213, 			// 英雄类型不对。不能送礼
	ERR_HERO_STAR_BANNEET_NOT_ENOUGH=214, // 升星瓶数不足
	ERR_HERO_STAR_FULL=215, 			// 星级已满
	ERR_HERO_TURN_COLOR_NOT_ENOUGH=216, // 英雄还没进阶
	ERR_HERO_CHIP_COST_CAN_NOT_0=217, 	// 碎片转换消耗，不能为零
	ERR_HERO_CHIP_ADD_EXP_0=218, 		// 碎片转化，获得的玩家的等级经验为零。
	ERR_HERO_IS_OTHER_SKILL=219, 		// 伙伴身上正装备一个其他伙伴，不能献祭。
	ERR_HERO_SKILL_NULL_ALREADY=220, 	// 已经卸下技能。不能重复卸技能
	
	/// <summary>
	/// The comment says "-1" although the name says zero; the server's meaning is what counts, so
	/// go by that when handling it.
	/// </summary>
	ERR_TROOP_ALL_ID_IS_ZERO=300, 			// 编队数据，全部为-1
	ERR_TROOP_SRC_SEAT_NOT_FOUND=301, 		// 查找原座位id,没有找到
	ERR_TROOP_SRC_SEAT_HERO_NULL=302, 		// 原座位id,没有伙伴
	ERR_TROOP_SEAT_ID_ERR=303, 				// 指定的座位id不存在
	ERR_TROOP_CHANGE_SEAT_SAME=304, 		// 换座位id相同
	ERR_TROOP_HERO_REPEAT=305, 				// 编队全局伙伴ID重复
	ERR_TROOP_HERO_EMERTY=306, 				// 伙伴id为空
	ERR_TROOP_EQUIP_TYPE_ERR=307, 			// 装备类型不正确
	ERR_TROOP_EQUIP_REPEAT_IN=308, 			// 该伙伴除了领兵，都不能装备兵法
	ERR_TROOP_EQUIP_TYPE_MATCH=309, 		// 兵法类型，与英雄类型不符
	ERR_TROOP_HERO_NAME_REPEAT=310, 		// 伙伴名称重复
	
	
	ERR_GATE_ID_NOT_EXIST=400, 				// 关卡ID，数据库不存在
	ERR_GATE_FULL=401, 						// 关卡球达到上限
	ERR_GATE_NOT_OPEN=402, 					// 关卡没有开启
	ERR_GATE_SWEEP_NUM_LESS_ZERO=403, 		// 扫荡关卡次数，小于-0
	ERR_GATE_SWEEP_NOT_WIN=404, 			// 扫荡关卡，还没有关卡过
	ERR_GATE_SWEEP_NUM_TOO_MUCH=405,		// 扫荡关卡，超出次数
	ERR_GATE_CHAPTER_NOT_EXIST=406, 		// 关卡章，不存在
	ERR_GAET_CHAPGER_REWARD_INDEX_ERR=407, 	// 获取的宝箱奖励下标不正确
	ERR_GATE_CHAPTER_HAS_GET_REWARD=408, 	// 关卡章奖励不能重复领取
	ERR_GATE_CHAPTER_STAR_NOT_ENOUGH=409, 	// 关卡章程，星数不足

	ERR_FLOOR_ID_NOT_OPEN=500, 					// 基地区域没开启
	ERR_FLOOR_BUILD_NOT_EXIST=501, 				// 基地区域上，要查询的城池是空也，修不正确
	ERR_FLOOR_PRO_ID_NOT_EXIST=502, 			// 基地，城池配置数据没找到
	ERR_FLOOR_BUILD_PRO_ID_NULL=503, 			// 正在建造的。不能修改
	ERR_FLOOR_BUILD_CD_NOT_REACH=504, 			// 城建建造时间，没有到达
	ERR_FLOOR_MAIN_CITY__LV_NOT_ENOUGH=505, 	// 主城等级不够
	ERR_FLOOR_CD_NOT_FOUND=506, 				// 建造队列中，指定的数据不存在
	ERR_FLOOR_IN_UP_LV=507, 					// 正在升级
	ERR_FLOOR_BUILD_EXIST_ALREADY=508, 			// 建筑物已经存在，不能创建
	ERR_FLOOR_BUILD_CAN_NOT_CREAT=509, 			// 主城，不能创建
	ERR_FLOOR_CAN_NOT_MOVE=510, 				// 特殊城池建筑，开启后不能移动
	ERR_FLOOR_CD_NOT_IN=511, 					// 可以收获，不可以加入cd队列
	ERR_FLOOR_CD_FULL=512, 						// cd队列已满
	ERR_FLOOR_CAN_NOT_GAIN=513, 				// cd时间没到，不能中断cd
	ERR_FLOOR_MAIN_CD_NOT_REACH=514, 			// 主城建筑，收获cd没到
	ERR_FLOOR_MAIN_GAIN_NUM_MAX=515, 			// 主城建筑，今天的收获数量，达到上限
	ERR_FLOOR_MAX_LV=516, 						// 已经最高级
	ERR_BUILD_CAN_NOT_GAIN_THIS_WAY=517, 		// 建筑不能通过这种方式收获
	ERR_BUILD_GAIN_NEW_CD_NO_REACH=518, 		// 领取建造队列奖励cd没到

	
	ERR_WINE_NOT_EXIST=600, 					// 酒馆不存在
	ERR_WINE_LV_ERR=601, 						// 酒馆等级获取错误
	ERR_WINE_SEAT_ID_ERR=602, 					// 酒馆搜索英雄座位错误
	ERR_WINE_SEAT_HAS_BUY=603,			 		// 座位已经购买
	ERR_WINE_SELECT_MAX=604, 					// 达到伙伴收藏上限
	ERR_WINE_CD_NOT_REACH=605, 					// 酒馆的免费cd时间，还没达到
	ERR_WINE_HAS_BUY=606, 						// 当前酒馆搜索座位，已经购买
	ERR_WINE_RECRUIT_CARD_NOT_ENOUGH=607, 		// 酒馆搜索武将，优惠令数量不足
	ERR_WINE_RECRUIT_CARD_IS_TEMP=608, 			// 搜索伙伴，优惠令指定的座位为临时id
	ERR_WINE_REFRESH_CARD_NOT_ENOUGH=609, 		// 刷新优惠令不足
	ERR_WINE_REFRESH_CARD_IS_TEMP=610, 			// 刷新优惠令椅子座位为临时座位
	
	ERR_AEENA_LV_NOT_ENOUGH=700, 				// 竞技场需要等级不够
	ERR_ARENA_SELF_RANK_CHANGE=701, 			// 竟技场中自己排名变化
	ERR_ARENA_SELF_IS_ATK=702, 					// 竞技场中自己已经被攻打
	ERR_ARENA_SELF_IS_DEFEND=703, 				// 竞技场中自己正在防守
	ERR_ARENA_ENEMY_NOT_IN=704, 				// 竞技场中要攻打的人，已经不在竞技场中
	ERR_ARENA_ENEMY_RANK_CHANGE=705, 			// 竞技场中要攻打的人，排名变化了
	ERR_ARENA_ENEMY_IS_ATK=706, 				// 竞技场中要攻打的对手已经被攻打了
	ERR_ARENA_ENEMY_IS_DEFEND=707, 				// 竞技场中要攻打的对手正在防守
	ERR_ARENA_ATK_NUM_NOT_ENOUGH=708, 			// 竞技场攻打次数，不足额
	ERR_ARENA_RANK_HIGH_ALEARDY=709, 			// 竞技场中，本人的排名，已经最高
	ERR_ARENA_NOT_IN_BATTLE=710, 				// 竞技场中，本人，没有打败对手
	ERR_ARENA_ATK_NUM_FULL=711, 				// 竞技场攻打次数，达到上限
	ERR_ARENA_DAILY_REWARD_CD_ERR=712, 			// 竞技场，获取每日奖励时间不对
	ERR_ARENA_AHS_GET_DAILY_REWARD=713, 		// 竞技场，今天已经获取过
	ERR_ARENA_EXCHANGE_ID_NOT_FOUND=714, 		// 竞技场兑换商店，配置id没有找到
	
	ERR_KIT_BAG_FULL=800, 						// 锦囊背包已满
	ERR_KIT_BAG_ITEM_PRO_NOT_FOUND=801, 		// 物品道具，不存在
	ERR_KIT_BAG_EQUIP_PRO_NOT_FOUND=802,		// 装备道具，不存在
	ERR_KIT_BAG_GEM_PRO_NOT_FOUND=803, 			// 宝石道具，不存在
	ERR_KIT_BAG_EQUIP_NOT_FOUND=804,			// 兵法，不存在
	ERR_KIT_BAG_ITEM_NOT_ENOUGH=805, 			// 道具，不足
	ERR_KIT_BAG_TURN_PILL_NOT_ENOUGH=806, 		// 玄丹转换的地方，道具数量不够
	ERR_KIT_BAG_CAN_NOT_SEND=807, 				// 不可以送礼
	ERR_KIT_BAG_NOT_HAS_ITEM=808, 				// 该道具，没有
	ERR_KIT_BAG_TEMP_GOOD=809, 					// 没保存的道具，不能操作
	ERR_KIT_BAG_SEND_NUM_ERR=810, 				// 道具实际剩余使用次数，小于送礼数量
	ERR_KIT_BAG_GEM_NOT_FOUND=811, 				// 宝石没有找到
	ERR_KIT_BAG_EQUIP_IN_TROOP=812, 			// 兵法，处于编队
	ERR_KIT_BAG_IN_TROOP=813, 					// 物品，正在编队中，不能方法。
	ERR_KIT_BAG_EQUIP_HAS_GEM=814, 				// 兵法身上有装备，不能丢弃
	ERR_KIT_BAG_TYPE_CAN_NOT_USE=815, 			// 道具使用范围类型错误
	/// <summary>
	/// 815 and 816 carry the same description, but they are distinct values and may be raised on
	/// different paths.
	/// </summary>
	ERR_KIT_BAC_CAN_NOT_USE=816, 				// 道具使用范围类型错误
	ERR_KIT_BAG_CHIP_CAN_NOT_USE=817, 			// 碎片过量，不能使用
	ERR_KIT_BAG_CHIP_NOT_ENOUGH=818, 			// 碎片不足
	ERR_KIT_BAG_CHIP_IS_TEMP=819, 				// 碎片是零时使用道具
	ERR_KIT_BAG_IS_NOT_CHIP=820, 				// 使用道具，不是碎片
	ERR_KIT_BAG_CHIP_COLOR_ERR=821,				// 碎片品阶错误
	ERR_KIT_BAG_GEM_NOT_ENOUGH=822,				// 宝石，经验不足
	ERR_KIT_BAG_GEM_FULL_LV=823,				// 宝石达到满级
	ERR_KIT_BAG_SCROLL_NUM_NOT_ENOUGH=824,		// 技能书，数量不足
	ERR_KIT_BAG_SCROLL_IS_TEMP=825,				// 技能书，道具是保存的
	ERR_KIT_BAG_ITEM_USE_NUM_ZERO=826,			// 道具剩余使用次数为0
	ERR_KIT_BAG_CAN_NOT_SAIL=827,				// 道具物品不能买卖
	ERR_KIT_BAG_MAGIC_CHIP_PRO_NOT_FOUND=828,	// 法术碎片道具不存在
	ERR_KIT_BAG_MAGIC_PRO_NOT_FOUND=829,		// 法术装备不存在
	ERR_KIT_BAG_MAGIC_MAX_LV=830,				// 法术，达到满级
	ERR_KIT_BAG_MAGIC_CHIP_EXIST=831,			// 已有同一个法术，不能重复抽取
	
	
	/// <summary>
	/// Shop codes begin at 1001, not 1000, so no member has the value 1000.
	/// </summary>
	ERR_SHOP_PRO_ID_NOT_FOUND=1001,				// 商店id配置，没找到
	ERR_SHOP_TODAY_LIMIT_REACH=1002,			// 每人每天，达到次数上限
	ERR_SHOP_ALL_LIMIT_REACH=1003,				// 所有玩家，达到限制次数上限
	ERR_SHOP_QUICK_PRO_NOT_FOUND=1004,			// 快捷购买id没找到，没找到
	ERR_SHOP_BUY_NUM_IS_ZERO=1005,			 	// 快捷购买，购买数量，传给服务器为零
	
	
	ERR_RANKER_NOT_FULL=1100, 					// 伙伴主动技能，副系，没有全部获得
	/// <summary>
	/// 1101 shares its description with 116, yet it is a separate value in the ranker block.
	/// </summary>
	ERR_RANKER_NOT_FULL_FORAGE=1101, 			// 饲料达到上限
	ERR_RANKER_FULL=1102, 						// 伙伴排名，达到上限
	ERR_RANKER_LESS_ZERO=1103, 					// 天赋点小于-0
	/// <summary>
	/// The described ceiling on talent points is 8; a count above that is rejected with 1104.
	/// </summary>
	ERR_RANKER_MORE_THAN_MAX=1104, 				// 天赋点，大于8个
	ERR_RANKER_TELENT_TYPE_ERR=1105, 			// 天赋类型对应的ID，配置数据不存在
	ERR_RANKER_TYPE_ERR=1106, 					// 数据不存在
	ERR_RANKER_TELENT_FULL=1107, 				// 天赋达到上限
	ERR_RANKER_TELENT_POINT_NOT_ENOUGH=1108,	// 天赋点，数量不足
	
	
	ERR_FIELD_MAX=1200, 						// 进度条已满
	ERR_FIELD_GAIN_ONLY=1201, 					// 只能获取一次
	ERR_FILED_FORAGE_HOUSE_FULL=1202, 			// 饲料房子已经装满
	ERR_FIELD_FORATE_HOUSE_NOT_EXIST=1203, 		// 饲料房子不存在
	ERR_FIELD_GAIN_CD_NOT_REACH=1204, 			// 收取时间没到
	
	
	ERR_WINE_SILVER_FULL=1300, 					// 银两储存达到上限
	ERR_WINE_GAIN_CD_NOT_REACH=1301, 			// 收酬劳的时间没到
	ERR_WINE_MAX=1302, 							// 征贤令达到上限
	
	
	ERR_EQUIP_NOT_FOUND=1400, 					// 兵法，没找到
	ERR_EQUIP_FULL=1401, 						// 宝石，装备已满
	ERR_EQUIP_IS_TEMP=1402,				 		// 宝石，装备临时装备
	ERR_EQUIP_LV_NOT_FULL=1403, 				// 兵法等级不够
	ERR_EQUIP_COLOR_FULL=1404, 					// 兵法品质达到上限
	ERR_EQUIP_GEM_NOT_FOUND=1405, 				// 宝石，没找到
	ERR_EQUIP_GEM_REPEAT_ADD=1406, 				// 宝游，装备重复
	ERR_EQUIP_GEM_SEAT_ERR=1407, 				// 宝石装备，座位不匹配
	ERR_EQUIP_GEM_TYPE_REPEAT=1408, 			// 兵法上的宝石，类型重复
	ERR_EQUIP_GEM_TEMP=1409, 					// 临时保存的装备，不能装备宝石
	ERR_EQUIP_TEMP=1410, 						// 临时保存的宝石，不能装备兵法上
	ERR_EQUIP_GEM_NOT_IN_SEAT=1411,  			// 宝石没有装备到任何座位
	ERR_EQUIP_GEM_HAS_FULL_LV=1412,				// 该宝石已经满等级
	

	
	ERR_SKILL_HERO_COLOR_NOT_ENOUGH=1500, 		// 伙伴技能需要进阶
	ERR_SKILL_SLOT_SEAT_OUT_OF_RANGE=1501, 		// 技能索引超出范围
	ERR_SKILL_SLOT_BEFORE_NOT_SKILL=1502, 		// 前一个技能没有卸下来
	ERR_SKILL_OFFER_IN_TROOP=1503, 				// 判断技能献祭，处于编队
	ERR_SKILL_OFFER_CAN_NOT_SELT=1504, 			// 伙伴不能献祭自己
	ERR_SKILL_HERO_LV_NOT_ENOUGH=1505, 			// 伙伴技能，需要升级
	ERR_SKILL_NOT_OFFER=1506, 					// 不能重复献祭相同等级的技能
	ERR_SKILL_HAS_OFFER=1507, 					// 技能已经献祭，不能重复
	ERR_SKILL_HAS_EAT_SKILL=1508, 				// 技能已经失效
	
	ERR_SYSTEM_MAIL_ID_NOT_FOUND=1600,			// 邮件，丢失
	ERR_SYSTEM_MAIL_PRO_ID_NOT_FOUND=1601,		// 邮件道具，丢失
	
	
	ERR_CHAT_CHANNL_ERR=1700, 					// 聊天频道错误
	ERR_CHAT_MSG_TYPE_ERR=1701, 				// 聊天消息类型错误
	ERR_CHAT_MSG_NULL=1702, 					// 聊天信息为空
	ERR_CHAT_SPEAT_CARD_NOT_ENOUGH=1703, 		// 小喇叭不足
	
	
	ERR_ITEM_BOX_ID_NOT_FOUND=1800,				// 道具使用，宝箱id查不到
	
	
	ERR_PAY_PRO_ID_NOT_FOUND=2000,				// 支付配置，丢失
	ERR_PAY_HAS_GET_FIRST_REWARD=2001,			// 首充奖励，已经获得
	ERR_PAY_FIRST_REWARD_CAN_NOT_GET=2002,		// 首充奖励，无法领取
	
	
	ERR_SIGN_IN_PRO_ID_ERR=2100,				// 签到奖励ID，不正确
	ERR_SIGN_IN_GET_REWARD_ALREADY=2101,		// 签到奖励，已经领取
	
	
	/// 精英副本
	ERR_ELITE_NOT_OPEN=2200,  					// 副本未开启
	ERR_ELITE_PRO_NOT_FOUND=2201, 				// 副本配置没找到
	ERR_ELITE_ATK_NUM_IS_ZERO=2202, 			// 攻击次数，没有次数了
	ERR_ELITE_ATK_WIN_FULL=2203, 				// 精英关卡，胜利次数达到上限
	ERR_ELITE_ATK_NEED_GOLD=2204, 				// 重置精英关卡，次数，需要元宝
	ERR_ELITE_ATK_NUM_FULL=2205, 				// 精英关卡，重置次数已满
	ERR_ELITE_NOT_WIN=2206, 					// 精英关卡，未胜利
	ERR_ELITE_ATK_TIME_OVER=2207, 				// 精英副本，购买次数，已经达到vip玩家上限
	/// <summary>
	/// No description is given for this value; keep the number as is.
	/// </summary>
	ERR_ELITE_NORMAL_NOT_USE_ALL=2208,
	
	
	/// 掠夺
	ERR_PLUNDER_ATK_NUM_NOT_ENOUGH=2300, 		// 掠夺次数不足
	ERR_PLUNDER_ATK_NUM_FULL=2301, 				// 掠夺次数，已达到上限
	ERR_PLUNDER_NOT_REFRESH=2302, 				// 掠夺需要刷新
	ERR_PLUNDER_ATK_CD_NOT_REACH=2303, 			// 掠夺，cd时间没到 
	ERR_PLUNDER_ATK_NOT_NEED_CLEAR=2304, 		// 掠夺，不需要清除cd，已经清除
	
	
	ERR_GM_NOT_FORMAT_ERR=2400, 				// GM命令，格式不对
	
	ERR_ACTIVITY_NOT_OPEN=2600, 				// 活动，没有开启
	ERR_ACTIVITY_CAN_NOT_ENTER=2601, 			// 活动，无法进入
	
	/// 仙界试炼
	ERR_ADVANCE_ID_NOT_FOUND=2700, 				// 仙界试炼，配置id，没找到
	ERR_ADVANCE_HAS_FULL=2701, 					// 仙界试炼，关卡全部通过
	
	
	/// 降妖伏魔
	ERR_DEVIL_ID_NOT_FOUND=2800, 				// 降妖，配置id，没找到
	ERR_DEVIL_FINISH_ALREADY=2801, 				// 降妖，关卡已经通过
	ERR_DEVIL_ENTER_ALREADY=2802, 				// 降妖，关卡已经挑战多次
	ERR_DEVIL_NEED_ENTER=2803, 					// ，降妖，关卡未挑战
	
	
	/// 寻宝
	ERR_TREASURE_SLIVER_PRO_NOT_FOUND=2900,		// 寻宝，银两配置数据，没找到
	ERR_TREASURE_SLIVER_HAS_SELECT=2901,		// 寻宝，银两已经搜索到
	ERR_TREASURE_SLIVER_NOT_OPEN=2902,			// 寻宝，银两场景没开启，无法操作
	ERR_TREASURE_DEAD_OVER=2903,				// 寻宝，等级，已到达上限
	ERR_TREASURE_SEARCH_NUM_OVER=2904,			// 寻宝，摇铃，次数达到上限
	ERR_TREASURE_HAS_GET_REWARD=2905,			// 寻宝，阶段性宝箱，已经提取
	ERR_TREASURE_MATCH_NOT_BATTLE=2906,			// 寻宝，匹配对手没有找到
	ERR_TREASURE_CAN_NOT_BATTLE=2907,			// 寻宝，对手匹配次数为零，无法挑战
	
	ERR_SET_TEACH_HAS_ALREADY=3000, 			// 设置师徒，已经设置
	ERR_SET_TEACHER_CAN_NOT_SELF=3001, 			// 设置师傅，不能是自己
	ERR_SET_HAS_NO_THIS_STUDENT=3002, 			// 师徒关系，收取没有这个徒弟
	ERR_SET_LV_NOT_ENOUGH_TO_REWARD=3003, 		// 师徒系统，徒弟等级不够，无徒获取奖励
	ERR_SET_ACTIVITY_NUM_NULL=3004, 			// 活跃度为零，不能催促挑战关卡
	ERR_SET_ACTIVITY_NUM_FOUND=3005, 			// 徒弟活跃度查询不到
	ERR_SET_ACITIVIY_PRO_IN_NOT_FOUND=3006, 	// 活力值配置文件没找到
	ERR_SET_ACTIVITY_CARD_TYPE_UNITY=3007,		// 激将卡类型不符合条件
	ERR_SET_ACTIVITY_CARD_HAS_USE=3008,			// 激将卡已经使用过
	
	/// 主线任务
	ERR_MAIN_TASK_NOT_FOUND=3100,				// 主线任务配置没找到
	ERR_MAIN_TASK_PRO_NOT_FOUND=3101,			// 主线任务配置文件没找到
	ERR_MAIN_TASK_NOT_FINISH=3102, 				// 主线任务没完成
	ERR_MAIN_TASK_GET_REWARD_ALREADY=3103,		// 主线任务已经领取过
	
	/// 每日任务
	ERR_DAILY_TASK_NOT_FOUND=3200,				// 每日任务没找到 
	ERR_DAILY_TASK_HAS_GET_REWARD=3201,			// 每日任务已经获取过奖励 
	ERR_DAILY_CAN_NOT_GET_REWARD=3202, 			// 每日任务不能领取奖励
	
	
	/// 秘境试炼
	ERR_SECRET_SHOP_HAS_NOT=3400,				// 秘境商店获取没有获取		
	ERR_SECRET_SHOP_BUY_MAX=3401,				// 秘境试炼购买商品食品到达上限
	ERR_SECRET_ITEM_NOT_BUY_REPEAT=3402,		// 秘境试炼商品已经购买，重复购买
	

	/// 星魂
	ERR_STAR_SOUL_SEAT_ERR=3600,				// 星魂装备坐标不对
	ERR_STAR_SOUL_HAS_COMPOSE=3601,				// 星魂已经装备
	
	/// 威望
	ERR_PRESTIGE_PRO_NOT_FOUND=3800,			// 威望配置信息不存在
	ERR_PRESTIGE_CAN_NOT_BUY_ZERO=3801,			// 威望购买次数为零
	
	
	/// 在线奖励
	ERR_ONLIEN_REWARD_NOT_FOUND=3900,			// 在线奖励，配置没找到
	ERR_ONLINE_REWARD_TIME_NOT_REACH=3901,		// 在线奖励，没到达领取奖励时间
	ERR_ONLINE_REWARD_HAS_GET=3902,				// 在线奖励，今日已获取
	
	
	/// 新服冲刺
	ERR_NEW_REWARD_HAS_GET=4000,				// 新服冲刺，当天已经领取
	
	
	/// 月卡
	ERR_MONTH_CARD_NOT_HAS_NOT=4100,			// 月卡，不存在
	ERR_MONTH_CARD_HAS_GET=4101,				// 月卡，今天已经领取
	
	
	/// 金币兑换
	ERR_GOLD_EXCHANGE_NUM_ZERO=4200,			// 金币兑换，兑换次数不足
	ERR_GOLD_EXCHANGE_NUM_FULL=4201,			// 金币兑换，兑换次数达到上限
	ERR_GOLD_EXCHANGE_PRO_ID_ERR=4202,			// 金币兑换，关联配置id错误
	
	
	/// 幸运宝箱
	ERR_LUCKY_BOX_PRO_NOT_FOUND=4300,			// 幸运宝箱配置表格不存在
	ERR_LUCKY_BOX_COPPER_FULL=4301,				// 穿云箭达到上限
	
	/// 强制更新
	ERR_PLAT_VERSION_TOO_LESS=4700,				// // 不存在体统对应的渠道更新记录
	
	ERR_LEAGUE_CREATE_NAME_NULL=4800,			// // 军团名称为空
	ERR_LEAGUE_CREATE_NOTICE_NULL=4801,			// // 军团宣言为空
	ERR_LEAGUE_HAS_IN=4802,						// // 已经在军团内
	ERR_LEAGUE_ENTER_LV_NOT_ENOUGH=4803,		// // 加入军团时，主城等级不够
	ERR_LEAGUE_NICKNAME_REPEAT=4804,			// // 昵称重复
	ERR_LEAGUE_NOT_IN=4805,						// // 军团系统，玩家没有军团等级
	ERR_LEAGUE_LIST_NOT=4806,					// // 军团列表为空
	ERR_LEAGUE_NOT_FOUND=4807,					// // 军团没找到
	ERR_LEAGUE_FULL=4808,						// // 军团已经达到上限人数
	ERR_LEAGUE_CAN_NOT_ENTER=4809,				// // 该军团加入模式无法自由加入
	ERR_LEAGUE_HAS_REQ=4810,					// // 已经加入军团请求，无法再次处理
	ERR_LEAGUE_POWER_NOT_ENOUGH=4811,			// // 职权体验
	ERR_LEAGUE_REQ_HAS_EXE=4812,				// // 加入申请已经处理
	ERR_LEAGUE_USER_HAS_IN=4813,				// // 申请加入的用户已经有军团
	ERR_LEAGUE_LEAGER_CAN_NOT_EXIT=4814,		// // 军团长无法退出
	ERR_LEAGUE_USER_NOT_IN=4815,				// // 用户无法加入军团
	ERR_LEAGUE_USER_IS_FULL=4816,				// // 军团人数已达上限
	ERR_LEAGUE_IS_LEAST=4817,					// // 已经是最低等级的职位
	ERR_LAGUE_DONATE_MAX=4818,					// // 组织捐献，已达上限
	ERR_LEAGUE_DONATE_SLIVER_NOT_ENOUGH=4819,	// // 捐献，银两不足
	ERR_LEAGUE_CONTRIBUTION_NOT_ENOUGH=4820,	// // 军团贡献不足
	ERR_LEAGUE_LV_NOT_ENOUGH=4821,				// // 军团等级不足
	ERR_LEAGUE_CREATE_LV_NOT_ENOUGH=4822,		// // 军团创建时，等级不够
	ERR_LEAGUE_EXIT_CD_NOT_REACH=4823,			// // 军团退出时，CD时间没到
	ERR_LEAGUE_DAILY_REQ_ENTER_NUM_MAX=4824,	// // 军团，加入请求，达到上限
	ERR_LEAGUE_DONATE_GOLD_MAX=4825,			// // 军团元宝捐献，达到上限
	
	
	/// 符文
	ERR_RUNES_KIT_BAG_FULL=4900,				// // 符文背包已满
	ERR_RUNES_NOT_FOUND=4901,					// // 符文不存在
	ERR_RUNES_IN_TROOP=4902,					// // 符文已经上阵
	ERR_RUNES_LV_FULL=4903,						// // 符文已经满级
	ERR_RUNES_EXP_ZERO=4904,					// // 符文经验为零
	ERR_RUNES_CHIP_NOT_ENOUGH=4905,				// // 符文碎片不足
	ERR_RUNES_TYPE_SAME=4906,					// // 符文类型，上阵类型唯一，无法同时装备
	ERR_RUNES_NOT_SELECT_AUTO_DEPOSE=4907,		// // 没选自动装备功能
	
	
	
	ERR_PAY_ONE_REWARD_NOT_FOUND=5000,			// // 单笔充值奖励数据没找到
	ERR_PAY_ONE_REWARD_NOT_ENOUGH=5001,			// // 单笔充值，充值金额不足
	
	
	ERR_CHIP_EXCHANGE_FULL=5100,			// // 碎片兑换，兑换武将碎片达到上限
	ERR_CHIP_NUM_ERR=5101,					// // 没有该碎片，碎片数量不足	
	
	
	/// <summary>
	/// The boss wait-phase time that is set must not include the starting value.
	/// </summary>
	ERR_LEAGUE_BOSS_SET_TIME_ERR=5200,		// // 军团Boss，等待阶段，设置时间包含起始值。
	ERR_LEAGUE_BOSS_HP_ZERO=5201,			// // 军团boss，血量为零
	ERR_LEAGUE_BOSS_CAN_NOT_START=5202,		// // 军团boss系统，无法开启
	ERR_LEAGUE_BOSS_ATK_NUM_0=5203,			// // 军团boss，没有挑战次数
	
	
	ERR_LEAGUE_TASK_HAS_GET_REWARD=5300,	// // 军团任务，已经获取过奖励
	ERR_LEAGUE_TASK_NOT_FINISH=5301,		// // 军团任务，尚未完成，无法领取
	
	
	ERR_LEAGUE_WAR_ENEMY_OUT=5400,			// // 军团战，挑战对手，已经不在视线中
	ERR_LEAGUE_WAR_USER_WAS_NOT_IN=5401,	// // 军团战中，本玩家已经不在军团战中
	ERR_LEAGUE_WAR_START_NOT_REACH=5402,	// // 军团战，战斗尚未开启
	ERR_LEAGUE_WAR_ATK_NUM_0=5403,			// // 军团战，没有战斗次数不足
	ERR_LEGGUE_WAR_LIFE_ZERO=5404,			// // 军团战，生命为零
	ERR_LEAGUE_WAR_ATK_REPEAT=5405,			// // 军团战，重复攻击
	ERR_LEAGUE_WAR_IS_BE_ATK=5406,			// // 军团战，已经被攻击，需要重新匹配对手
	/// <summary>
	/// When this arrives, league information has to be cleared before the league war can be entered
	/// again.
	/// </summary>
	ERR_LEAGUE_WAR_USER_ENTER_TO_LATE=5407,	// // 军团战，该玩家加入军团战，太晚，检测是否攻击，军团战会进入报错，需要清掉军团信息。
	
	
	ERR_TEAM_BATTLE_HAS_IN=5500,			// // 组队副本，已经加入其他房间
	ERR_TEAM_BATTLE_ROOM_FULL=5501,			// // 组队副本，房间已满
	ERR_TEAM_BATTLE_ROOM_NOT_EXIST=5502,	// // 组队副本，离开房间已经不存在
	ERR_TEAM_BATTLE_NOT_IN_ROOM=5503,		// // 组队副本，没有加入到任何房间
	ERR_TEAM_BATTLE_NOT_LEADER=5504,		// // 离开队长才能踢人
	ERR_TEAM_BATTLE_SEAT_NOT_USER=5505,		// // 踢人时，指定的座位，没有玩家
	ERR_TEAM_BATTLE_CAN_NOT_KICK_SELF=5506,	// // 组队副本，不能踢自己
	ERR_TEAM_BATTLE_START_BATTLE=5507,		// // 组队副本，已经战斗开始
	ERR_TEAM_BATTLE_PWD_ERR=5508,			// // 组队副本，密码错误
	ERR_TEAM_BATTLE_ATK_NUM_NOT_ENOUGH=5509,// // 执子副本，次数不足
	ERR_TEAM_BATTLE_USER_NOT_READY=5510,	// // 组队副本，用户还没准备好
	ERR_TEAM_BATTLE_NOT_IN_MAP=5511,		// // 组队副本，用户没有在地图里
	ERR_TEAM_HAS_IN_MAP_END=5512,			// // 组队副本，已经此关卡，已经通关
	ERR_TEAM_LIFE_IS_ZERO=5513,				// // 组队副本，生命为零
	/// <summary>
	/// Each team-battle move must be exactly one step; any other step size is rejected with 5514.
	/// </summary>
	ERR_TEAM_ACTION_TYPE_ERR=5514,			// // 组队副本，行走步伐数值不等于1，异常情况
	ERR_TEAM_BATTLE_BOSS_HAS_DIE=5515,		// // 组队副本，Boss已经被击败，再次挑战
	ERR_TEAM_BATTLE_ATK_NUM_BUY_MAX=5516,	// // 组队副本，次数购买，达到上限
	
	ERR_FIVE_STAR_NOT_KICK=5700,				// // 5星神将，踢球事件
	ERR_FIVE_STAR_HAS_GET_REWARD=5701,			// // 5星神将，已经领取奖励
	ERR_FIVE_STAR_REWARD_TIME_NOT_REWARD=5702,	// // 5星神将，未到领取时间
	
	
	ERR_PAY_SUM_NOT_FOUND=6000,					// // 累充数据不存在
	ERR_PAY_SUM_HAS_GET_REWARD=6001,			// // 领取累充奖励
	ERR_PAY_SUM_GOLD_NOT_ENOUGH=6002,			// // 累充元宝额度不足
	
	
	// 命运之鼎
	ERR_FATE_HERO_NOT_OPEN=6100,			// // 命运之鼎没有开启
	ERR_FATE_FULL_LV=6101,					// // 命运达到满级
	ERR_FATE_DICE_NUM_NOT_ENOUGH=6102,		// // 骰子数量不足
	ERR_FATE_LV_NOT_ENOUGH=6103,			// // 命运之鼎，等级不足
	ERR_FATE_DAILY_DICE_NUM_MAX=6104,		// // 骰子，每日达到上限
	
	// 筹码掠夺
	ERR_CHIP_PLUNDER_NUM_NOT_ENOUGH=7100,// // 筹码掠夺，掠夺次数不足
	ERR_CHIP_PLUNDER_NOT_MATCH_ENEMY=7101,// // 筹码掠夺，匹配对手没有
	ERR_CHIP_PLUNDER_NOT_SELECT_CHIP=7102,
	ERR_CHIP_PLUNDER_LIST_NOT_HAS_USER=7103,// // 筹码掠夺，主城排行榜上没有没有用户。
	ERR_CHIP_PLUNDER_NOT_START_BATTLE=7104,// // 筹码掠夺，采集阶段，不能战斗
	
	
	/// <summary>
	/// From here the values jump to 10001 and 20000, well above the feature blocks, so they can't
	/// clash with feature codes.
	/// </summary>
	ERR_USER_LOGIN_TO_FAST=10001,	// // 玩家登陆请求过快
	
	
	/// <summary>
	/// Codes 20000 to 20002 are control-server instructions rather than failures for a single
	/// request: close loading, show text, open a window.
	/// </summary>
	ERR_CONTROL_SERVER_CLOSE_LOADING=20000,	// // 控制服务器，接收关闭游戏的loading
	ERR_CONTROL_SERVER_TEXT=20001,	// // 控制服务器，接收控制服务器的文本消息
	ERR_CONTROL_SERVER_WINDOW=20002,	// // 控制服务器，弹出窗口
	
	
}
