/*
 * Fills one guild member row with name, level, position, battle power, contribution and time since
 * the last contribution, colouring the whole row green for the local user. Clicking the row opens
 * the member detail and requests that member's troop from the server.
 */
using UnityEngine;

public class MemberPrefab : MonoBehaviour {

    public UILabel mingchen;
    public UILabel dengji;
    public UILabel zhiwei;
    public UILabel zhandouli;
    public UILabel gongxianjin;
    public UILabel time;

    private LeagueUser user;
    internal void Init(LeagueUser leagueUser)
    {
        mingchen.text = leagueUser.tNickName;
        dengji.text = leagueUser.tLv.ToString();
        // Members without a position pro leave the position label as it was.
        if (leagueUser.mLeaguePositionPro != null)
        {
            zhiwei.text = leagueUser.mLeaguePositionPro.tName;
        }
        zhandouli.text = leagueUser.tBattleEffect.ToString();
        gongxianjin.text = leagueUser.tContributeSum.ToString();
        time.text = TimeManager.GetTimeBeforeStr(leagueUser.tContributeTime);
        // Kept for OnClick, which needs the member and its user id.
        user = leagueUser;
        if (leagueUser.tUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
        {
            mingchen.color = Color.green;
            dengji.color = Color.green;
            zhiwei.color = Color.green;
            zhandouli.color = Color.green;
            gongxianjin.color = Color.green;
            time.color = Color.green;
        }
    }
    void OnClick()
    {
        GuildManager.instance.Detail.Init(user);
        Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(user.tUserId);
    }
}
