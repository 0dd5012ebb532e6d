/// <summary>
/// Price of the n-th chip exchange of the day. LoadChipExchangeNumPro fills it from the columns
/// exchange count, chip cost, contribution cost.
/// </summary>
public class ChipExchangeNumPro
{
    /// <summary>
    /// Which exchange of the day this row prices (1 for the first).
    /// </summary>
    public int tNum;
    public int tCostChip;
    public int tCostContribution;
}
