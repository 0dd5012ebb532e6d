using UnityEngine;

/// <summary>
/// Root of the team-raid board panel (Lobby/TeamBattleGame) and its static handle: the event
/// panels over the board and the board map with the players' pieces.
/// </summary>
public class TeamBattleGame : MonoBehaviour
{
    public static TeamBattleGame instance;

    public TeamBattleEvent teamBattleEvent;

    public TeamBattleGameMap teamBattleGameMap;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// A board fight is about to load the Fighting scene, which takes the board panel with the
    /// lobby; the handle is let go so nothing reaches the old board during the battle.
    /// </summary>
    public static void OnFightingStart()
    {
        instance = null;
    }

    /// <summary>
    /// The server has ended the board fight (monster fight over, or the team failed): the lobby
    /// that follows the result screen brings the player back to the board
    /// (LobbyManager.IsBackToTeamBattleMap).
    /// </summary>
    public static void OnFightingOver()
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mIsNeedBack = true;
    }
}
