/*
 * Runs one panel in one of three modes chosen by mEnum: Mission (main and daily tasks),
 * OnlineReward (online-time rewards and new-player rewards), or League (league tasks). Start
 * builds the rows for the chosen mode by cloning the dailyBtn template into the matching grid, and
 * gives each row a back-reference to this manager. RefreshTipsNum then updates the count badges
 * and the empty-list text. changeBtn is shared state: ShowTip, MissionTip and the server reply
 * handlers in OnReceive all act on it. It must therefore point at the row being claimed before
 * that row's reply arrives. Closing plays the panel tween backwards, then closes the pop panel
 * half a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MissionManager : MonoBehaviour
{

		public GameObject closeBtn;

		public GameObject grayBagd;

		/// <summary>
		/// Reference to the task data manager's dictionary, read only to fill
		/// mTaskMainDataSortList.
		/// </summary>
		Dictionary<TaskMainTypeEnum, TaskMainData> mTaskMainDataList;//主线任务数据

		Dictionary<int, TaskDailyData> mTaskDailyDataList;//日常任务数据

		/// <summary>
		/// Maps each main task type to its row, filled in InitMainTask. Dictionary.Add throws on a
		/// repeated key, so each shown main task needs a distinct type.
		/// </summary>
		Dictionary<TaskMainTypeEnum,DailyBtnScript> dic=new Dictionary<TaskMainTypeEnum, DailyBtnScript>();

		/// <summary>
		/// Template cloned for every row in all three modes, not only for daily tasks.
		/// </summary>
		public DailyBtnScript dailyBtn;//副本

		public UIGrid dGrid;

	public UIGrid mGrid;

		public UIGrid gGrid;

		/// <summary>
		/// Row currently being acted on; the reply handlers in OnReceive hide or destroy it and
		/// then set it to null.
		/// </summary>
		public DailyBtnScript changeBtn;

		public MissionTip missionTip;

		public UIScrollView scro;

		public UILabel mainTaskNumLabel;
	
		public UILabel dailyTaskNumLabel;

		public UILabel leagueTaskNumLabel;

		List<LeagueTaskData> mLeagueTaskData = new List<LeagueTaskData> (); 
	    private List<TaskDailyData> mSortTaskDaily = new List<TaskDailyData>();

    private List<LeagueTaskData> mSortLeagueTask = new List<LeagueTaskData>();

	    List<TaskMainData> mTaskMainDataSortList=new List<TaskMainData>();//排序

		/// <summary>
		/// Selects the mode; Start, RefreshTipsNum, JudgeIsNone, OnEnable and OnReceive all branch
		/// on it.
		/// </summary>
		public MissionEnum mEnum;
	
		public UILabel dLabel;

		public UILabel mlabel;

		public GameObject daily_Btn;
		
		// Use this for initialization
		void Start ()
		{
				if (closeBtn != null) {
						UIEventListener.Get (closeBtn).onClick = GetClose;
				}

			if(mEnum== MissionEnum.Mission)
			{
				InitMission ();
				// In Mission mode, the daily tab and its grid are hidden while the user's level is
				// below the configured opening level; otherwise the daily toggle starts selected.
				int openLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_TASK_DAILY_OPEN_LV);
				int userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
				if(userLv<openLv)
				{
					daily_Btn.SetActive(false);
					dGrid.gameObject.SetActive(false);
				}else
				{
					daily_Btn.GetComponent<UIToggle>().value=true;
				}
			}else if(mEnum==MissionEnum.OnlineReward)
			{
				RewardPanel ();
			}else if(mEnum==MissionEnum.League)
			{
			     InitLeagueTask();
			}
			// The tip popup starts hidden and is shown by ShowTip.
			missionTip.gameObject.SetActive (false);
		}

		private void JudgeIsNone()
		{
			// Only OnlineReward mode reaches the checks below, where an empty grid gets the
			// empty-list text and a grid with rows gets a cleared label.
			if (mEnum == MissionEnum.Mission||mEnum== MissionEnum.League) {
				return;
			}	
			if(dGrid.transform.childCount==0)
			{
				dLabel.text=LabelDescManager.GetStr("MailBoxManager_FreshLabel_one");
			}else
			{
			 dLabel.text=string.Empty;
			}
			if(mGrid.transform.childCount==0)
			{
				mlabel.text=LabelDescManager.GetStr("MailBoxManager_FreshLabel_one");
			}else
			{
			 mlabel.text=string.Empty;
			}
		}

		public void ReturnPosition()
		{
			scro.ResetPosition();
		}

		/// <summary>
		/// 加载在线奖励数据，进行初始化
		/// </summary>
		private void InitOnLineReward()
		{
			int i = 0;
			//四个阶段的在线奖励
			foreach (var onlineRewardData in Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.mOnlineRewardDataDic) {
				// Stages already claimed get no row; the remaining stages are added in the
				// dictionary's enumeration order.
				if (onlineRewardData.Value.tIsGetReward == 1) {
					//此阶段领取过，跳过
					continue;
				}

				i++;

				// Clones the shared row template into mGrid, so in OnlineReward mode mGrid holds
				// online-time rewards and dGrid holds new-player rewards.
				GameObject tmpGO = NGUITools.AddChild (mGrid.gameObject, dailyBtn.gameObject);
				DailyBtnScript tmpScript = tmpGO.GetComponent<DailyBtnScript> ();
				tmpScript.manager = this;
				tmpScript.Init (onlineRewardData.Value);
			}
		}

		private void RewardPanel()
		{
			InitOnLineReward ();

			InitNewReward ();

			RefreshTipsNum ();
		}
		
		private void InitLeagueTask()
		{
			InitGuild ();

			RefreshTipsNum ();
		}

	/// <summary>
	/// 加载新手奖励数据，进行初始化
	/// </summary>
	private void InitNewReward()
	{
		int i = 0;
		//新手奖励
		foreach (var newReward in Singleton<UserDataManager>.Instance.downLoadDataManager.mNewRewardProDic)
		{
			// Shows entries whose id is at or above the current new-reward id, and drops the
			// current one once it is claimed. With current id 3 and flag 0, ids 3, 4 and up show;
			// with flag 1, only 4 and up show.
			if (newReward.Value.tId < Singleton<UserDataManager>.Instance.mNewRewardDataManager.tNewRewardId)
			{
				//购买过该奖励，跳过
				continue;
			}
			if (newReward.Value.tId == Singleton<UserDataManager>.Instance.mNewRewardDataManager.tNewRewardId && Singleton<UserDataManager>.Instance.mNewRewardDataManager.tIsGetNewReward == 1)
			continue;
			i++;

			GameObject tmpGO = NGUITools.AddChild(dGrid.gameObject, dailyBtn.gameObject);
			DailyBtnScript tmpScript = tmpGO.GetComponent<DailyBtnScript>();
			tmpScript.manager = this;
			tmpScript.Init(newReward.Value);
		}
	}
		private void InitMission()
		{
			InitMainTask();

			InitDaily();
			
			RefreshTipsNum ();
		}
		/// <summary>
		/// 当日任务排序 
		/// </summary>
		/// <returns>The task daily.</returns>
		/// <param name="p1">P1.</param>
		/// <param name="p2">P2.</param>
		private int SortTaskDaily(TaskDailyData p1,TaskDailyData p2)
    {
        if (p1.GetIsCanGetRewardInt()>p2.GetIsCanGetRewardInt())
        {
            return -1;
        }

		if (p1.mTaskDailyPro.tSort>p2.mTaskDailyPro.tSort&&p1.GetIsCanGetRewardInt()==p2.GetIsCanGetRewardInt())
        {
            return -1;

        }
        return p2.GetIsCanGetRewardInt() > p1.GetIsCanGetRewardInt() || p2.mTaskDailyPro.tSort > p1.mTaskDailyPro.tSort ? 1 : 0;
    }
	/// <summary>
	/// Same ordering as SortTaskDaily, with tSort read from the league task entry.
	/// </summary>
	private int SortLeagueTask(LeagueTaskData p1,LeagueTaskData p2)
    {
        if (p1.GetIsCanGetRewardInt()>p2.GetIsCanGetRewardInt())
        {
            return -1;
        }

        if (p1.mLeagueTaskPro.tSort>p2.mLeagueTaskPro.tSort&&p1.GetIsCanGetRewardInt()==p2.GetIsCanGetRewardInt())
        {
            return -1;

        }
        return p2.GetIsCanGetRewardInt() > p1.GetIsCanGetRewardInt() || p2.mLeagueTaskPro.tSort > p1.mLeagueTaskPro.tSort ? 1 : 0;
    }

	/// <summary>
	/// 加载当日数据，并进行初始化
	/// </summary>
    private void InitDaily()
		{
        // Cleared first, because InitDaily adds new rows to dGrid without removing existing ones.
        mSortTaskDaily.Clear();
			mTaskDailyDataList = Singleton<UserDataManager>.Instance.mTaskDataManager.mTaskDailyDataList;
        foreach (TaskDailyData item in mTaskDailyDataList.Values)
        {
            if (!item.IsNeedShow())
                continue;
            mSortTaskDaily.Add(item);

        }
        // Sorted with SortTaskDaily before any row is created, so the grid follows claimable-first
        // order.
        mSortTaskDaily.Sort(SortTaskDaily);
        int i = 1;
        foreach (TaskDailyData item in mSortTaskDaily)
        {
            if (!item.IsNeedShow())
                continue;
            GameObject tmpGO = NGUITools.AddChild(dGrid.gameObject, dailyBtn.gameObject);
            // Rows are named "001", "002" and so on, so an alphabetical order of names matches the
            // sorted list order.
            tmpGO.name = (i++).ToString("000");
            DailyBtnScript tmpScript = tmpGO.GetComponent<DailyBtnScript>();
            tmpScript.Init(item);
            tmpScript.manager = this;
        }
        dGrid.repositionNow = true;
	}
	    private void InitGuild()
	    {
        mSortLeagueTask.Clear();
            // League tasks come as a list rather than a dictionary; they are filtered, sorted and
            // named the same way as daily tasks, but placed in gGrid.
            mLeagueTaskData = Singleton<UserDataManager>.Instance.mLeagueTaskDataManager.mLeagueTaskDataList;
        foreach (LeagueTaskData item in mLeagueTaskData)
        {
            if (!item.IsNeedShow())
                continue;
            mSortLeagueTask.Add(item);

        }
        mSortLeagueTask.Sort(SortLeagueTask);
        int i = 1;
        foreach (LeagueTaskData item in mSortLeagueTask)
        {
            if (!item.IsNeedShow())
                continue;
            GameObject tmpGO = NGUITools.AddChild(gGrid.gameObject, dailyBtn.gameObject);
            tmpGO.name = (i++).ToString("000");
            DailyBtnScript tmpScript = tmpGO.GetComponent<DailyBtnScript>();
            tmpScript.Init(item);
            tmpScript.manager = this;
        }
        gGrid.repositionNow = true;
    }

		/// <summary>
		/// Refreshs the tips number.
		/// </summary>
		private void RefreshTipsNum ()
		{
			// Mission mode shows waiting-reward counts for main and daily tasks, and hides each
			// badge's parent object when its count is zero.
			if (mEnum == MissionEnum.Mission) {
					int mainTaskWaitRewardNum = Singleton<UserDataManager> .Instance.mTaskDataManager.GetMainTaskWaitRewardNum ();
					int dailyTaskWaitRewardNum = Singleton<UserDataManager> .Instance.mTaskDataManager.GetDailyTaskWaitRewardNum ();
					if (mainTaskWaitRewardNum != 0) {
							mainTaskNumLabel.transform.parent.gameObject.SetActive (true);
							mainTaskNumLabel.text = mainTaskWaitRewardNum.ToString ();
					} else {
							mainTaskNumLabel.transform.parent.gameObject.SetActive (false);
					}
					
					if (dailyTaskWaitRewardNum != 0) {
							dailyTaskNumLabel.transform.parent.gameObject.SetActive (true);
							dailyTaskNumLabel.text = dailyTaskWaitRewardNum.ToString ();
					} else {
							dailyTaskNumLabel.transform.parent.gameObject.SetActive (false);
					}
			} else if(mEnum==MissionEnum.OnlineReward)
			{
				// OnlineReward mode reuses the same two badge labels for online and new-player
				// rewards; League mode changes no badge here.
				RefreshReward();
			}
		    JudgeIsNone();
		}

		private void RefreshReward()
		{
				int mainTaskWaitRewardNum = Singleton<UserDataManager> .Instance.mOnlineRewardDataManager.GetRewardNum ();

				// The claimed flag is turned into a badge count: flag 0 gives 1, which is shown,
				// and flag 1 gives 0, which hides the badge.
				int onNewReward= 1- Singleton<UserDataManager>.Instance.mNewRewardDataManager.tIsGetNewReward;
			
				if (mainTaskWaitRewardNum != 0) {
						mainTaskNumLabel.transform.parent.gameObject.SetActive (true);
						mainTaskNumLabel.text = mainTaskWaitRewardNum.ToString ();
				} else {
						mainTaskNumLabel.transform.parent.gameObject.SetActive (false);
				}
				if (onNewReward != 0) {
						dailyTaskNumLabel.transform.parent.gameObject.SetActive (true);
						dailyTaskNumLabel.text = onNewReward.ToString ();
				} else {
					dailyTaskNumLabel.transform.parent.gameObject.SetActive (false);
				}

			foreach (var item in Singleton<UserDataManager> .Instance.mOnlineRewardDataManager.mOnlineRewardDataDic) {
					if(item.Value.GetCountDown()>0){
						// Each stage still counting down starts a timer that calls RefreshReward
						// again once it finishes.
						StartCoroutine(Timing(item.Value.GetCountDown()));
					}
			}
		}

	private IEnumerator Timing(int time){
			
			// Waits one second past the countdown, for example 30 becomes 31 seconds, before
			// refreshing the badges.
			yield return new WaitForSeconds(time+1);

			RefreshReward();
	}


		/// <summary>
		/// Same claimable-first, then higher-tSort-first ordering, with tSort read from the main
		/// task's type entry.
		/// </summary>
		private int SortTaskMainData(TaskMainData p1,TaskMainData p2)
		{
				if (p1.GetIsCanGetRewardInt() > p2.GetIsCanGetRewardInt()) {
						return -1;
				
				}

				if (p1.GetTaskMainPro().mTaskMainTypePro.tSort > p2.GetTaskMainPro().mTaskMainTypePro.tSort&&p1.GetIsCanGetRewardInt()==p2.GetIsCanGetRewardInt()) {
						return -1;
				
				}
				return p2.GetIsCanGetRewardInt() > p1.GetIsCanGetRewardInt() || p2.GetTaskMainPro().mTaskMainTypePro.tSort > p1.GetTaskMainPro().mTaskMainTypePro.tSort ? 1 : 0;
		}

	/// <summary>
	/// 加载主线数据，并对加载的数据进行初始化
	/// </summary>
		private void InitMainTask ()
		{
			mTaskMainDataList = Singleton<UserDataManager>.Instance.mTaskDataManager.mTaskMainDataList;
			
			mTaskMainDataSortList.Clear();
			
			foreach (TaskMainData item in mTaskMainDataList.Values)
			{
				mTaskMainDataSortList.Add(item);
			}
			
			// Every main task is sorted, but claimed tasks are skipped in the loop below, so they
			// never get a row.
			mTaskMainDataSortList.Sort(SortTaskMainData);

			int j = 1;
			foreach (TaskMainData item in mTaskMainDataSortList)
			{
				if(item.tIsGetReward==1)
					continue;
				GameObject tmpGO = NGUITools.AddChild(mGrid.gameObject, dailyBtn.gameObject);

				if(item.GetTaskMainPro().tType==TaskMainTypeEnum.TASK_MAIN_TYPE_USER_LV)
				{
					// Three specific rows get tags; Unity rejects tags missing from the project's
					// tag list, so these names must exist there.
					tmpGO.tag="Receive1";
				}
				if(item.GetTaskMainPro().tType==TaskMainTypeEnum.TASK_MAIN_TYPE_ELITE_ID)
				{
					tmpGO.tag="Receive2";
				}
				if(item.GetTaskMainPro().tType==TaskMainTypeEnum.TASK_MAIN_TYPE_GATE_ID&&item.tTaskMainProId==3005)
				{
					tmpGO.tag="Receive3";
				}
				tmpGO.name = (j++).ToString("000");
				DailyBtnScript tmpScript = tmpGO.GetComponent<DailyBtnScript>();
				tmpScript.Init(item);
				tmpScript.manager = this;
				// Rows are recorded by task type after Init, so dic holds only rows that were
				// actually created.
				dic.Add(item.GetTaskMainPro().tType,tmpScript);
			}
			mGrid.repositionNow = true;
		}

		/// <summary>
		/// UI界面关闭
		/// </summary>
		/// <param name="sender">Sender.</param>
		public void GetClose (GameObject sender)
		{
				// Shows the lobby menu again, plays the panel tween in reverse, and waits 0.5
				// seconds so the tween can play before the panel closes.
				LobbyManager.Instance.ShowMenuScrollView (0.3f);
				UIPlayTween item = GetComponent<UIPlayTween>();
				item.Play (false);
				StartCoroutine(ClosePanelWait(0.5f));
		}

		IEnumerator ClosePanelWait(float time)
		{
			    yield return new WaitForSeconds(time);
				ClosePanel();
		}

		public void ClosePanel ()
		{
				PopViewManager.ClosePopPanel (gameObject);
		}

		void OnEnable ()
		{
				PacketManager.OnReceiveEvent += OnReceive;
				// Badges are refreshed on every enable, and in League mode each existing row is
				// re-initialised from its own league data. On the first enable Start has not yet
				// run, so the grid is still empty.
				RefreshTipsNum ();
				if (mEnum == MissionEnum.League) {
						foreach(var item in gGrid.transform)
						{
						DailyBtnScript tmp=((Transform)item).GetComponent<DailyBtnScript>();
						if(tmp!=null)
						{
						tmp.Init(tmp.data3);
						}
						}
				}
		}

		void OnDisable ()
		{
				PacketManager.OnReceiveEvent -= OnReceive;
		}

	/// <summary>
	/// COP相关处理
	/// </summary>
	/// <param name="protocolID">Protocol I.</param>
	void OnReceive (Opcodes protocolID)
	{
			if (mEnum == MissionEnum.Mission) {
					switch (protocolID) {
					case Opcodes.TASK_MAIN_GET_REWARD:
							// After a main-task claim, the row stays and is re-initialised if its
							// data is still not marked claimed; otherwise the row is hidden and
							// the grid is laid out again.
							if (changeBtn.data.tIsGetReward != 1) {
									changeBtn.gameObject.SetActive (true);
									changeBtn.Init ();

							} else {
									changeBtn.gameObject.SetActive (false);
									changeBtn = null;
									mGrid.repositionNow = true;
							}
						AudioManager.Instance.PlayAudio(1000);
							RefreshTipsNum ();
							break;
					case Opcodes.TASK_DAILY_GET_REWARD:

							// A daily task row is removed entirely after its claim; the grid
							// layout and badges are refreshed afterwards.
							Destroy (changeBtn.gameObject);
							changeBtn = null;
							dGrid.repositionNow = true;
						AudioManager.Instance.PlayAudio(1000);
							RefreshTipsNum ();
							break;
					case Opcodes.TASK_MAIN_CHANGE:
							RefreshTipsNum ();
						// A main-task change re-initialises every row in mGrid from its own main
						// task data.
						foreach(var item in mGrid.transform)
						{
						DailyBtnScript tmp=((Transform)item).GetComponent<DailyBtnScript>();
						if(tmp!=null)
						{
						tmp.Init(tmp.data);
						}
						}
							break;
					}
			} else if (mEnum == MissionEnum.OnlineReward) {
					switch (protocolID) {
					case Opcodes.ONLINE_REWARD_GET:
							//有英雄如何处理
							if (changeBtn.onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList [0].mCard is HeroPro) {
									GameObject getHeroPop = PopViewManager.CreatePopPanel ("Lobby/GetHeroPop");
									getHeroPop.GetComponent<GetHeroManager> ().Init (changeBtn.onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList [0].mCard as HeroPro);
							}
							Destroy (changeBtn.gameObject);
							changeBtn = null;
							mGrid.repositionNow = true;
						AudioManager.Instance.PlayAudio(1000);
							RefreshTipsNum ();
							break;
				case Opcodes.NEW_REWARD_GET:
					//有英雄如何处理
					if (changeBtn.newRewardPro.tReward.mRewardGoodProList[0].mCard is HeroPro)
					{
						GameObject getHeroPop = PopViewManager.CreatePopPanel ("Lobby/GetHeroPop");
						getHeroPop.GetComponent<GetHeroManager> ().Init (changeBtn.newRewardPro.tReward.mRewardGoodProList[0].mCard as HeroPro);
					}
					Destroy (changeBtn.gameObject);
					changeBtn = null;
					dGrid.repositionNow = true;
					AudioManager.Instance.PlayAudio(1000);
					RefreshTipsNum ();
					break;
					}
			} else if(mEnum==MissionEnum.League)
			{
			     switch(protocolID)
			     {
			       case Opcodes.LEAGUE_TASK_GET_REWARD:
							Destroy (changeBtn.gameObject);
							changeBtn = null;
							gGrid.repositionNow = true;
						AudioManager.Instance.PlayAudio(1000);
							RefreshTipsNum ();
							break;
			     }
			}
	}

		/// <summary>
		/// 任务弹出框显示，主线任务
		/// </summary>
		/// <param name="data">Data.</param>
		public void ShowTip (TaskMainData data)
		{
				missionTip.gameObject.SetActive (true);

				List<RewardGoodPro> item = data.GetTaskMainPro ().mRuleRewardPro.mRewardGoodProList;
				foreach (var item1 in item) {
					GameObject tmpGo = NGUITools.AddChild(missionTip.grid.gameObject,missionTip.prefab);
                    tmpGo.GetComponent<GoodsScript>().Init(item1);
				}

				missionTip.title.text = LabelDescManager.GetStr("MissionManager_ShowTip_missionTip")  + changeBtn.nameLab.text;
				missionTip.Init ();
		}

		internal void ShowTip(TaskDailyData data2)
		{
				missionTip.gameObject.SetActive (true);

				List<RewardGoodPro> item = data2.mTaskDailyPro.mRuleRewardPro.mRewardGoodProList;
			foreach (var item1 in item) {
				GameObject tmpGo = NGUITools.AddChild(missionTip.grid.gameObject,missionTip.prefab);
				tmpGo.GetComponent<GoodsScript>().Init(item1);

			}
				
				missionTip.title.text = LabelDescManager.GetStr("MissionManager_ShowTip_missionTip")  + changeBtn.nameLab.text;
				missionTip.Init ();
		}
		internal void ShowTip(LeagueTaskData data3)
		{
				missionTip.gameObject.SetActive (true);
				List<RewardGoodPro> item = data3.mLeagueTaskPro.mRuleRewardPro.mRewardGoodProList;
			foreach (var item1 in item) {
				GameObject tmpGo = NGUITools.AddChild(missionTip.grid.gameObject,missionTip.prefab);
				tmpGo.GetComponent<GoodsScript> ().Init (item1);
			}
				missionTip.title.text = LabelDescManager.GetStr("MissionManager_ShowTip_missionTip")  + changeBtn.nameLab.text;
				missionTip.Init ();
		}

	internal void ShowTip(OnlineRewardData onlineRewardData)
	{
		missionTip.gameObject.SetActive (true);
		
		List<RewardGoodPro> item = onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList;
		foreach (var item1 in item) {
			GameObject tmpGo = NGUITools.AddChild(missionTip.grid.gameObject,missionTip.prefab);
			tmpGo.GetComponent<GoodsScript> ().Init (item1);
			
		}
		
		missionTip.title.text = LabelDescManager.GetStr("MissionManager_ShowTip_missionTip")  + changeBtn.nameLab.text;
		missionTip.Init ();
	}

	internal void ShowTip(NewRewardPro newRewardPro)
	{
		missionTip.gameObject.SetActive (true);
		
		List<RewardGoodPro> item = newRewardPro.tReward.mRewardGoodProList;
		foreach (var item1 in item) {
			GameObject tmpGo = NGUITools.AddChild(missionTip.grid.gameObject,missionTip.prefab);
			tmpGo.GetComponent<GoodsScript> ().Init (item1);
			
		}
		
		missionTip.title.text = LabelDescManager.GetStr("MissionManager_ShowTip_missionTip")  + changeBtn.nameLab.text;
		missionTip.Init ();
	}
}
