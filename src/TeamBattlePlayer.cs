using UnityEngine;

/// <summary>
/// A player's piece on the team raid board.
/// </summary>
public class TeamBattlePlayer : MonoBehaviour
{
    /// <summary>
    /// Board step the piece is on, an index into the map's event list.
    /// </summary>
    public int currentSeat;
    /// <summary>
    /// Board step the piece's move ends on; equal to currentSeat once it stands still.
    /// </summary>
    public int StopSeat;
    /// <summary>
    /// Board layer (floor) the piece is on, counted from 1 like TeamRoomSeat.tInLayer.
    /// </summary>
    public int flood = 1;
}
