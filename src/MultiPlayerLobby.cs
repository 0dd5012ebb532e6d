/*
 * Runs the team battle lobby: the room list, the gates of the chosen difficulty and the rewards of
 * the selected gate. Each of the three lists reuses a pool of child objects by index. Existing
 * entries are reactivated, missing ones are created with NGUITools.AddChild, and leftover entries
 * are hidden. Gate entries get ShowRewards as their click callback. Selecting a gate therefore
 * sets currentTeamBattleBossPro, which the create-room button hands to the create panel. The
 * screen also shows the remaining attack count and lets the player buy more.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class MultiPlayerLobby : MonoBehaviour {

    /// <summary>
    /// A reference to the downloaded boss table; it is taken again on every ShowRooms call.
    /// </summary>
    public Dictionary<int, TeamBattleBossPro> teamBattleDic;

    public UIGrid roomGrid;
    public UIGrid gateGrid;
    public UIGrid rewardGrid;
    public UIScrollView gateScroll;

    public GameObject gatePrefab;
    public GameObject roomPrefab;
    public GameObject rewardPrefab;

    public GameObject creatRoomBtn;
    public GameObject difficultyNormalBtn;
    public GameObject difficultyHardBtn;

    public UILabel gateRewardTittle;

    public UILabel atkNumLabel;
    public GameObject addChallengeNum;

    public MultiPlayerLobbyCreat creatRoomPanel;
    public MultiPlayerRoomPassWord enterRoomPassWord;

    /// <summary>
    /// Set only by ShowRewards, so it holds the last gate selected or auto-selected by ShowGates.
    /// </summary>
    TeamBattleBossPro currentTeamBattleBossPro;

    //奖励图标池
    List<GameObject> rewardPrefabTempList = new List<GameObject>();

    //房间池
    List<MultiPlayerRoomPlefab> teamRoomInLobbytempList = new List<MultiPlayerRoomPlefab>();

    //副本池
    List<MultiPlayerGatePlefab> gatePlefabList = new List<MultiPlayerGatePlefab>();

    void Start() {
        teamBattleDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleBossProDic;
        ShowRooms();
        // Starts on difficulty type 1. ShowGates auto-selects the first gate, so rewards and
        // currentTeamBattleBossPro are filled before any click.
        ShowGates(1);

        UIEventListener.Get(creatRoomBtn).onClick = OnCreatRoomBtn;
        UIEventListener.Get(difficultyNormalBtn).onClick = OndifficultyNormalBtn;
        UIEventListener.Get(difficultyHardBtn).onClick = OndifficultyHardBtn;
        UIEventListener.Get(addChallengeNum).onClick = OnAddChallengeNum;
    }

    public void OnCreatRoomBtn(GameObject creatRoomBtn) {
        creatRoomPanel.ShowThis(currentTeamBattleBossPro);
    }

    public void OndifficultyNormalBtn(GameObject obj) {
        ShowGates(1);
    }

    public void OndifficultyHardBtn(GameObject obj) {
        // Hard gates are blocked while the server flag is 0. In that case the toggle is forced
        // back to normal and the gate list is not rebuilt.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumDevilCopyIsOpen) == 0) {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("MultiPlayerLobby_DecilIsClose"));
            difficultyNormalBtn.GetComponent<UIToggle>().value = true;
        } else
            ShowGates(2);

    }

    public void OnAddChallengeNum(GameObject addChallengeNum) {
        // The price row is looked up for the next purchase. For example, after 2 buys today it
        // looks up row 3. A null row means no further purchase is priced, which is reported as the
        // max-buy error.
        int buynum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_DAILY_BUY_TEAM_BATTLE_NUM);
        NumPricePro numPricePro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetNumPricePro(NumPriceProTypeEnum.NumPriceProTypeEnumTeamBattleAtkNum, buynum + 1);
        if (numPricePro != null) {
            string desc = string.Format(LabelDescManager.GetStr("MultiPlayerLobby_OnAddChallengeNum"), numPricePro.tCostGold);
            // The buy request goes out only if the player confirms the tip. The click statistic
            // below is sent right away with the count before this purchase.
            GlobalModule.Instance.ShowTips(desc, Singleton<SendPacket>.Instance.TEAM_BATTLE_BUY_ATK_NUM);
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumTeamBattleAtkNum, buynum);
        } else {
            Singleton<PacketManager>.Instance.ShowErrCode(Errcode.ERR_TEAM_BATTLE_ATK_NUM_BUY_MAX);
        }
    }

    //展现房间
    public void ShowRooms() {
        teamBattleDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleBossProDic;
        List<TeamRoomInLobby> roomList = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mTeamRoomInLobbyList;
        int i = 0;
        // Pool pass: index i walks the server room list, and row i is reused or created before
        // SetRoomLabel refills it. For example, with 5 pooled rows and 3 rooms, rows 0 to 2 are
        // refilled and rows 3 and 4 are hidden.
        foreach (TeamRoomInLobby teamRoomInLobby in roomList) {
            if (i < teamRoomInLobbytempList.Count) {
                teamRoomInLobbytempList[i].gameObject.SetActive(true);
            } else {
                MultiPlayerRoomPlefab multiPlayerRoomPlaefb = NGUITools.AddChild(roomGrid.gameObject, roomPrefab).GetComponent<MultiPlayerRoomPlefab>();
                teamRoomInLobbytempList.Add(multiPlayerRoomPlaefb);
            }
            teamRoomInLobbytempList[i].SetRoomLabel(teamRoomInLobby);
            i++;
        }
        for (int j = i; j < teamRoomInLobbytempList.Count; j++) {
            teamRoomInLobbytempList[j].gameObject.SetActive(false);
        }
        // Asks the grid to lay out its children again on its next update, since rows were shown or
        // hidden.
        roomGrid.repositionNow = true;
        gateScroll.ResetPosition();
        // The attack count is refreshed together with the room list, so every lobby refresh
        // updates it.
        ShowAtkNum();
    }

    //展现副本
    public void ShowGates(int type) {
        int i = 0;
        foreach (TeamBattleBossPro teamBattleBossPro in teamBattleDic.Values) {
            if (teamBattleBossPro.tType == type) {
                if (i < gatePlefabList.Count) {
                    gatePlefabList[i].gameObject.SetActive(true);
                } else {
                    MultiPlayerGatePlefab multiPlayerGatePlefab = NGUITools.AddChild(gateGrid.gameObject, gatePrefab).GetComponent<MultiPlayerGatePlefab>();
                    gatePlefabList.Add(multiPlayerGatePlefab);
                }
                // Each entry gets ShowRewards as its selection callback.
                gatePlefabList[i].InitLabel(teamBattleBossPro, ShowRewards);
                i++;
            }
        }
        for (int j = i; j < gatePlefabList.Count; j++) {
            gatePlefabList[j].gameObject.SetActive(false);
        }
        gateGrid.repositionNow = true;
        gateScroll.ResetPosition();
        // Simulates a click on the first pooled entry, which is the first matching gate, so its
        // rewards show and it becomes current.
        gatePlefabList[0].OnGateBtn(gatePlefabList[0].gameObject);
    }

    //展现奖励
    public void ShowRewards(TeamBattleBossPro teamBattleBossPro) {
        currentTeamBattleBossPro = teamBattleBossPro;
        gateRewardTittle.text = string.Format(LabelDescManager.GetStr("MultiPlayerLobby_ShowRewards"), teamBattleBossPro.tName);

        int i = 0;
        foreach (RewardGoodPro rewardGoodPro in teamBattleBossPro.mRuleRewardPro.mRewardGoodProList) {
            if (i < rewardPrefabTempList.Count) {
                rewardPrefabTempList[i].gameObject.SetActive(true);
            } else {
                GameObject rewardChild = NGUITools.AddChild(rewardGrid.gameObject, rewardPrefab);
                rewardPrefabTempList.Add(rewardChild);
            }
            KitBagAtlasManager.Instance.SetSprite(rewardPrefabTempList[i].GetComponent<UISprite>(), rewardGoodPro.mCard.GetImg());
            // Label reads name, "X", then count; a card with 5 as its reward count ends in "X5".
            rewardPrefabTempList[i].GetComponentInChildren<UILabel>().text = rewardGoodPro.mCard.GetName() + "X" + rewardGoodPro.mRewardNum.ToString();
            i++;
        }
        for (int j = i; j < rewardPrefabTempList.Count; j++) {
            rewardPrefabTempList[j].gameObject.SetActive(false);
        }

        // Every highlight is switched off first. Only the entry holding the same boss object,
        // compared by reference, is switched back on.
        foreach (MultiPlayerGatePlefab multiPlayerGatePlefab in gatePlefabList) {
            multiPlayerGatePlefab.light.gameObject.SetActive(false);
            if (multiPlayerGatePlefab.teamBattleBossPro == teamBattleBossPro) {
                multiPlayerGatePlefab.light.gameObject.SetActive(true);
            }
        }

        rewardGrid.repositionNow = true;
    }

    public void ShowAtkNum() {
        // Reads the attack count from the user attributes. This runs after room refreshes and
        // after the buy reply.
        atkNumLabel.text = string.Format(LabelDescManager.GetStr("MultiPlayerLobby_ShowAtkNum"), Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_TEAM_BATTLE_ATK_NUM).ToString());
    }
}
