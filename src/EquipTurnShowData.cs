/// <summary>
/// One material of an equipment turn: what it costs (offerPro, with its card and count) and how
/// many the player holds.
/// </summary>
public class EquipTurnShowData
{
    public OfferPro offerPro;
    public int tOwnNum;
}
