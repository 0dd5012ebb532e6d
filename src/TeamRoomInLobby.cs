/*
 * Plain data for one room entry as listed in a lobby.
 */
using UnityEngine;

public class TeamRoomInLobby
{
    public int tRoomId;
    public int tUserNum;
    public bool tIsNeedPwd;
    public TeamBattleBossPro mTeamBattleBossPro;
    public string mLeaderNickName;
}
