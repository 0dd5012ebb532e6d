/// <summary>
/// ICard机关芯片物品
/// </summary>
public class MagicChipPro : ICard
{
    /// <summary>
    /// 物品id
    /// </summary>
    public int tId;
    /// <summary>
    /// 名称
    /// </summary>
    public string tName;
    /// <summary>
    /// 描述
    /// </summary>
    public string tDesc;
    /// <summary>
    /// 图片资源地址
    /// </summary>
    public string tImg;

    public MagicChipPro() { }

    /// <summary>
    /// Parses one tab-separated table row in this order: id, name, description, image path. Each
    /// column is trimmed, and a row with fewer than four columns throws when it is indexed.
    /// </summary>
    public MagicChipPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tId = int.Parse(split[idx++].Trim());
        tName = split[idx++].Trim();
        tDesc = split[idx++].Trim();
        tImg = split[idx++].Trim();
    }
    /// <summary>
    /// 重写ICard
    /// </summary>
    /// <returns></returns>
    public TableType GetTableType()
    {
        return TableType.TABLE_TYPE_MAGIC_CHIP;
    }

    public int GetId()
    {
        return tId;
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
        // A chip always counts as a single item when it is shown as a card.
        return 1;
    }

    public string GetColorRGB()
    {
        // Every chip uses the gold quality colour from the downloaded colour table, whatever its
        // id; GetCommonColor returns that same entry.
        return UserDataManager.Instance.downLoadDataManager.mCommonColorTypeList[CommonColorTypeEnum.COMMON_COLOR_GOLD].tRGBColor;
    }

    public CommonColorTypePro GetCommonColor()
    {
        return UserDataManager.Instance.downLoadDataManager.mCommonColorTypeList[CommonColorTypeEnum.COMMON_COLOR_GOLD];
    }
}
