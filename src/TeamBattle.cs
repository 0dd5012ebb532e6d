/*
 * Root of the team battle popup, holding the lobby view and the room view. It exposes itself
 * through Instance so row and seat views can reach the panels. Server replies arrive through
 * PacketManager.OnReceiveEvent, subscribed only while enabled, and are routed to the views.
 * Creating or joining a room switches to the room view and refreshes it in a fixed order. Exiting
 * or being kicked switches back to the lobby. Entering the boss opens the game panel and closes
 * this one.
 */
using UnityEngine;

public class TeamBattle : MonoBehaviour {

    public MultiPlayerLobby multiPlayerLobby;
    public MultiPlayerRoom multiPlayerRoom;
    public GameObject closeBtn;

    /// <summary>
    /// Valid only between Start and OnDestroy; other scripts read it to reach the lobby and room
    /// views.
    /// </summary>
    private static TeamBattle instance;
    public static TeamBattle Instance {
        get {
            return instance;
        }
    }

    void Start() {
        instance = this;
        UIEventListener.Get(closeBtn).onClick = OnCloseTeamBattle;
        LobbyManager.Instance.HideHomeBtns();
        multiPlayerLobby.ShowRooms();
    }
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps one handler attached, and only while
    /// the panel is enabled.
    /// </summary>
    void OnEnable() {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode) {
        switch (opCode) {
            case Opcodes.TEAM_BATTLE_CREATE_ROOM:
                InRoom(true);
                multiPlayerLobby.creatRoomPanel.gameObject.SetActive(false);
                multiPlayerRoom.SetRoomInfo();
                // This order matters: ShowRoomSeat sets isLeader and the ready count that
                // SetOfLeader uses.
                multiPlayerRoom.ShowRoomSeat();
                multiPlayerRoom.SetOfLeader();
                break;
            case Opcodes.TEAM_BATTLE_EXIT:
                InRoom(false);
                multiPlayerLobby.ShowRooms();
                break;
            case Opcodes.TEAM_BATTLE_ROOM_SEAT_CHANGE:
                multiPlayerRoom.SetRoomInfo();
                multiPlayerRoom.ShowRoomSeat();
              
                multiPlayerRoom.SetOfLeader();
                // The lobby is refreshed even while hidden, so it is current when the player
                // returns.
                multiPlayerLobby.ShowRooms();
                break;
            case Opcodes.TEAM_BATTLE_CHANGE_READY_STATUS:
                // A ready change only redraws buttons and labels; SetOfLeader rereads the seat
                // list itself.
                multiPlayerRoom.SetOfLeader();
                break;
            case Opcodes.TEAM_BATTLE_BEEN_KICK:
                InRoom(false);
                multiPlayerLobby.ShowRooms();
                break;
            case Opcodes.TEAM_BATTLE_SET_PWD:
                multiPlayerRoom.SetRoomInfo();
                multiPlayerLobby.ShowRooms();
                break;
            case Opcodes.TEAM_BATTLE_JOIN:
                InRoom(true);
                multiPlayerLobby.enterRoomPassWord.gameObject.SetActive(false);
                multiPlayerRoom.SetRoomInfo();
                multiPlayerRoom.ShowRoomSeat();
                multiPlayerRoom.SetOfLeader();
                break;
            case Opcodes.TEAM_BATTLE_ROOM_LOBBY_CHANGE:
                multiPlayerLobby.ShowRooms();
                break;
            case Opcodes.TEAM_BATTLE_BUY_ATK_NUM:
                multiPlayerLobby.ShowAtkNum();
                break;
            case Opcodes.TEAM_BATTLE_ENTER_BOOS:
                OnEnterGate();
                break;
            case Opcodes.TEAM_BATTLE_ROOM_DELETE:
                multiPlayerLobby.ShowRooms();
                break;
            case Opcodes.LEAGUE_USER_TROOP:
                // The seatId for this display was set in the check panel before the request was
                // sent.
                TeamBattle.Instance.multiPlayerRoom.checkPlayer.ShowUser();
                break;
        }
    }

    /// <summary>
    /// Exactly one of the two views is active at a time.
    /// </summary>
    public void InRoom(bool inRoom) {
        multiPlayerLobby.gameObject.SetActive(!inRoom);
        multiPlayerRoom.gameObject.SetActive(inRoom);
    }

    public void OnEnterGate() {
        // The game panel is created before this panel is closed.
        PopViewManager.CreatePopPanel("Lobby/TeamBattleGame");
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    public void OnCloseTeamBattle(GameObject closeBtn) {
        Close();
    }

    void OnDestroy() {
        instance = null;
    }
    private void Close() { PopViewManager.ClosePopPanel(this.gameObject); }
}
