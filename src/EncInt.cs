/// <summary>
/// An int kept in memory XOR-ed with a key that changes on every write, so the plain number is never
/// stored. A struct, because the table rows hold it in fields they never construct: the default
/// (key 0, stored 0) reads as 0.
/// </summary>
public struct EncInt
{
    private static readonly System.Random sKeys = new System.Random();

    private int mKey;
    private int mStored;

    public int value
    {
        get
        {
            return mStored ^ mKey;
        }
        set
        {
            mKey = sKeys.Next();
            mStored = value ^ mKey;
        }
    }
}
