using UnityEngine;

/// <summary>
/// 错误码
/// </summary>
public class ErrCodePro
{
    public Errcode mErrcodeId;
    public string mErrCodeStr;
}

public class CommonColorTypePro
{
    public CommonColorTypeEnum tCommonColorTypeEnum;
    /// <summary>
    /// 评价名字
    /// </summary>
    public string tName;
    /// <summary>
    /// 颜色 rgb模式
    /// </summary>
    public string tRGBColor;
    /// <summary>
    /// 评价对应背景资源切换名称
    /// </summary>
    public string tBgSpriteName;
    public string tBgSpriteName2;
}

/// <summary>
/// 基本属性
/// </summary>
public class RewardGoodsBasePro
{
    /// <summary>
    /// 表的类型
    /// </summary>
    public TableType mTableType;
    /// <summary>
    /// 商品id
    /// </summary>
    public int mGoodsId;
    /// <summary>
    /// 商品数量
    /// </summary>
    public int mNum;

    /// <summary>
    /// Reward named by table type and goods id plus a count, without a resolved card.
    /// </summary>
    public RewardGoodsBasePro()
    {
    }

    public RewardGoodsBasePro(TableType tableType, int goodsId, int num)
    {
        mTableType = tableType;
        mGoodsId = goodsId;
        mNum = num;
    }
}

/// <summary>
/// 和服务器发的商品信息
/// </summary>
public class RewardGoodPro
{
    /// <summary>
    /// 商品数量
    /// </summary>
    public int mRewardNum;
    /// <summary>
    /// 商品
    /// </summary>
    public ICard mCard;
    /// <summary>
    /// 星级 和CommonColorTypeEnum其他语种对应
    /// </summary>
    public int tStarLv;

    /// <summary>
    /// Server-sent reward with a resolved card. tStarLv corresponds to CommonColorTypeEnum.
    /// </summary>
    public RewardGoodPro()
    {
    }

    /// <summary>
    /// tStarLv stays 0 with this constructor.
    /// </summary>
    public RewardGoodPro(int num, ICard mCard)
    {
        this.mRewardNum = num;
        this.mCard = mCard;
    }
}
