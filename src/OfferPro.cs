/// <summary>
/// Pairs a table type, a goods id and a count, with an optionally resolved card.
/// </summary>
public class OfferPro
{
	public OfferPro(TableType tableType, int goodsId, int num)
	{
		tTableType = tableType;
		tGoodsId = goodsId;
		tNum = num;
	}
	public TableType tTableType;
	public int tGoodsId;
	public int tNum;
	public ICard mCard;
}
