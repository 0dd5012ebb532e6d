/// <summary>
/// Type column of the league task table; the client only stores it, the server counts progress.
/// </summary>
public enum LeagueTaskTypeEnum
{
}
