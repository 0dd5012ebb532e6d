/// <summary>
/// 玩家拥有的符石数据
/// </summary>
public class RunesData
{
    public int tRunesId;
    public RunesPro mRunesPro;
    private EncInt tLvEnc;
    /// <summary>
    /// The level is kept in an EncInt and is read and written only through this property, while
    /// tExp is a plain field.
    /// </summary>
    public int tLv
    {
        get
        {
            return tLvEnc.value;
        }
        set
        {
            tLvEnc.value = value;
        }
    }
    public int tExp;
    public RunesData()
    { }
}
/// <summary>
/// 符石上阵数据
/// </summary>
public class RunesTroopData
{
    /// <summary>
    /// 符石数据
    /// </summary>
    public RunesData mRunesData;
    /// <summary>
    /// 位置id
    /// </summary>
    public int mSeatId;

    public RunesTroopData()
    { }

}
/// <summary>
/// 符石分解数据
/// </summary>
public class RunesDecompose
{
    public CommonColorTypePro commonColor;
    public int tIsOpen;
    public RunesDecompose()
    { }
}
