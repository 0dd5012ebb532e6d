/// <summary>
/// Guide id, from the guide table and the GUIDE_INIT packet. 0 means no guide (the code also
/// compares with a literal 0), and every "none" name below is that 0. 1001 is the first guide,
/// whose step runs the scripted battle. GUIDE_PRO_ID_MAX is a bound above every table id; the
/// last forced guide of the table is DownLoadDataManger.mMaxGuideProId.
/// </summary>
public enum GuildeProIdEnum
{
    GUIDE_PRO_ID_BASE = 0,
    GUIDE_NONE = 0,
    GUIDE_NULL = 0,
    GUILDE_PRO_ID_NONE = 0,
    eEmpty = 0,
    GUIDE_PRO_ID_1001 = 1001,
    GUIDE_PRO_ID_MAX = int.MaxValue,
}
