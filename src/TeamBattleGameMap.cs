using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The team-raid board map: the players' pieces on it, keyed by room seat id.
/// </summary>
public class TeamBattleGameMap : MonoBehaviour
{
    public Dictionary<int, TeamBattlePlayer> playerPrefabDic = new Dictionary<int, TeamBattlePlayer>();
}
