/*
 * Holds one seat's occupant, status and in-map progress, with checks against the logged-in user's
 * id.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamRoomSeat
{
    public int tSeatId;
    public TeamRoomStatus tTeamRoomStatus;
    public int tUserId;
    public string tNickName;
    public int tUserLv;
    public int tBattleEffect;
    public bool tIsLeader;
    public int tLeagueId;
    public string tLeagueName;
    public HeroPro mImgPro;
    public bool mIsLeave;
    public TreamMapLeaveStatus mTreamMapLeaveStatus;
    public List<GemEffectPro> mGemEffectProList = new List<GemEffectPro>();
    /// <summary>
    /// Starts at 1 for a new seat.
    /// </summary>
    public int tInLayer = 1;
    public int tStepIndex;
    public int tLife;

    public TeamRoomSeat()
    { }

    /// <summary>
    /// True only when this seat is flagged leader and belongs to the current user; another player's
    /// leader seat returns false.
    /// </summary>
    public bool IsLeader()
    {
        if (tIsLeader && tUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
            return true;
        else
            return false;
    }

    public bool Isme()
    {
        if (tUserId == Singleton<UserDataManager>.Instance.mUserAttr.tUserId)
            return true;
        else
            return false;
    }
}
