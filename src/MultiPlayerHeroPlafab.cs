/*
 * Shows one seat of a team room and the action button under it. ShowInfo always clears the seat
 * first, which leaves a black-tinted placeholder hero and hides the button. It then fills in the
 * player's details only when the seat is occupied. MultiPlayerRoom sets buttonType and shows the
 * button after ShowInfo, then calls SetButtonString to relabel it. A click on the button sends a
 * ready-status change or a kick request, depending on buttonType. The check button asks for the
 * seated player's troop details.
 */
using UnityEngine;

public class MultiPlayerHeroPlafab : MonoBehaviour {

    public UILabel leagueLabel;
    public UILabel nickNameLabel;
    public UILabel fightCapacityLabel;
    public UILabel playerLvLabel;
    public UITexture heroTexture;
    public GameObject button;
    public TweenScale tweenScale;
    public UILabel buttonLabel;
    public UILabel readyState;

    public TeamRoomSeat mTeamRoomSeat;
    public MultiPlayerRoom.BUTTON_TYPE buttonType;

    public GameObject checkPlayerBtn;

    /// <summary>
    /// Scale the button is reset to when the CANCEL pulse is switched on, so the tween starts from
    /// normal size.
    /// </summary>
    Vector3 startVector = new Vector3(1f, 1f, 1f);

    void Start() {
        UIEventListener.Get(button).onClick = OnButtonClick;
        UIEventListener.Get(checkPlayerBtn).onClick = CheckPlayerInfo;
    }

    /// <summary>
    /// The seat is stored before anything else, because both click handlers read it later.
    /// </summary>
    public void ShowInfo(TeamRoomSeat mTeamRoomSeat) {
        this.mTeamRoomSeat = mTeamRoomSeat;
        ClearInfo();
        if (mTeamRoomSeat.tTeamRoomStatus != TeamRoomStatus.TeamRoomStatusNoUser) {
            if (mTeamRoomSeat.tLeagueId != 0) {
                // Players without a league (tLeagueId 0) keep the empty league text that ClearInfo
                // set.
                leagueLabel.text = mTeamRoomSeat.tLeagueName;
            }
            nickNameLabel.text = mTeamRoomSeat.tNickName;
            fightCapacityLabel.text = string.Format(LabelDescManager.GetStr("MultiPlayerHeroPlafab_ShowInfo_zdl"), mTeamRoomSeat.tBattleEffect.ToString());
            playerLvLabel.text = string.Format("Lv {0}", mTeamRoomSeat.tUserLv.ToString());
            heroTexture.mainTexture = Resources.Load(string.Format("HeroTex/{0}", mTeamRoomSeat.mImgPro.tImgName)) as Texture;
            // Removes the black tint that ClearInfo applies to empty seats.
            heroTexture.color = new Color(1f, 1f, 1f, 1f);
            SetButtonString();
        }
    }

    public void ClearInfo() {
        leagueLabel.text = string.Empty;
        nickNameLabel.text = LabelDescManager.GetStr("MultiPlayerHeroPlafab_ClearInfo");
        fightCapacityLabel.text = string.Empty;
        playerLvLabel.text = string.Empty;
        buttonLabel.text = string.Empty;
        button.SetActive(false);
        // An empty seat shows a fixed hero texture tinted black as a silhouette.
        heroTexture.mainTexture = Resources.Load("HeroTex/1102") as Texture;
        heroTexture.color = new Color(0f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Only the label text and the pulse change here; whether the button is visible is decided by
    /// the caller. CANCEL turns the scale tween on after resetting the scale, while KICK and READY
    /// turn it off. Any other value leaves the label as it was.
    /// </summary>
    public void SetButtonString() {
        switch (buttonType) {
            case MultiPlayerRoom.BUTTON_TYPE.CANCEL:
                buttonLabel.text = LabelDescManager.GetStr("MultiPlayerHeroPlafab_SetButtonString_zb");
                tweenScale.enabled = true;
                button.transform.localScale = startVector;
                break;
            case MultiPlayerRoom.BUTTON_TYPE.KICK:
                buttonLabel.text = LabelDescManager.GetStr("MultiPlayerHeroPlafab_SetButtonString_qldw");
                tweenScale.enabled = false;
                break;
            case MultiPlayerRoom.BUTTON_TYPE.READY:
                buttonLabel.text = LabelDescManager.GetStr("MultiPlayerHeroPlafab_SetButtonString_quxiao");
                tweenScale.enabled = false;
                break;
        }
    }


    /// <summary>
    /// CANCEL and READY send the same request with no argument. Only KICK uses the stored seat,
    /// passing its 1-based tSeatId.
    /// </summary>
    public void OnButtonClick(GameObject button) {
        switch (buttonType) {
            case MultiPlayerRoom.BUTTON_TYPE.CANCEL: Singleton<SendPacket>.Instance.TEAM_BATTLE_CHANGE_READY_STATUS();
                break;
            case MultiPlayerRoom.BUTTON_TYPE.KICK: Singleton<SendPacket>.Instance.TEAM_BATTLE_KICK(mTeamRoomSeat.tSeatId);
                break;
            case MultiPlayerRoom.BUTTON_TYPE.READY: Singleton<SendPacket>.Instance.TEAM_BATTLE_CHANGE_READY_STATUS();
                break;
        }
    }

    /// <summary>
    /// Nothing happens for an empty seat. The check panel gets the zero-based seat index first
    /// (seat 2 gives 1). The LEAGUE_USER_TROOP reply is handled in TeamBattle, which calls
    /// checkPlayer.ShowUser.
    /// </summary>
    public void CheckPlayerInfo(GameObject checkBtn) {
        if (mTeamRoomSeat.tTeamRoomStatus != TeamRoomStatus.TeamRoomStatusNoUser) {
            TeamBattle.Instance.multiPlayerRoom.checkPlayer.seatId = mTeamRoomSeat.tSeatId - 1;
            Singleton<SendPacket>.Instance.LEAGUE_USER_TROOP(mTeamRoomSeat.tUserId);
        }
    }
}
