using UnityEngine;

/// <summary>
/// One row of the lobby room list, filled by MultiPlayerLobby from the server's room data. The row
/// itself is the click target for joining.
/// </summary>
public class MultiPlayerRoomPlefab : MonoBehaviour {

    public UILabel roomNameLabel;
    public UILabel gateNameLabel;
    public UILabel playerNumLabel;
    public GameObject lockSprite;
    public UISprite bg;
    public TeamRoomInLobby teamRoomInLobby;

    void Start() {
        UIEventListener.Get(this.gameObject).onClick = OnEnterRoomBtn;
    }

    /// <summary>
    /// Shows the leader's name, the boss name with its create level, the player count and a lock
    /// icon for password rooms.
    /// </summary>
    public void SetRoomLabel(TeamRoomInLobby teamRoomInLobby) {
        this.teamRoomInLobby = teamRoomInLobby;
        roomNameLabel.text = teamRoomInLobby.mLeaderNickName;
        gateNameLabel.text = teamRoomInLobby.mTeamBattleBossPro.tName + "(" + teamRoomInLobby.mTeamBattleBossPro.tCreateLv.ToString() + LabelDescManager.GetStr("InviteManager_Init_Lv") + ")";

        int myLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        // The gate name turns red when the player is below the entry level; for example, level 25
        // against tEnterLv 30 shows red.
        if (myLv >= teamRoomInLobby.mTeamBattleBossPro.tEnterLv)
            gateNameLabel.color = Color.white;
        else
            gateNameLabel.color = Color.red;

        int tType = teamRoomInLobby.mTeamBattleBossPro.tType;
        // Type 1 uses the normal background and any other type the alternate one.
        bg.spriteName = tType == 1 ? "gateBg" : "gateBg1";

        playerNumLabel.text = string.Format(LabelDescManager.GetStr("MultiPlayerRoomPlefab_SetRoomLabel"), teamRoomInLobby.tUserNum.ToString());
        lockSprite.SetActive(teamRoomInLobby.tIsNeedPwd);
    }

    public void OnEnterRoomBtn(GameObject gameObject) {
        // Rooms without a password are joined at once with an empty password. Locked rooms open
        // the lobby's password popup through the TeamBattle singleton.
        if (teamRoomInLobby.tIsNeedPwd == false) {
            Singleton<SendPacket>.Instance.TEAM_BATTLE_JOIN(teamRoomInLobby.tRoomId, string.Empty);
        } else {
            TeamBattle.Instance.multiPlayerLobby.enterRoomPassWord.ShowThis(teamRoomInLobby.tRoomId);
        }
    }
}
