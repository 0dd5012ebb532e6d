/// <summary>
/// Holds a chip table id and a count; the property looks that id up in the downloaded chip table
/// and yields null when it is absent.
/// </summary>
public class MagicChipData {

    public int tMagicChipProId;

    public int tNum;

    public MagicChipData()
	{

    }

    public MagicChipPro mMagicChipPro
    {
        get
        {
            MagicChipPro mMagicChipPro = null;
            UserDataManager.Instance.downLoadDataManager.mMagicChipProList.TryGetValue(tMagicChipProId, out mMagicChipPro);
            return mMagicChipPro;
        }
    } 
}
