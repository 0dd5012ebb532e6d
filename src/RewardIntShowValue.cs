/// <summary>
/// A number that counts up on the settle screen from currentValue to maxValue.
/// </summary>
public class RewardIntShowValue
{
    public int currentValue;
    public int maxValue;

    /// <summary>
    /// Units per second: maxValue, so the count takes about a second whatever the amount.
    /// </summary>
    public float speed
    {
        get { return maxValue; }
    }
}
