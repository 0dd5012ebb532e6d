/// <summary>
/// Exposes a reward entry through ICard. Type, name, image and description come straight from its
/// public fields, GetId returns tGoodsId rather than tId, and GetNum always returns 1. The only
/// constructor takes no arguments, so callers fill the fields, and mCommonColorTypePro must be set
/// before GetColorRGB is called.
/// </summary>
public class ShowRewardGoodsPro : ICard
{
    public ShowRewardGoodsEnum tId;

    public TableType tTableType;

    /// <summary>
    /// 里面是什么东西
    /// </summary>
    public int tGoodsId;

    public string tName;

    public string tImg;

    public string tDesc;

    public CommonColorTypePro mCommonColorTypePro;


    public ShowRewardGoodsPro()
    {


    }
    #region ICard 成员

    public TableType GetTableType()
    {
        return tTableType;
    }

    public int GetId()
    {
        return tGoodsId;
    }

    public string GetName()
    {
        return tName;
    }

    public string GetImg()
    {


        return tImg;
    }

    public string GetDesc()
    {
        return tDesc;
    }

    public int GetNum()
    {
        return 1;
    }

    public string GetColorRGB()
    {
        return mCommonColorTypePro.tRGBColor;
    }

    public CommonColorTypePro GetCommonColor()
    {
        return mCommonColorTypePro;
    }


    #endregion
}
