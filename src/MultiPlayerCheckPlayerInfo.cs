using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Profile of a player in the team raid room: name, level, guild and power from the room seat,
/// head and hero lineup from the LEAGUE_USER_TROOP reply (stored as the enemy troop).
/// </summary>
public class MultiPlayerCheckPlayerInfo : MonoBehaviour
{
    public UISprite userHead;
    public UILabel nameLabel;
    public UILabel lvLabel;
    public UILabel leagueLabel;
    public UILabel battleEffectLabel;
    public UIGrid heroGrid;
    public GameObject heroPrefab;
    public GameObject closeBtn;

    /// <summary>
    /// Index of the seat in the room's seat list (seat id - 1).
    /// </summary>
    [HideInInspector]
    public int seatId;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
    }

    public void ShowUser()
    {
        TeamRoomSeat seat = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mTeamRoomSeatList[seatId];
        TroopBattleManager troop = Singleton<UserDataManager>.Instance.troopDataManager;
        gameObject.SetActive(true);
        nameLabel.text = seat.tNickName;
        lvLabel.text = seat.tUserLv.ToString();
        leagueLabel.text = seat.tLeagueName;
        battleEffectLabel.text = troop.GetSumBattleEffect(false).ToString();
        if (troop.mEnemyImg != null)
        {
            KitBagAtlasManager.Instance.SetSprite(userHead, troop.mEnemyImg.GetImg());
        }
        foreach (Transform child in heroGrid.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (TroopSeatData seatData in troop.mEnemyTroopSeatDataList.Values)
        {
            if (seatData.mHeroData != null)
            {
                NGUITools.AddChild(heroGrid.gameObject, heroPrefab).GetComponent<GuildHeroHead>().Init(seatData, seat.tUserLv);
            }
        }
        heroGrid.repositionNow = true;
    }

    void Close(GameObject sender)
    {
        gameObject.SetActive(false);
    }
}
