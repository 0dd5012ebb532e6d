/// <summary>
/// Gold price of the n-th purchase of something counted (stamina, arena lives, ...).
/// LoadNumPricePro fills it from the columns type, purchase number, gold cost.
/// </summary>
public class NumPricePro
{
    public NumPriceProTypeEnum tType;
    public int tNum;
    public int tCostGold;
}
