using UnityEngine;

/// <summary>
/// Root of the team-raid board panel (Lobby/TeamBattleGame) and its static handle: the event
/// panels over the board, the board map with the players' pieces, and the dice, boss and leave
/// buttons; it routes the board's server packets to the event panels and, once the board is left,
/// goes back to the raid's rooms.
/// </summary>
public class TeamBattleGame : MonoBehaviour
{
    public static TeamBattleGame instance;

    public TeamBattleEvent teamBattleEvent;

    public TeamBattleGameMap teamBattleGameMap;

    public GameObject diceBtn;

    public GameObject bossBtn;

    public GameObject leaveBtn;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UIEventListener.Get(diceBtn).onClick = OnDiceBtn;
        UIEventListener.Get(bossBtn).onClick = OnBossBtn;
        UIEventListener.Get(leaveBtn).onClick = OnLeaveBtn;
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>The board's events, as the server tells them, open their panels.</summary>
    void OnReceive(Opcodes opcode)
    {
        TeamBattleDataManager data = Singleton<UserDataManager>.Instance.mTeamBattleDataManager;
        switch (opcode)
        {
            case Opcodes.TEAM_BATTLE_QUESTION:
                teamBattleEvent.ShowDatiPart();
                break;
            case Opcodes.TEAM_BATTLE_ANSWER:
                teamBattleEvent.datiPart.AnswerReward();
                break;
            case Opcodes.TEAM_BATTLE_FRONT_OR_BACK:
                teamBattleEvent.ShowWenhaoPart(1);
                break;
            case Opcodes.TEAM_BATTLE_LIFE_CHANGE:
                teamBattleEvent.ShowWenhaoPart(2);
                break;
            case Opcodes.TEAM_BATTLE_LUCKY_BOX_REWARD:
                teamBattleEvent.ShowBoxPart();
                break;
            case (Opcodes)5532: // TEAM_BATTLE_FINISH_LUCKY_BOX
                teamBattleEvent.boxPart.ShowReward();
                break;
            case Opcodes.TEAM_BATTLE_INIT_MONSTER:
                teamBattleEvent.ShowMonster();
                break;
            case Opcodes.TEAM_BATTLE_ACTION_EVENT:
                if (data.mTeamBattleActionTypeEnum == TeamBattleActionTypeEnum.TeamBattleActionTypeEnumBeatBoss)
                {
                    teamBattleEvent.ShowBossPart();
                }
                break;
            case Opcodes.TEAM_BATTLE_GAME_OVER:
                teamBattleEvent.ShowQuitePart(data.mIsWin);
                break;
            case Opcodes.TEAM_BATTLE_EXIT:
            case Opcodes.TEAM_BATTLE_ENTER_LOBBY:
                // Left the board (the leave question's yes, the end panel's quit): back at the raid's rooms.
                PopViewManager.CreatePopPanel("Lobby/TeamBattle");
                PopViewManager.ClosePopPanel(this.gameObject);
                break;
        }
    }

    void OnDiceBtn(GameObject btn)
    {
        Singleton<SendPacket>.Instance.TEAM_BATTLE_DICE();
    }

    void OnBossBtn(GameObject btn)
    {
        teamBattleEvent.ShowBossPart();
    }

    void OnLeaveBtn(GameObject btn)
    {
        teamBattleEvent.ShowLeavePart();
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
