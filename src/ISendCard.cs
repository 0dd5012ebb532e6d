/// <summary>
/// A card that can be sold from the bag: the silver it fetches for num of it.
/// </summary>
public interface ISendCard
{
    int GetPrice(int num);
}
