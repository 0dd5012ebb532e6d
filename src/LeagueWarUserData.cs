/// <summary>
/// One member on the league war map, own side (mSelfOrEnemy true) or enemy side.
/// </summary>
public class LeagueWarUserData
{
    public int tUserId;
    public string tNickName;
    public int tLv;
    public int tBattleEffect;
    /// <summary>
    /// Lives left; 0 means the member is out of the war.
    /// </summary>
    public int tLife;
    public bool mSelfOrEnemy;

    /// <summary>
    /// A member with no lives left is dead (mate or enemy by side); an enemy the player already
    /// attacked today is HasAtk; anyone else is Normal.
    /// </summary>
    public LeagueWarStatusEnum GetLeagueWarStatusEnum()
    {
        if (tLife <= 0)
        {
            return mSelfOrEnemy ? LeagueWarStatusEnum.LeagueWarStatusEnumMateDie : LeagueWarStatusEnum.LeagueWarStatusEnumEnemyDie;
        }
        if (!mSelfOrEnemy && Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mAtkUserIdList.Contains(tUserId))
        {
            return LeagueWarStatusEnum.LeagueWarStatusEnumHasAtk;
        }
        return LeagueWarStatusEnum.LeagueWarStatusEnumNormal;
    }
}
