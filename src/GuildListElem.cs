/*
 * One row in the paged guild list. Init stores the page control and a League, then calls Refresh.
 * Refresh writes the rank, name, level, leader, score and member count into labels, and decides
 * whether the enter button or an explanatory label shows. Clicking the row asks the page control
 * to show guild info, and the enter button sends an enter request for the league id. Refresh reads
 * the user's league, the level table and the pending-request list from UserDataManager on every
 * call, so calling it again after those change updates the row.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildListElem : MonoBehaviour {

	public UILabel rankerLabel;
	public UILabel nameLabel;
	public UILabel lvLabel;
	public UILabel leaderLabel;
	public UILabel strengthLabel;
	public UILabel memberCountLabel;
	public UILabel requestsLabel;

	public GameObject enterBtn;

	private GuildListPageControl guildListPageControl;
	private Dictionary<int,LeagueLvPro> mLeagueLvProDic;
	private League league;

	void Start()
	{
		UIEventListener.Get(enterBtn).onClick+=RequestEnter;
	}

	void OnClick()
	{
		// NGUI sends OnClick to the row's collider object. This relies on Init having already set
		// guildListPageControl and league.
		guildListPageControl.ShowGuildInfo(league);
	}

	void RequestEnter(GameObject sender)
	{
		// 请求进入
		Singleton<SendPacket>.Instance.LEAGUE_REQ_ENTER(league.tLeagueId);
	}

	public void Refresh()
	{
		//排名
		rankerLabel.text  = "[00FF00]"+league.tRankId;
		//名称
		nameLabel.text = league.tName;
		// 等级
		lvLabel.text = league.tLv+"";
		// 会长
		leaderLabel.text = league.mLeaderNickName;
		// 势力值
		strengthLabel.text = league.tScore+"";
		// 该军团中如果有自己，则高亮显示。
		if(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser()!=null
		   &&league.tLeagueId == Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tLeagueId)
		{
			// Rows of the user's own league get every field rewritten with the NGUI color prefix,
			// so they stand out. These lines overwrite the plain assignments above.
			nameLabel.text = "[00FF00]"+league.tName;
			lvLabel.text = "[00FF00]"+league.tLv;
			leaderLabel.text = "[00FF00]"+league.mLeaderNickName;
			strengthLabel.text = "[00FF00]"+league.tScore;
		}
		// 人数
		mLeagueLvProDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueLvProDic;
		// Capacity comes from the level-table entry whose tLeagueId equals the league's level. For
		// example, level 3 with 12 members and an entry whose tMaxMember is 30 gives "12/30". If
		// no entry matches, the label keeps its previous text.
		foreach(LeagueLvPro pro in mLeagueLvProDic.Values)
		{
			if (league.tLv == pro.tLeagueId)
			{
				memberCountLabel.text = league.tNowUserNum +"/"+ pro.tMaxMember;
				if(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser()!=null 
				   && league.tLeagueId == Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tLeagueId)
				{
					memberCountLabel.text = "[00FF00]"+league.tNowUserNum +"/"+ pro.tMaxMember;
				}
			}
		}
		List<LeagueSelfReq> list=Singleton<UserDataManager>.Instance.mLeagueDataManager. mSelfLeagueReqList;
		// Decision order: a league that accepts nobody shows the cannot-enter text. Otherwise, a
		// user level below tLvLimit wins first, then an existing pending request. The enter button
		// shows only while a GuildCreateManager instance exists.
		if(league.tLeagueEnterCondition!=LeagueEnterConditionEnum.LeagueEnterConditionNoOne){
			int tmpLv=Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
			if(tmpLv<league.tLvLimit){
				enterBtn.gameObject.SetActive(false);
				requestsLabel.gameObject.SetActive(true);
				// The level limit fills the first placeholder of the localized template.
				requestsLabel.text=string.Format(LabelDescManager.GetStr("GuildListElem_LvTips"),league.tLvLimit);
				Debuger.Log(" 等级不足 ");
			}
			else if(list.Exists(o=>o.tLeagueId==league.tLeagueId)){
				enterBtn.gameObject.SetActive(false);
				requestsLabel.gameObject.SetActive(true);
				requestsLabel.text=LabelDescManager.GetStr("GuildListElem_Requested");
			}
			else if(GuildCreateManager.Instance!=null){
				requestsLabel.gameObject.SetActive(false);
				enterBtn.gameObject.SetActive(true);
			}
			else{
				// Without a GuildCreateManager instance, the row shows the level-limit text even
				// when the user's level is high enough.
				enterBtn.gameObject.SetActive(false);
				requestsLabel.gameObject.SetActive(true);
				requestsLabel.text=string.Format(LabelDescManager.GetStr("GuildListElem_LvTips"),league.tLvLimit);
			}
		}
		else{
			enterBtn.gameObject.SetActive(false);
			requestsLabel.gameObject.SetActive(true);
			requestsLabel.text=LabelDescManager.GetStr("GuildListElem_CannotEnter");
		}
	}

	public void Init(GuildListPageControl guildListPageControl, League league)
	{
		this.guildListPageControl = guildListPageControl;
		this.league = league;
		Refresh();
	}
}
