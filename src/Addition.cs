/// <summary>
/// A buff or debuff on a hero in battle. Value is applied by AddWay and may be changed while the
/// buff lives (a shield's Value drops as it absorbs damage). The buff is dropped at the start of
/// round EndRound, so it is in force for the rounds before it.
/// </summary>
public class Addition
{
    public float Value;
    public AddWay AddWay;
    public int EndRound;
    public bool isGood;
    public AdditionType additionType;

    /// <summary>
    /// A good buff (isGood true).
    /// </summary>
    public Addition(float value, AddWay addWay, int endRound, AdditionType additionType)
        : this(value, addWay, endRound, true, additionType)
    {
    }

    public Addition(float value, AddWay addWay, int endRound, bool isGood, AdditionType additionType)
    {
        this.Value = value;
        this.AddWay = addWay;
        this.EndRound = endRound;
        this.isGood = isGood;
        this.additionType = additionType;
    }
}
