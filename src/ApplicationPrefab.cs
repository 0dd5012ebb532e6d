/*
 * Shows one join request row with nickname, level and battle effect, keeps the request in Req, and
 * unticks the row's toggle on every Init.
 */
using UnityEngine;

public class ApplicationPrefab : MonoBehaviour {
    public UIToggle toggle;
    public UILabel name;
    public UILabel lv;
    public UILabel zhandouli;


    public LeagueReq Req;

    internal void Init(LeagueReq leagueReq)
    {
        Req = leagueReq;
        name.text = leagueReq.tNickNmae;
        lv.text = leagueReq.tLv.ToString();
        toggle.value = false;
        zhandouli.text = leagueReq.tBattleEffect.ToString();
    }
}
