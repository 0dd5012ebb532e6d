/*
 * Password popup for joining a locked room. ShowThis stores the room id, clears the input and
 * shows the panel. The button sends a join request with that id and the typed text. Tapping the
 * background hides the panel, and TeamBattle also hides it on the join reply.
 */
using UnityEngine;

public class MultiPlayerRoomPassWord : MonoBehaviour {

    public GameObject glassBg;
    public UIInput inputPassWord;
    public GameObject btn;
    int mId;

    void Start() {
        UIEventListener.Get(btn).onClick = OnBtn;
        UIEventListener.Get(glassBg).onClick = OnGlassBg;
    }

    public void ShowThis(int mId) {
        inputPassWord.value = string.Empty;
        Debug.Log(inputPassWord.value);
        this.mId = mId;
        this.gameObject.SetActive(true);
    }

    public void OnBtn(GameObject btn) {
        Singleton<SendPacket>.Instance.TEAM_BATTLE_JOIN(mId, inputPassWord.value);
    }

    public void OnGlassBg(GameObject glassBg) {
        this.gameObject.SetActive(false);
    }
}
