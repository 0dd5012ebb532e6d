/// <summary>
/// A special rule value an item refers to by its tRuleId. Row layout: id, value.
/// </summary>
public class RuleSpecialPro
{
    public int tId;
    public int tValue1;

    public RuleSpecialPro(string text)
    {
        string[] split = text.Split('\t');
        int idx = 0;
        tId = int.Parse(split[idx++].Trim());
        tValue1 = int.Parse(split[idx++].Trim());
    }
}
