/*
 * Runs the in-room screen of a team battle with four seat views. Seat data comes from
 * TeamBattleDataManager, and TeamBattle refreshes it by calling SetRoomInfo, ShowRoomSeat and then
 * SetOfLeader. ShowRoomSeat sets isLeader and mySeat, which SetOfLeader relies on to choose
 * between leader and member controls. When exactly three seats are ready, a one-second countdown
 * coroutine runs, and at zero a leader client leaves the room. The leader can also toggle a room
 * password and start the boss fight.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class MultiPlayerRoom : MonoBehaviour {

    public GameObject playerPrefab;
    public UIGrid playerGrid;
    public GameObject leaveBtn;
    public GameObject lockToggle;
    public GameObject checkToggle;
    public UILabel passWordLabel;

    public GameObject enterGateBtn;
    public UILabel gateNameLabel;

    public List<MultiPlayerHeroPlafab> playerPrefabList;
    public List<TeamRoomSeat> mTeamRoomSeatList = new List<TeamRoomSeat>();

    public MultiPlayerCheckPlayerInfo checkPlayer;

    /// <summary>
    /// Both fields are set only in ShowRoomSeat, from the seat where Isme() is true.
    /// </summary>
    public bool isLeader;
    public int mySeat;

    public UILabel countDownLabel;
    /// <summary>
    /// A value of -1 means no countdown is running; StartCountDown clears the label when it sees
    /// it.
    /// </summary>
    private int countDownTime = -1;
    public TweenScale countDownTween;

    void Start() {
        UIEventListener.Get(leaveBtn).onClick = OnLeaveBtn;
        UIEventListener.Get(lockToggle).onClick = OnLockToggle;
        UIEventListener.Get(enterGateBtn).onClick = OnEnterGate;
        countDownLabel.text = string.Empty;
    }

    public enum BUTTON_TYPE {
        READY,
        CANCEL,
        KICK//踢出队伍
    }

    /// <summary>
    /// Builds the four seat views once. A seat's 1-based tSeatId maps to index tSeatId - 1, so ids
    /// run 1 to 4.
    /// </summary>
    void InitPlayerBg() {
        for (int i = 0; i < 4; i++) {
            MultiPlayerHeroPlafab multiPlayerHeroPlafab = NGUITools.AddChild(playerGrid.gameObject, playerPrefab).GetComponent<MultiPlayerHeroPlafab>();
            playerPrefabList.Add(multiPlayerHeroPlafab);
        }
        playerGrid.repositionNow = true;
    }

    public void ShowRoomSeat() {
        // Seat views are created lazily on the first call only.
        if (playerPrefabList.Count == 0) {
            InitPlayerBg();
        }
        mTeamRoomSeatList = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mTeamRoomSeatList;
        foreach (TeamRoomSeat teamRoomSeat in mTeamRoomSeatList) {
            if (teamRoomSeat.Isme()) {
                mySeat = teamRoomSeat.tSeatId;
                isLeader = teamRoomSeat.IsLeader();
            }

            // For example, seat 3 is drawn by playerPrefabList[2].
            playerPrefabList[teamRoomSeat.tSeatId - 1].ShowInfo(teamRoomSeat);
        }

        // Any other ready count, including four, cancels by setting -1. The running coroutine then
        // clears the label on its next tick.
        if (IfAllReady() == 3) {
            countDownTime = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TEAM_BATTLE_KICK_LEADER_TIME_OUT);
            countDownTween.enabled = true;
            // Stopping before starting makes every seat change restart the countdown from the full
            // configured time.
            StopCoroutine("StartCountDown");
            StartCoroutine("StartCountDown");
        } else {
            countDownTime = -1;
            countDownTween.enabled = false;
        }
    }

    public void OnLeaveBtn(GameObject leaveBtn) {
        Singleton<SendPacket>.Instance.TEAM_BATTLE_EXIT();
    }

    public void SetRoomInfo() {
        SelfRoomData selfRoomData = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mSelfRoomData;
        // An empty password hides checkToggle, and checkToggle's active state is the lock flag
        // that OnLockToggle and OnLockChange read.
        if (selfRoomData.tPwd == string.Empty) {
            checkToggle.SetActive(false);
            passWordLabel.text = string.Empty;
        } else {
            checkToggle.SetActive(true);
            passWordLabel.text = selfRoomData.tPwd;
        }

        Dictionary<int, TeamRoomInLobby> inLobbyDictionary = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetInLobbyDic();
        // The boss comes from the lobby room entry with this room's id, and the label reads like
        // "Name(Lv 30)".
        string bossName = inLobbyDictionary[selfRoomData.tRoomId].mTeamBattleBossPro.tName;
        int bossLv = inLobbyDictionary[selfRoomData.tRoomId].mTeamBattleBossPro.tCreateLv;
        gateNameLabel.text = string.Format("{0}(Lv {1})", bossName, bossLv.ToString());
    }

    public void SetOfLeader() {
        mTeamRoomSeatList = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mTeamRoomSeatList;
        if (isLeader) {
            lockToggle.collider.enabled = true;
            passWordLabel.enabled = true;
            enterGateBtn.GetComponent<UIButton>().isEnabled = true;
            foreach (TeamRoomSeat teamRoomSeat in mTeamRoomSeatList) {
                // Leader view: every seat gets a KICK button and a ready label. The leader's own
                // seat then hides its button and shows the leader label instead.
                MultiPlayerHeroPlafab mult = playerPrefabList[teamRoomSeat.tSeatId - 1];

                mult.button.SetActive(true);
                mult.buttonType = MultiPlayerRoom.BUTTON_TYPE.KICK;
                mult.SetButtonString();
                mult.readyState.text = teamRoomSeat.tTeamRoomStatus == TeamRoomStatus.TeamRoomStatusReady ? LabelDescManager.GetStr("MultiPlayerRoom_zb") : string.Empty;
                if (teamRoomSeat.Isme()) {
                    mult.button.SetActive(false);
                    mult.readyState.text = LabelDescManager.GetStr("MultiPlayerRoom_fz");
                }
            }

            // With three ready, the enter button pulses. Its TweenScale is added once, going from
            // 1 to 1.2 over 0.5 s in ping-pong, and is reused afterwards.
            if (IfAllReady() == 3) {
                var ts = enterGateBtn.GetComponent<TweenScale>();
                if (ts == null) {
                    ts = enterGateBtn.AddComponent<TweenScale>();
                    ts.from = Vector3.one;
                    ts.to = Vector3.one * 1.2f;
                    ts.duration = 0.5f;
                    ts.style = UITweener.Style.PingPong;
                }
                ts.enabled = true;
            } else {
                var ts = enterGateBtn.GetComponent<TweenScale>();
                if (ts != null) {
                    ts.enabled = false;
                    // Resetting the scale stops the button from freezing at a mid-pulse size.
                    enterGateBtn.transform.localScale = Vector3.one;
                }
            }
        } else {
            lockToggle.collider.enabled = false;
            passWordLabel.enabled = false;
            enterGateBtn.GetComponent<UIButton>().isEnabled = false;
            foreach (TeamRoomSeat teamRoomSeat in mTeamRoomSeatList) {
                MultiPlayerHeroPlafab mult = playerPrefabList[teamRoomSeat.tSeatId - 1];
                // Member view: only the player's own seat keeps a button. It becomes READY when
                // already ready, so it shows the cancel text, and CANCEL otherwise, so it pulses.
                mult.button.SetActive(false);
                if (teamRoomSeat.Isme()) {
                    mult.button.SetActive(true);
                    mult.buttonType = teamRoomSeat.tTeamRoomStatus == TeamRoomStatus.TeamRoomStatusReady ? MultiPlayerRoom.BUTTON_TYPE.READY : MultiPlayerRoom.BUTTON_TYPE.CANCEL;
                }
                mult.readyState.text = teamRoomSeat.tTeamRoomStatus == TeamRoomStatus.TeamRoomStatusReady ? LabelDescManager.GetStr("MultiPlayerRoom_zb") : string.Empty;
                // The leader's seat shows the leader label over any ready label.
                if (teamRoomSeat.tIsLeader) {
                    mult.readyState.text = LabelDescManager.GetStr("MultiPlayerRoom_fz");
                }
                mult.SetButtonString();
            }

            var ts = enterGateBtn.GetComponent<TweenScale>();
            if (ts != null) {
                ts.enabled = false;
                enterGateBtn.transform.localScale = Vector3.one;
            }
        }

        // Runs last so that empty seats lose the buttons and labels set above.
        foreach (TeamRoomSeat teamRoomSeat in mTeamRoomSeatList) {
            if (teamRoomSeat.tTeamRoomStatus == TeamRoomStatus.TeamRoomStatusNoUser) {
                playerPrefabList[teamRoomSeat.tSeatId - 1].button.SetActive(false);
                playerPrefabList[teamRoomSeat.tSeatId - 1].readyState.text = string.Empty;
            }
        }
    }

    public void OnLockToggle(GameObject lockToggle) {
        // When locked, a click unlocks by sending an empty password. When unlocked, the current
        // password text is sent, or a tip is shown if it is empty. The SET_PWD reply triggers
        // SetRoomInfo, which updates checkToggle.
        if (checkToggle.activeSelf) {
            Singleton<SendPacket>.Instance.TEAM_BATTLE_SET_PWD(string.Empty);
        } else if (passWordLabel.text == string.Empty)
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("MultiPlayerRoom_OnLockToggle"));
        else
            Singleton<SendPacket>.Instance.TEAM_BATTLE_SET_PWD(passWordLabel.text);
    }

    /// <summary>
    /// Resends the password label text, but only while the room is locked.
    /// </summary>
    public void OnLockChange() {
        if (checkToggle.activeSelf)
            Singleton<SendPacket>.Instance.TEAM_BATTLE_SET_PWD(passWordLabel.text);
    }

    public void OnEnterGate(GameObject enterGateBtn) {
        int readyNum = this.IfAllReady();
        // With three ready, the countdown is stopped and the enter request is sent at once.
        // Otherwise the same request is sent only after the player confirms the tip.
        if (readyNum == 3) {
            this.StopCoroutine("StartCountDown");
            countDownTime = -1;
            Singleton<SendPacket>.Instance.TEAM_BATTLE_ENTER_BOOS();
        } else {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("MultiPlayerRoom_OnEnterGate"), Singleton<SendPacket>.Instance.TEAM_BATTLE_ENTER_BOOS);
        }
    }

    /// <summary>
    /// Counts seats whose status is Ready; empty seats never count.
    /// </summary>
    public int IfAllReady() {
        int readyNum = 0;
        foreach (TeamRoomSeat teamRoomSeat in mTeamRoomSeatList) {
            if (teamRoomSeat.tTeamRoomStatus == TeamRoomStatus.TeamRoomStatusReady)
                readyNum++;
        }
        return readyNum;
    }

    /// <summary>
    /// Each tick shows the time, waits one second, decrements and starts a fresh copy of itself by
    /// name, so StopCoroutine by name can cancel it. Starting at 2, it shows 2, then 1, then 0. One
    /// second after 0 it resets to -1, clears the label and, if this client is leader, sends the
    /// exit request.
    /// </summary>
    IEnumerator StartCountDown() {
        if (countDownTime != -1) {
            countDownLabel.text = string.Format(LabelDescManager.GetStr("MultiPlayerRoom_KickLeaderTimeCount"), countDownTime);
        }
        yield return new WaitForSeconds(1);
        if (countDownTime > 0) {
            countDownTime--;
            countDownLabel.text = string.Format(LabelDescManager.GetStr("MultiPlayerRoom_KickLeaderTimeCount"), countDownTime);
            StartCoroutine("StartCountDown");
        } else if (countDownTime == 0) {
            countDownTime = -1;
            countDownLabel.text = string.Empty;
            if (isLeader) {
                Singleton<SendPacket>.Instance.TEAM_BATTLE_EXIT();
            }
        } else if (countDownTime == -1) {
            countDownLabel.text = string.Empty;
        }
    }
}
