/// <summary>
/// Mode passed to TipsShowScript.Init. The reward popups pass 1 and 2; the score box exchange is a
/// third mode.
/// </summary>
public enum BuyOrSell
{
    ScoreBuy = 3,
}
