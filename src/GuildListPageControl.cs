/*
 * Drives the guild-list screen. Two GuildListInit panels leapfrog each other 880 units apart under
 * rootTween, so paging slides the next page into view. The page count comes from the server's
 * total league count at six per page, while only leagues fetched so far live in mOtherLeagueList.
 * Stepping past the last fetched page sends LEAGUE_GET_LIST and resumes the move when the reply
 * arrives. OnReceive, subscribed only while enabled, handles list, search, enter-request and
 * guild-info replies. The waitNextPage and isChangeListState flags record what a list reply should
 * trigger.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GuildListPageControl : MonoBehaviour {
	public GameObject leftBtn;
	public GameObject rightBtn;
	public GameObject canJoinOrAllBtn;
	public GameObject canJoinLabel;
	public GameObject allLabel;
	public GameObject requestLabel;
	public GameObject searchBtn;
	public GameObject rewardBtn;
	public GameObject rewardBack;
	public UILabel rewardLabel;
	public UILabel remainReqCountLabel;
	public UIInput guildIdInput;

	public GuildInfoManager guildInfoManager;

	public TweenPosition rootTween;

	public List<GuildListInit> guildLists;
	/// <summary>
	/// Set when MoveRight had to fetch more leagues, and cleared by the next LEAGUE_GET_LIST reply.
	/// </summary>
	private bool waitNextPage=false;

	private int currentPage;
	private int totalPage;
	
	private float startDuration;

	/// <summary>
	/// The setter also rewrites pageLabel, so totalPage must be set before the page is assigned, as
	/// Init does.
	/// </summary>
	private int CurrrentPage
	{
		get{
			return currentPage;
		}
		set{
			currentPage = value;
			pageLabel.text = currentPage+"/"+totalPage;
		}
	}

	public UILabel pageLabel;

	private bool isShowAll;// 是否显示第二种列表，既查看所有列表

	/// <summary>
	/// The league whose row was clicked, held until the LEAGUE_GET_OTHER_USER_INFO reply, which
	/// carries only an opcode here.
	/// </summary>
	private League waitShowLeague;

	void Start () {
		startDuration = rootTween.duration;
		UIEventListener.Get(leftBtn).onClick += MoveLeft;
		UIEventListener.Get(rightBtn).onClick += MoveRight;
		UIEventListener.Get(canJoinOrAllBtn).onClick += ChangeListState;
		UIEventListener.Get(searchBtn).onClick += SearchUseId;
		UIEventListener.Get(rewardBtn).onClick += OnRewardBtn;
		UIEventListener.Get(rewardBack).onClick += OnRewardBtn;
	}
	public void Init()
	{
		// Re-runs setup keeping the current list mode; replies use this to rebuild from page 1.
		Init(isShowAll);
	}
	public void Init(bool isShowAll)
	{
		this.isShowAll = isShowAll;

		int mCurrentCount = Singleton<UserDataManager>.Instance.mLeagueDataManager.mOtherLeagueList.Count;

		// Ceiling division by six: a total of 13 gives 12/6+1 = 3 pages. A total of 0 gives -1/6+1
		// = 1, because integer division truncates toward zero.
		totalPage = (Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueCountTotal-1)/6 +1;

		int tCountMax = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(	IntProEnum.INT_LEAGUE_DAILY_REQ_ENTER_NUM);
		int tCountHaveNum =  Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(	AttrType.ATTR_DAILY_REQ_ENTER_LEAGUE_NUM);

		// Remaining requests are the configured daily maximum minus today's used count; a maximum
		// of 5 with 2 used shows 3 of 5.
		remainReqCountLabel.text = string.Format( LabelDescManager.GetStr("GuildListPageControl_TodayRemainCount"), tCountMax- tCountHaveNum, tCountMax);

		CurrrentPage=1;
		// Resets to page 1: panel 0 is centered at x 0, panel 1 is parked at 880, and the root
		// returns to x 0, matching Move's target for page 1.
		guildLists[0].Init(1, this);
		guildLists[0].isCenter = true;
		guildLists[1].isCenter = false;
		canJoinLabel.gameObject.SetActive(false);
		Vector3 tmpVe = guildLists[0].transform.localPosition;
		tmpVe.x = 0;
		guildLists[0].transform.localPosition = tmpVe;
		tmpVe.x = 880;
		guildLists[1].transform.localPosition = tmpVe;
		tmpVe = rootTween.transform.localPosition;
		tmpVe.x = 0;
		rootTween.transform.localPosition = tmpVe;


		// Without a GuildCreateManager instance, the mode toggle is hidden and the method returns
		// before the mode labels are set.
		if(GuildCreateManager.Instance!=null)
		{
			requestLabel.gameObject.SetActive(false);
			canJoinOrAllBtn.gameObject.SetActive(true);
		}
		else
		{
			requestLabel.gameObject.SetActive(true);
			canJoinOrAllBtn.gameObject.SetActive(false);
			return;
		}

		// The visible label is the opposite of the current mode: allLabel shows while the joinable
		// list is current, and canJoinLabel shows while the full list is current.
		if(isShowAll)
		{
			allLabel.gameObject.SetActive(false);
			canJoinLabel.gameObject.SetActive(true);

		}
		else
		{
			allLabel.gameObject.SetActive(true);
			canJoinLabel.gameObject.SetActive(false);
		}
	}

	private void ChangeListState(GameObject sender)
	{
		isShowAll=!isShowAll; 
		// The flag makes the next LEAGUE_GET_LIST reply call Init, so the new list starts at page
		// 1. The request asks for batch index 0.
		isChangeListState=true;
	
		Singleton<SendPacket>.Instance.LEAGUE_GET_LIST(isShowAll?LeagueListGetEnum.LeagueListGetEnumAll:LeagueListGetEnum.LeagueListGetEnumCanJoin, 0);

	}
	private void Refresh()
	{
		// Only the visible panel is redrawn; the hidden one is refilled when it next slides in.
		GuildListInit centerMenu =  guildLists.Find(o=>o.isCenter);

		if(centerMenu != null)
		{
			centerMenu.Refresh();
		}

		int mCurrentCount = Singleton<UserDataManager>.Instance.mLeagueDataManager.mOtherLeagueList.Count;

		totalPage = (Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueCountTotal-1)/6 +1;

		int tCountMax = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(	IntProEnum.INT_LEAGUE_DAILY_REQ_ENTER_NUM);
		int tCountHaveNum =  Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(	AttrType.ATTR_DAILY_REQ_ENTER_LEAGUE_NUM);
		
		remainReqCountLabel.text= string.Format( LabelDescManager.GetStr("GuildListPageControl_TodayRemainCount"), tCountMax-tCountHaveNum, tCountMax);
	}

	void MoveLeft(GameObject sender)
	{
		// 如果当前页是第一页，则不让其往左边移动
		if(currentPage == 1)
		{
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildListPageControl_FirstPage"));
			return;
		}
		CurrrentPage--;

		// 找到已经在屏幕上位置
		GuildListInit centerMenu =  guildLists.Find(o=>o.isCenter);

		// 找到不再屏幕上的位置
		GuildListInit noCenterMenu =  guildLists.Find(o=>!o.isCenter);
		// The hidden panel is placed one page width (880) left of the visible one, filled with the
		// new page and tweened in. The isCenter flags swap only after Move starts.
		Vector3 tmpVe = noCenterMenu.transform.localPosition;
		tmpVe.x = centerMenu.transform.localPosition.x - 880;
		noCenterMenu.transform.localPosition = tmpVe;
		noCenterMenu.Init(currentPage, this);
		Move();
		centerMenu.isCenter = false;
		noCenterMenu.isCenter = true;
	}
	
	void MoveRight(GameObject sender)
	{
		// 如果当前页是最后一页，则不让其往右边移动
		if(currentPage == totalPage)
		{
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildListPageControl_EndPage"));
			return;
		}
		int maxCount = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_LIST_LIMIT);	
		int mCurrentCount = Singleton<UserDataManager>.Instance.mLeagueDataManager.mOtherLeagueList.Count;
		// Fetches more when on the last page of the fetched leagues while the server reports more.
		// For example, with 12 fetched and 20 total, page 2 equals 11/6+1 = 2. The next batch
		// index, 11/limit+1, is then requested, which is 1 with a limit of 12, and the slide waits
		// for the reply.
		if(CurrrentPage == (mCurrentCount-1)/6 + 1 
		   && Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueCountTotal>mCurrentCount)
		{
		   Singleton<SendPacket>.Instance.LEAGUE_GET_LIST(isShowAll?LeagueListGetEnum.LeagueListGetEnumAll:LeagueListGetEnum.LeagueListGetEnumCanJoin, (mCurrentCount-1)/maxCount+1);
			waitNextPage=true;
			return;
		}

		// 找到已经在屏幕上位置
		GuildListInit centerMenu =  guildLists.Find(o=>o.isCenter);

		// 找到不再屏幕上的位置
		GuildListInit noCenterMenu =  guildLists.Find(o=>!o.isCenter);
		// Falls back to fixed roles if no panel is flagged as centered.
		if(centerMenu == null)
		{
			centerMenu = guildLists[0];
			noCenterMenu = guildLists[1];
		}
		CurrrentPage++;
		Vector3 tmpVe = noCenterMenu.transform.localPosition;
		tmpVe.x = centerMenu.transform.localPosition.x + 880;
		noCenterMenu.transform.localPosition = tmpVe;
		noCenterMenu.Init(currentPage, this);
		Move();
		centerMenu.isCenter = false;
		noCenterMenu.isCenter = true;
	}

	void Move()
	{
		// The target x for page n is -(n-1)*880, so page 3 slides the root to -1760. The tween
		// starts from the current position, so a slide interrupted mid-way continues from where it
		// is.
		int to = -(currentPage-1) * 880;
		rootTween.from = rootTween.transform.localPosition;
		rootTween.to.x = to;

		float duration = Mathf.Abs(rootTween.from.x - rootTween.to.x) / 880 * startDuration;
		rootTween.ResetToBeginning();
		rootTween.PlayForward();
	}

	void OnEnable()
	{
		// Each subscription here is removed in OnDisable, so replies arriving while this screen is
		// disabled are ignored. Removal works with a new delegate instance because delegates to
		// the same method on the same object compare equal.
		PacketManager.OnReceiveEvent += new System.Action<Opcodes>(OnReceive);
	}

	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= new System.Action<Opcodes>(OnReceive);
	}

	bool isChangeListState=false;
	void OnReceive(Opcodes opcode)
	{
		if (opcode == Opcodes.LEAGUE_GET_LIST) {

			if(waitNextPage)
			{
				waitNextPage=false;

				// Retries the move with the enlarged list now in mOtherLeagueList.
				MoveRight(gameObject);
			}
			if(isChangeListState==true)
			{
				Init();
				isChangeListState=false;
			}
				
		}
		else if (opcode == Opcodes.LEAGUE_SEARCH_BY_ID) {
			// Search results replace the list, and Init shows them from page 1.
			Init();
		}
		else if(opcode == Opcodes.LEAGUE_REQ_ENTER)
		{
			// When mIsEnterLeague is 1, the create screen is closed, the guild manager panel opens
			// and a success tip shows. Otherwise, only the counters and the visible page refresh.
			if(Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueReqEnterMsg.mIsEnterLeague==1)
			{
				if(GuildCreateManager.Instance!=null){
					PopViewManager.ClosePopPanel( GuildCreateManager.Instance.gameObject);
				}
				PopViewManager.CreatePopPanel("Lobby/guildManager");
				GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildListPageControl_EnterSuccess"));
			}
			else
			{
				Refresh ();
			}
		}
		else if (opcode == Opcodes.LEAGUE_GET_OTHER_USER_INFO) {
			// 判断能够显示
			if (guildInfoManager == null) {
				// The info panel is created once as a child and reused on later requests.
				guildInfoManager = PopViewManager.CreateChildPopPanel ("Lobby/GuildInfoPanel", transform).GetComponent<GuildInfoManager>();
			}
			guildInfoManager.gameObject.SetActive (true);

			guildInfoManager.Init (waitShowLeague);
			if(GuildCreateManager.Instance!=null){
				// The create screen's back button is hidden while the info panel is open.
				GuildCreateManager.Instance.backBtn.gameObject.SetActive(false);
			}
		}
	}

	void SearchUseId(GameObject sender)
	{
		string idStr = guildIdInput.value;
		int id = 0;
		// Non-numeric input sends nothing, shows an error tip and resets the field to "0".
		if(int.TryParse(idStr, out id))
		{
			Singleton<SendPacket>.Instance.LEAGUE_SEARCH_BY_ID(id);
		}
		else
		{
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildListPageControl_Input_ErrorTips"));
			guildIdInput.value = "0";
		}
		
	}

	void OnRewardBtn(GameObject sender)
	{
		// Both the button and the backdrop call this, so clicking the backdrop closes the panel.
		// The text is loaded on opening, with "|" turned into line breaks.
		rewardBack.SetActive(!rewardBack.activeSelf);
		if(rewardBack.activeSelf){
			rewardLabel.text= LabelDescManager.GetStr("GuildListManager_rewardBack").Replace("|","\n");
		}
	}

	public void ShowGuildInfo(League league)
	{
		waitShowLeague = league;
		
		// 发包请求军团数据
		Singleton<SendPacket>.Instance.LEAGUE_GET_OTHER_USER_INFO(league.tLeagueId);

	}
}
