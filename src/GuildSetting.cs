/*
 * Edits guild settings. Start wires the close and confirm handlers, then fills the announcement,
 * the entry-condition toggles and the level limit from the current league data. Confirm sends
 * those values to the server as a LEAGUE_SET_CHANGE request.
 */
using UnityEngine;
using MsgPacket_League_Client;

public class GuildSetting : MonoBehaviour {

	public UIInput Annoucement;
	public UIToggle[] toggles;
	public UIInput lv;
	public UIButton btn;

	public GameObject back;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(back).onClick = Close;
        EventDelegate.Add(btn.onClick, Click);
		Init();

	}

	/// <summary>
	/// The panel hides before the request is sent. An empty or non-numeric level field sends
	/// nothing and leaves the panel open with its edits.
	/// </summary>
	void Click()
	{
		int level;
		if (!System.Int32.TryParse(lv.value, out level))
		{
			return;
		}
		gameObject.SetActive(false);
		Debuger.Log (
			(object) GetIndex());
		Singleton<SendPacket>.Instance.LEAGUE_SET_CHANGE(Annoucement.value,
            (LeagueEnterConditionEnum)GetIndex(), level);
	}

	/// <summary>
	/// Returns the 1-based position of the first set toggle, checked in order, or 0 when none is
	/// set. The result is cast straight to LeagueEnterConditionEnum.
	/// </summary>
	int GetIndex()
	{
		if (toggles[0].value == true)
		{
			return 1;
		}
		if (toggles[1].value == true)
		{
			return 2;
		}
		if (toggles[2].value == true)
		{
			return 3;
		}
		return  0;
	}

	void Init()
	{
		League league = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeague;
		Annoucement.value = league.tNoticeStr;
		// Any other condition sets no toggle, leaving them as they were.
		switch (league.tLeagueEnterCondition)
		{
			case LeagueEnterConditionEnum.LeagueEnterConditionEveryOne:
				toggles[0].value = true;
				break;
			case LeagueEnterConditionEnum.LeagueEnterConditionEveryNeedAgree:
				toggles[1].value = true;
				break;
			case LeagueEnterConditionEnum.LeagueEnterConditionNoOne:
				toggles[2].value = true;
				break;
		}
		lv.value = league.tLvLimit.ToString();

	}
	
	void Close(GameObject go) {
	    gameObject.SetActive(false);
	}
}
