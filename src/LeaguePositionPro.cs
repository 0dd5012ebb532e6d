/// <summary>
/// Row of the league position table (loaded by DownLoadDataManger.LoadLeaguePositionPro): a
/// position and what its holder may do.
/// </summary>
public class LeaguePositionPro
{
    public int tId;
    public string tName;
    public int tLimitNum;
    public bool tPermissionOfSettings;
    public bool tPermissionOfSettingBoss;
    public bool tPermissionOfCheckRequestList;
    public bool tPermissionOfKickOut;
    public bool tPermissionOfUpPos;
}
