/*
 * Popup for creating a room for the chosen boss. ShowThis stores the boss, activates the panel,
 * clears the password box and fills the two labels. The create button sends the boss id with
 * whatever password was typed. Tapping the background hides the panel, and TeamBattle also hides
 * it when the create reply arrives.
 */
using UnityEngine;

public class MultiPlayerLobbyCreat : MonoBehaviour {

    public GameObject glassBg;
    public UIInput passWordInput;
    public GameObject creatBtn;
    public UILabel name1;
    public UILabel name2;

    public TeamBattleBossPro mTeamBattleBossPro;

    void Start() {
        UIEventListener.Get(glassBg).onClick = OnGlassBg;
        UIEventListener.Get(creatBtn).onClick = OnCreatBtn;
    }

    public void ShowThis(TeamBattleBossPro mTeamBattleBossPro) {
        this.mTeamBattleBossPro = mTeamBattleBossPro;
        this.gameObject.SetActive(true);
        passWordInput.value = string.Empty;

        name1.text = string.Format(LabelDescManager.GetStr("MultiPlayerLobbyCreat_ShowThis"), Singleton<UserDataManager>.Instance.mUserAttr.tNickName);
        name2.text = mTeamBattleBossPro.tName;
    }

    public void OnGlassBg(GameObject glassBg) {
        this.gameObject.SetActive(false);
    }

    public void OnCreatBtn(GameObject creatBtn) {
        // The password may be empty; it is sent as typed.
        Singleton<SendPacket>.Instance.TEAM_BATTLE_CREATE_ROOM(mTeamBattleBossPro.tId, passWordInput.value);
    }
}
