/*
 * Declares the record types that hold rows of the downloaded configuration tables, mostly as
 * public fields filled from outside. A few of them parse a tab-separated row in their own
 * constructor. Those constructors read cells left to right with a running index. FightingScorePro
 * uses TryParse and logs bad cells, while the others use int.Parse. Several types read shared
 * tables through Singleton<UserDataManager>.Instance.downLoadDataManager, either when constructed
 * (QuickBuyPro) or on each call (ElitePro, UserAttrPro, ChatMsg), so those tables must already be
 * loaded. The remaining members add small lookups, sorting and display formatting.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One shop row. The price only has meaning together with its currency in tPriceType, and tBuyLimit
/// only together with the kind of limit in tLimitType.
/// </summary>
public class ShopPro {
	
	public  int tId;                               //自增ID
	public  TableType tTableType;                  //物品类型
	public  int       tGoodsId;                    //物品或装备ID
	public  PriceType tPriceType;                  //货币类型
	public  int       tPrice;                      //商品价格
	public  ShopLimitType tLimitType;              //限购类型
	public  int       tBuyLimit;                   //限购次数
    /// <summary>
    /// tIsShow is an int flag, while tIsDiscount and tIsDestiny are already bools.
    /// </summary>
    public int tIsShow;								//1：显示，0：隐藏											
	public  int       tVipLv;                      //Vip等级限制
	public  int       tIsControlByVip;             //是否受Vip控制
	public  ShopShowType tShowType;				   //商城类型
	public  int       tSort;                       //商品顺序
	public  int       tUserLvLimit;                //商品开放的等级
	public  bool       tIsDiscount;                //是否折扣
    public  bool      tIsDestiny;                  //是否是命运商店
}

public class BuildCdPricePro {
	
	public int tNum;                                       //建筑CD数值
	public int tCostGold;                              //建筑cd话费金币数
}
/// <summary>
/// Per-VIP-level purchase count for one shop row, which tShopProId identifies.
/// </summary>
public class VipShopPro {
	
	public int tVipLv; //VIp等级                                                                
	public int tShopProId;//商店表ID
	public int tCanBuyNum;//这个vip等级对应这个商品可以购买的次数
	
}
/// <summary>
/// Integer constant keyed by IntProEnum, with its description stored alongside.
/// </summary>
public class IntPro {
	
	public IntProEnum tId;
	public int tValue;                                                                    
	public string tDesc;                                                                    
}
public class IntBasePro {
	public IntBaseProEnum tId;
	public int tValue;
	public string tDesc;
}
public class StrPro {
	
	public StrProEnum  tId;
	public string      tValue;
} 
/// <summary>
/// Per-level quality odds, with one integer for each quality tier from gray to gold.
/// </summary>
public class WineLevelInfoPro {
	
	public int tLv; //等级
	public int tGrayRate; //灰色品质概率
	public int tGreenRate;//绿色
	public int tBlueRate;//蓝色品质概率
	public int tPurpleRate;//紫色
	public int tGoldRate; // 金色
}
public class HeroColorPro {
	
	public HeroColorTypeEnum tColorType;                       //品质类型
	public string       tColorName;                        //品质名称
	public int          tColorAdd;                         //品质加成，取值0-100
	public int          tTurnCostSliver;                   //转换消耗银两
	public int          tOpenSkillNum;                     //开启大师技能的星级
	/// <summary>
	/// Initialised to an empty list so turn costs can be added without a null check.
	/// </summary>
	public List<HeroTurnCost> mHeroTurnCostList = new List<HeroTurnCost>();           //武将转换消耗组
	public CommonColorTypePro mCommonColorTypePro;
}
public class HeroTurnCost {
	
	public TableType tTurnTableType;                       //消耗类型
	public int       tTurnCostId;                          //消耗id
	public int       tTurnCostNum;                         //消耗number
}
/// <summary>
/// All levels of one talent type, keyed by level.
/// </summary>
public class RankerTelentProListByType {
	public RankerSkillTypeEnum tTelentType;
	public Dictionary<int,RankerTelentPro> mRankerTelentProList = new Dictionary<int,RankerTelentPro>(); //key为等级
	/// <summary>
	/// Returns the entry for lv, or null when that level is not in the table, for example a level
	/// past the last one defined.
	/// </summary>
	public RankerTelentPro GetRankerTelentPro(int lv){
		if(mRankerTelentProList.ContainsKey(lv)){
			return mRankerTelentProList[lv];
		}
		return null;
	}
}
public class RankerTelentPro {   //天赋详细属性表
	public RankerSkillTypeEnum tTelentType;
	public int tLv;
	public int tCostPoint;
	public int tIncValue;
}
/// <summary>
/// Talent descriptions for one ranker type, keyed by skill type.
/// </summary>
public class RankerTelentTypeList {
	public RankerTypeEnum mmRankerTypeEnum;
	public Dictionary<RankerSkillTypeEnum , RankerTelentTypePro> mRankerTelentTypeProList=new Dictionary<RankerSkillTypeEnum , RankerTelentTypePro>();
}
public class RankerTelentTypePro {    //天赋信息表
	public RankerSkillTypeEnum mRankerSkillTypeEnum;
	public RankerTypeEnum mRankerTypeEnum;
	public string tImg;
	public string tName;
	public string tDesc;
}
/// <summary>
/// Rank definitions of one ranker type, keyed by level. Each RankerTypePro carries its unlock level
/// and the linked RankerPro.
/// </summary>
public class RankerTypeByLvPro {
	public RankerTypeEnum tRankerType;
	public Dictionary<int,RankerTypePro> mRankerTypeProList = new Dictionary<int, RankerTypePro>();//key为等级
}
public class RankerTypePro{
	public RankerTypeEnum tRankerType;
	public int UnLockLevel;
	public int tRankerProId;
	public RankerPro mRankerPro;
}
/// <summary>
/// Exposes a user attribute as an ICard that has no description, colour or count of its own.
/// </summary>
public class UserAttrPro : ICard {
    public AttrType tId;
    public string tName;
    public string tImg;
    public string tDesc;

    public TableType GetTableType() {
        return TableType.TABLE_TYPE_ATTR;
    }

    #region ICard

    /// <summary>
    /// The AttrType enum value doubles as the card id.
    /// </summary>
    public int GetId() {
        return (int)tId;
    }

    public string GetName() {
        return this.tName;
    }

    public string GetImg() {
        return this.tImg;
    }
    public string GetDesc() {
        return string.Empty;
    }

    /// <summary>
    /// Returns 0, whereas GemPro counts as 1.
    /// </summary>
    public int GetNum() {
        return 0;
    }
    /// <summary>
    /// Both colour members log an error when called. This one returns an empty string, and
    /// GetCommonColor returns the gray common colour from the downloaded table.
    /// </summary>
    public string GetColorRGB() {
        Debuger.LogError("userattrPro GetColorRGB");
        return string.Empty;
    }

    public CommonColorTypePro GetCommonColor() {
        Debuger.LogError("userattrPro GetCommonColor");
        return Singleton<UserDataManager>.Instance.downLoadDataManager.mCommonColorTypeList[CommonColorTypeEnum.OOMMON_COLOR_GRAY];
    }
    #endregion
}

public class SystemMailPro {
    public int tId;
    public string tActivityImgName;              //活动宣传图
    public string tTitle;                       //标题
    public string tSendName;                    //发送者名称
    public string tDesc;                        //描述
    public string tTimeStr;                     //时间表达字符串
    public bool tIsNeedShowActivities;          //是否需要展示活动
    public int endEpoch;
    public RewardGoodPro mRewardImg;            //活动宣传图标
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
    /// <summary>
    /// Formats endEpoch through TimeManager on every read instead of storing the text.
    /// </summary>
    public string tRemainTimeStr {
        get {
            return TimeManager.GetTimeAfterStr(this.endEpoch);
        }
    }

}



/// <summary>
/// Up to five integers and two strings attached to a chat message, together with its notice type.
/// </summary>
public class ChatMsgIncValue {

    public NoticeMsgTypeEnum mNoticeMsgTypeEnum;
    public int mValueInt1;
    public int mValueInt2;
    public int mValueInt3;
    public int mValueInt4;
    public int mValueInt5;
    public string mValueStr1;
    public string mValueStr2;
}

public class ChatMsg {
   
    public int mMsgId;
    public ChannelTypeEnum mChannelTypeEnum;
    public ChatMsgTypeEnum mChatMsgTypeEnum;
    public CountryTypeEnum mCountryTypeEnum;
    public int mUserId;
    public string mUserName;
    public string mMsgText;
    /// <summary>
    /// Created along with the message, so the extra values can be set without a null check.
    /// </summary>
    public ChatMsgIncValue mChatMsgIncValue = new ChatMsgIncValue();

    /// <summary>
    /// The shown text comes from the chat data manager, which receives the whole message, not only
    /// mMsgText.
    /// </summary>
    public string GetMsgText() {
        return Singleton<UserDataManager>.Instance.mChatDataManager.GetChatMsgText(this);
    }
}

public class GemColorTypePro {
    public GemColorType tColorType;
    public int tSendPrice;
}
public class ItemBoxRewardPro {
    public ColorPro mColorPro;
    public RewardGoodPro mRewardGoodPro;
}
public class ItemBoxPro {
    public int tId;
    public string tName;
    public string tDesc;
    public string tIconDesc;
    public string tImg;
    public int tOpenLv;
    public string tUnOpenStr;
    public int tNeedKeyId;
    public ItemPro mNeedKitPro;
    public List<ItemBoxRewardPro> mItemBoxRewardPro = new List<ItemBoxRewardPro>();

}
public class ColorPro {
    public ColorEnum tId;
    public string tName;//名称
    public string tRGB; //RGB颜色

    /// <summary>
    /// Wraps tRGB in square brackets, so a tRGB of "ff8800" gives "[ff8800]". A colour whose id is
    /// the enum's zero value gives an empty string instead.
    /// </summary>
    public string GetRGBLabel() {
        if (this.tId == 0) {
            return string.Empty;
        }
        string rgbStr = string.Empty;
        rgbStr += "[";
        rgbStr += this.tRGB;
        rgbStr += "]";
        return rgbStr;
    }

}
public class ArenaExchangePro {
    public int tId;
    public string tTitle;//标题
    public string tImg;//图标
    public string tPriceStr;//价格
    public string tDesc;//描述
    public UserAttrPro mUserAttrPro;//消耗物品种类
    public int tCostNum;//消耗物品数量
    public int tIncPrestigeScore;//增加声望数
}

public class VipLvPro {
    public int tLv;
    public int tNeedGold;
    public string tDesc;
    public int tSpeedLv;//行军速度
    public int tBuyMuscleNum;//体力购买次数
    public int tCopperBoxBuyLimit;//铜宝箱购买次数上限
    public int tDailyFateShopBuyNum;//命运商店购买次数限制
    public int tDailyCanRefreshPracticeNum;//每日可以刷新同修次数
}

public class PaymentPro {
    
    public int tId;
    public string tImg;
    public int tRmb;
    public int tAddGold;
    public int tExtraAddGold;
    public int tLimitBuyNum;
    public int tLimitAddGold;
    public int tSort;
    public bool tIsNeedShow;
    public string tTStoreId;
    public string tGooglePlayId;
    public string tIOSID;
    public float tHGIOSUSDPrice;
    
}

public class SignInPro {
    public int tId;
    public RewardGoodPro mRewardGoodPro;

}
/// <summary>
/// mSeatHeroList starts null and must be assigned before GetMainHeroPro, GetAllHp or tMainHeroName
/// is used.
/// </summary>
public class ElitePro {
    public int tId;
    public string tName;
    public string tDesc;
    public int tChapterId;
    public int tMainHeroSeatId;
    public int[] mSeatHeroList = null;
    public int tDailyWinNum;
    public int tDailyGoldAtkNum;
    public int tOpenCondition;
    public RuleTypeEnum tRuleType;
    public EliteTypeEnum tType;
    public int tCostMuscle;
    public string tBGUp;
    public string tBGDown;
    public int tGoldAtkCost;
    /// <summary>
    /// Reads the name from GetMainHeroPro, so the main hero must be present in gateHeroProData.
    /// </summary>
    public string tMainHeroName {
        get {
            return this.GetMainHeroPro().tName;
        }
    }
    public List<RewardGoodPro> mRewardGoodList = new List<RewardGoodPro>();

    /// <summary>
    /// tMainHeroSeatId is 1-based: seat 1 reads mSeatHeroList[0]. The hero id found there is looked
    /// up in gateHeroProData. When it is absent, an error naming the seat, elite and hero ids is
    /// logged and null is returned.
    /// </summary>
    public HeroPro GetMainHeroPro() {
        int mainHeroProId = this.mSeatHeroList[tMainHeroSeatId - 1];
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData.ContainsKey(mainHeroProId)) {
            return Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[mainHeroProId].heroPro;
        }
        Debuger.LogError("Main Hero not found, seatId = " + tMainHeroSeatId + " eliteProId = " + this.tId + " mainHeroProId = " + mainHeroProId);
        return null;
    }
    //获取总血量
    public int GetAllHp() {
        // Adds tHp for each seat whose hero id is in gateHeroProData. Ids missing from the table
        // add nothing, so a list with no known ids gives 0. An id repeated across seats is counted
        // once per seat.
        int result = 0;
        Dictionary<int, HeroData> proDict = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData;
        foreach (var heroProId in mSeatHeroList) {
            if (proDict.ContainsKey(heroProId)) {
                result += proDict[heroProId].tHp;
            }
        }
        return result;
    }
}
public class EliteChapterPro {
    public int tId;
    public string tName;
    public int tHeroProId;
    public HeroPro mHeroPro; 
    /// <summary>
    /// Unlike the list fields elsewhere in this file, this dictionary starts null and must be
    /// assigned before use.
    /// </summary>
    public Dictionary<int, ElitePro> mEliteProList = null;
}




public class FightingTimePro {
    public int tId;
    public float tValue;
    public string tDesc;
    /// <summary>
    /// Row layout: id, integer value, description.
    /// </summary>
    public FightingTimePro(string info) {

        int columnNum = 3;
        string[] strArray = info.Split(new char[] { '\t' });

        if (strArray.Length < 3) {
            Debuger.LogError("LoadEliteChapterPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strArray.Length);
        }
        int index = 0;
        this.tId = int.Parse(strArray[index++].Trim());
        // The stored value is the integer cell times 0.001, so 1500 becomes 1.5.
        this.tValue = int.Parse(strArray[index++].Trim()) * 0.001f;
        // The description is kept untrimmed.
        this.tDesc = strArray[index++];
    }
}


public class FightingValuePowerPro {
    public FightingValuePowerEnum tFightingValuePowerEnum;
    public float tValue;
    public string tDesc;
    public FightingValuePowerPro(string info) {

        int columnNum = 3;
        string[] strArray = info.Split(new char[] { '\t' });

        if (strArray.Length < 3) {
            Debuger.LogError("LoadEliteChapterPro columnNumErr expect columnNum = " + columnNum + " reality columnNum = " + strArray.Length);
        }
        int index = 0;
        // The first cell is cast to FightingValuePowerEnum. The second is scaled by 0.001 as in
        // FightingTimePro, so 250 gives 0.25.
        this.tFightingValuePowerEnum = (FightingValuePowerEnum)int.Parse(strArray[index++].Trim());
        this.tValue = int.Parse(strArray[index++].Trim()) * 0.001f;
        this.tDesc = strArray[index++];
    }
}

/// <summary>
/// A notice template: tFormatMsg together with its integer and string value arrays.
/// </summary>
public class NoticeMsgTypePro {

    public NoticeMsgTypeEnum tId;
    public string tFormatMsg;
    public int[] mIntValueArr;
    public string[] mStrValueArr;
}
public class NumPro {
    public int tId;
    public string tName;
}

public class ActivityPro {

    public int tId;
    public ActivityTypeEnum tType;
    public int tModuleId;
    public HeroPro mHeroPro;
    public string tName;
    public int tIsNeedShow;
    public string tOpenStr;
    public string tRewardStr;
    public CountryTypeEnum tCountryNeed;
    public string tCannotEnterDesc;
    public int tSortId;

}

/// <summary>
/// Links one advance-activity entry to its hero, its elite stage and the most times it can be
/// crossed.
/// </summary>
public class ActivityAdvanceElitePro {
    public int tId;
    public HeroPro mHeroPro;
    public string tRewardStr;
    public ElitePro mElitePro;
    public int tCrossMaxNum;
    public string tRecommentStr;
}
public class ActivityAdvancePro {
    public int tId;
    /// <summary>
    /// Entries keyed by int. The dictionary is created empty so rows can be added directly.
    /// </summary>
    public Dictionary<int, ActivityAdvanceElitePro> mActivityAdvanceEliteProList = new Dictionary<int, ActivityAdvanceElitePro>();

}
public class TaskMainTypePro {
    public TaskMainTypeEnum tId;
    public int tSort;
    public string tIconImg;
}
public class TaskMainPro {
    public int tId;
    public TaskMainTypeEnum tType;
    public string tDescForUser;
    public string tTitle;
    public RuleRewardPro mRuleRewardPro;
    public TaskMainTypePro mTaskMainTypePro;

}
public class TaskDailyTypePro {
    public TaskDailyTypeEnum tId;
    public string tIconImg;

}
public class TaskDailyPro {
    public int tId;
    public TaskDailyTypePro mTaskDailyTypePro;
    public string tDescForUser;
    public string tTitle;
    public int tSort;
    public int tOpenLvMin;
    public int tOpenLvMax;
    public RuleRewardPro mRuleRewardPro;
    /// <summary>
    /// A fixed seven-slot array allocated up front, so indexes 0 to 6 can be assigned without a
    /// null check.
    /// </summary>
    public int[] tValue = new int[7];
}

/// <summary>
/// An activity row that also links to its advance-activity data.
/// </summary>
public class ActivityChildAdvancePro : ActivityPro {
    public ActivityAdvancePro mAdvancePro;
    
}
public class ActivityDevilPro {
    public int tId;
    public int tLv;
    public ElitePro mElitePro;
    public string tRewardStr;
    public HeroPro mHeroPro;
}
/// <summary>
/// Adds no members; the subclass type alone marks this kind of activity.
/// </summary>
public class ActivityChildDevilPro : ActivityPro {

}
public class ActivityTreasurePro {
    public int tId;
    public string tRuleStr;
}
/// <summary>
/// Adds no members; the subclass type alone marks this kind of activity.
/// </summary>
public class ActivityChildTreasurePro : ActivityPro {
}
public class ActivityTreasureSliverPro {

    public int tId;
    public ActivityTreasurePro mActivityTreasurePro;
    public string tEnterLvStr;
    public int tEnterLv;
    public string tCostSliverStr;
    public int tCostSliver;
    public int tOverSearchNum;
    public int tOverDeadNum;
}
public class ActivityTreasureEventPro {

    public int tId;
    public TreasureEventEnum tType;
    public string tDescForUser;
}
public class StudentRewardPro {

    public int tLv;
    public RewardGoodPro mRewardGoodPro;
}

public class MailPro {

    public int tId;
    public MailTypeEnum tType;
    public MailShowTypeEnum tShowType;
    public string tStrFormat;
    public string tTitle;
    public string tInscriber;

}


public class HeroSpeakPro {
    public int tId;
    public List<string> heroSpeakNameList;
    /// <summary>
    /// The parameterless form leaves tId at 0 with an empty name list.
    /// </summary>
    public HeroSpeakPro() {
        this.heroSpeakNameList = new List<string>();
    }
    /// <summary>
    /// Cell 0 is the id. Every later cell whose trimmed text is not "0" is added untrimmed, so the
    /// cells 5, A, 0, B yield id 5 and the names A and B. A row with only the id gives an empty
    /// list.
    /// </summary>
    public HeroSpeakPro(string data) {
        this.heroSpeakNameList = new List<string>();
        string[] strArray = data.Split(new char[] { '\t' });
        int index = 0;
        this.tId = int.Parse(strArray[index++].Trim());
        for (int i = index; i < strArray.Length; i++) {
            if (strArray[i].Trim() != "0") {
                heroSpeakNameList.Add(strArray[i]);
            }
        }

    }
}


public class CustomGatePro {
    public int tId;
    public int[] mSeatHeroList;                             //敌人布阵
    public int[] mSelfSeatList;                             //我方初始布阵
    /// <summary>
    /// Leaves both seat arrays null.
    /// </summary>
    public CustomGatePro() {

    }
    /// <summary>
    /// Reads the id, then nine enemy seat values, then four own-side seat values, all as integers.
    /// A row needs at least 14 cells; extra cells are ignored, and fewer cells make an array index
    /// throw.
    /// </summary>
    public CustomGatePro(string data) {
        string[] strArray = data.Split(new char[] { '\t' });
        int index = 0;
        this.tId = int.Parse(strArray[index++].Trim());
        this.mSeatHeroList = new int[9];
        this.mSelfSeatList = new int[4];
        for (int i = 0; i < 9; i++) {
            this.mSeatHeroList[i] = int.Parse(strArray[index++].Trim());
        }
        for (int i = 0; i < 4; i++) {
            this.mSelfSeatList[i] = int.Parse(strArray[index++].Trim());
        }

    }
}


public class QuickBuyPro {
    public int tId;
    public int tBuyType;                                    //购买类型 1 通过自己转换id购买 2 通过商店id购买
    public int tShopProId;                                  //商店id
    public TableType tTableType;                            //转换物品类型
    public int tGoodsId;                                    //转换物品id
    public int tUnitNum;                                    //单位数量
    public int tUnitPrice;                                    //单位价格
    
    public ShopPro mShopPro;                                //商店类
    public RewardGoodPro mRewardGoodPro;                    //转换类

    public QuickBuyPro() { 
    
    }
    /// <summary>
    /// Cell order: id, buy type, shop id, table type, goods id, unit count, unit price.
    /// </summary>
    public QuickBuyPro(string text) {

        string[] strArray = text.Split(new char[] { '\t' });
        int index = 0;
        this.tId = int.Parse(strArray[index++].Trim());
        this.tBuyType = int.Parse(strArray[index++].Trim());
        this.tShopProId = int.Parse(strArray[index++].Trim());
        // A shop id of 0 means no shop row is linked. A non-zero id missing from mShopProList logs
        // an error and leaves mShopPro null, so the shop table must be loaded before these rows
        // are parsed.
        if (this.tShopProId != 0) {
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList.ContainsKey(this.tShopProId)) {
                this.mShopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mShopProList[this.tShopProId];
            } else {
                Debuger.LogError("Load QuickBuyPro Err, ShopProID not exist id = " + this.tShopProId);
            }
        }
        this.tTableType = (TableType)int.Parse(strArray[index++].Trim());
        this.tGoodsId = int.Parse(strArray[index++].Trim());
        this.tUnitNum = int.Parse(strArray[index++].Trim());
        this.tUnitPrice = int.Parse(strArray[index++].Trim());
        // The reward for one unit is built here at construction, from tTableType, tGoodsId and
        // tUnitNum, so the tables it draws on must also be available by then.
        this.mRewardGoodPro = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(this.tTableType, this.tGoodsId, this.tUnitNum, true);

    }
}

public class FloorPro {
    public int tId;                                    
    public bool isVip;//是否为vip下高阶奖励                                   
    public int tUnlockLevel;//解锁所需等级                               
    public int tFloorType;//等阶                                    

    public FloorPro(string text) {

        string[] strArray = text.Split(new char[] { '\t' });
        int index = 0;
        this.tId = int.Parse(strArray[index++].Trim());
        // Only the exact trimmed text "1" gives true; "0", "2" or "true" all give false.
        this.isVip = strArray[index++].Trim() == "1";//is bool
        this.tUnlockLevel = int.Parse(strArray[index++].Trim());
        this.tFloorType = int.Parse(strArray[index++].Trim());

    }
}


public class CountryPro {
    public CountryTypeEnum tId;
    public string tName;
    public string tChatColor;

}
public class RoleSelectHeroPro {
    public int tId;
    public CountryPro mCountryPro;
    public HeroPro mHeroPro;  
}
public class SecretShopPro {
    public int tId;
    public RewardGoodPro mRewardGoodPro;
    public PriceType tPriceType;
    public int tPrice;
    public int tCanBuyNum;

}
public class SecretShopRefreshPro {
    public int tId;
    public string tRefreshTimeStr;

}



public class PayFirstRewardGoodPro {

    public RewardGoodPro mRewardGoodPro;
    public string tWorthStr;
}
/// <summary>
/// The reward list is created empty so goods can be appended as they are loaded.
/// </summary>
public class PayFirstRewardPro {
    public int tId;
    public string tTitle;
    public string tUserDesc;
    public List<PayFirstRewardGoodPro> mPayFirstRewardGoodProList = new List<PayFirstRewardGoodPro>();

}




public class GuidePro : System.IComparable {
    
    public GuildeProIdEnum tId;                             //引导Id
    public int tStepId;                                     //引导阶段Id              
    public string tGameObject;                              //引导对象的名字或者路径
    public int[] mValue;                                    //数值
    public string[] mValueStr;                              //字符串数值
    public GuideTypeEnum tType;                             //引导类型
    public GuideSendTypeEnum mGuideSendTypeEnum;            //进入引导方式
    public GuildeProIdEnum tNextGuideId;                    //下次引导Id
    
    /// <summary>
    /// Sorts by guide id first, then by step within a guide: (3, 2) comes before (3, 5), which
    /// comes before (4, 1).
    /// </summary>
    public int CompareTo(object obj) {
        GuidePro a = obj as GuidePro;
        int res = this.tId.CompareTo(a.tId);
        if (res != 0) {
            return res;
        }
        res = this.tStepId.CompareTo(a.tStepId);
        return res;
    }

}
public class GuideTriggerPro {
    public GuideTriggerIdEnum tId;                          //触发器Id
    public GuideTriggerTypeEnum tType;                      //触发器类型
    public int tTriggerId;                                  //触发器值
    public GuildeProIdEnum tGuideProId;                     //引导Id
}



public class ExchangeCardPro {
    public int tId;
    public string tDescForUser;                 //前端显示的描述

}

public class SkillAdditionDescPro {
    public AdditionType tId;
    public string addStr;
    public string subStr;

    public SkillAdditionDescPro(string str) {
        string[] strArray = str.Split(new char[] { '\t' });
        int length = 3;
        // Fewer than three cells log an error and return, leaving tId at its zero value and both
        // strings null.
        if (strArray.Length < length) {
            Debuger.LogError("Length not enough ,length :" + strArray.Length + "needLenth:" + length);
            return;
        }

        int index = 0;
        this.tId = (AdditionType)int.Parse(strArray[index++].Trim());
        this.addStr = strArray[index++].Trim();
        this.subStr = strArray[index++].Trim();
    }
}



public class ItemUseNumData {
    public int tActionType;
    public int tNum;
}

public class PrestigeShopPro {
    public int tId;
    public int tShowType;                       //显示种类 1 最热 2 装备 3 宝石 4 物品
    public string tShowTypeName;
    public int tShowType2;                       //底下类型 的种类
    public string tShowType2Name;
    public int tCostPrestige;                   //花费声
    public int tBuyLimit;                       //限制次数
    public int tIsNeedShow;                     //是否需要展示  0 1
    public RewardGoodPro mRewardGoodPro;
}





public class PayOneRewardPro {
    public int tId;
    public PaymentPro mPaymentPro;
    public string tUserSeeDesc;                         //玩家前端显示的描述
    public string tRewardDesc;                         //玩家奖励的描述
    public RuleRewardPro mRuleRewardPro;                //玩家奖励
}
public class PaySumRewardPro {
    public int tId;
    public string tUserSeeDesc;
    public string tRewardDesc;
    public RuleRewardPro mRuleRewardPro;
    public int tPayGold;//累计充值的宝石数量
}
public class FightingScorePro {
    public int tTotalNum;                                    
    public int tDieNum;
    public int tScore;

    /// <summary>
    /// Leaves all three counts at 0.
    /// </summary>
    public FightingScorePro() { 
    
    }
    public FightingScorePro(string text) {
        string[] strArray = text.Split(new char[] { '\t' });
        int lenth = 3;

        // A short row only logs an error, so all three fields stay 0.
        if (strArray.Length < lenth) {
            Debuger.LogError(" FightingScorePro Error need " + lenth + "row but only " + strArray.Length);
        } else {

            int index = 0;
            string prefix = "Load FightingScroePro error where {0} : {1} not {2}";
            // On failure TryParse sets the field to 0, so a bad cell logs its field name and raw
            // text and the row still loads with 0 there. index - 1 points back at the cell just
            // read.
            if (!int.TryParse(strArray[index++].Trim(), out this.tTotalNum)) {
                Debuger.LogError(string.Format(prefix, "tTotalNum", strArray[index - 1], "int"));
            }
            if (!int.TryParse(strArray[index++].Trim(), out this.tDieNum)) {
                Debuger.LogError(string.Format(prefix, "tDieNum", strArray[index - 1].Trim(), "int"));
            }
            if (!int.TryParse(strArray[index++].Trim(), out this.tScore)) {
                Debuger.LogError(string.Format(prefix, "tScore", strArray[index - 1].Trim(), "int"));
            }
        }
    }


}
