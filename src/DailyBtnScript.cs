/*
 * Shows one row of a task or reward list and forwards clicks on it. One of several Init overloads
 * fills the labels, icon, done marker, background texture and reward grid from one kind of record
 * (main, daily or league task, online, new or recharge reward) and stores that record in its
 * matching field. BtnOnClick checks those fields in a fixed order and hands the first claimable
 * one to MissionManager or RechargeManager. It registers the row as changeBtn first. Online-reward
 * rows refresh their countdown every second while enabled. Hero rewards keep the hero so the image
 * button can open its skill panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DailyBtnScript : MonoBehaviour {
	/// <summary>
	/// Template instantiated into grid once per reward item by every Init overload.
	/// </summary>
	public GoodsScript goods;
	public UISprite img;
	public GameObject imgBtn;
	public UITexture backGround;
	public UISprite DoneSprite;
	public UILabel nameLab;
	public UILabel explanLab;
	public UILabel numLab;
	public UIGrid grid;
	public UIAtlas commonAtlas;
	public UIAtlas goodsAtlas;
	public TaskMainData data ;
	public TaskDailyData data2;
	public LeagueTaskData data3;
	public TaskActivity data4;
	public MissionManager manager;
	public UIAtlas common;
    public UIAtlas heroAtlas;
	public RechargeManager manager2;
	public UISprite Biankuang;
	public UISprite start;
	private HeroPro mHeroPro;
	private RewardGoodPro mRewardGoodPro;
	public GameObject GoBtn;

	public OnlineRewardData onlineRewardData;
	private bool isOnline;

	public NewRewardPro newRewardPro;

	public PayOneReward payOneReward;

	public PaySumRewardData paySumRewardData;

	// Use this for initialization
	void Start () {
		// GoBtn uses += so handlers already attached to it keep firing alongside GoPop; the other
		// two listeners are replaced outright.
		UIEventListener.Get(gameObject).onClick = BtnOnClick;
		UIEventListener.Get(imgBtn).onClick = ShowHero;
        UIEventListener.Get(GoBtn).onClick += GoPop;
	}

    /// <summary>
    /// 关闭任务的界面跳
    /// </summary>
    /// <param name="go"></param>
    void GoPop(GameObject go)
    {
        // Only asks the mission manager to close, passing null as the clicked object.
        manager.GetClose(null);
    }

	/// <summary>
	/// 根据是否可以领取和是否领取执行不同方法
	/// </summary>
	/// <param name="sender">Sender.</param>
	void BtnOnClick(GameObject sender)
	{
		// Only the first matching branch runs, so if more than one record field is set the earlier
		// one wins; when nothing is claimable the click does nothing. Main tasks are tested by the
		// raw flag being 1.
		if (data != null && data.tIsCanGetReward == 1) 
		{
			// The row registers itself on the manager before the tip opens.
			manager.changeBtn = this;
			manager.ShowTip(data);
		} 
		else if (data2 != null && data2.IsCanGetReward()) 
		{
			manager.changeBtn = this;
			manager.ShowTip(data2);
		}
		else if(data3 != null && data3.IsCanGetReward())
		{
			manager.changeBtn = this;
			manager.ShowTip(data3);
		}
		else if(onlineRewardData != null && onlineRewardData.IsCanGetReward())
		{
			manager.changeBtn = this;
			manager.ShowTip(onlineRewardData);
		}
		else if(newRewardPro != null && newRewardPro.tId == UserDataManager.Instance.mNewRewardDataManager.tNewRewardId 
		        && UserDataManager.Instance.mNewRewardDataManager.tIsGetNewReward == 0)
		{
			manager.changeBtn = this;
			manager.ShowTip(newRewardPro);
		}
		else if(payOneReward != null && payOneReward.tPayNum > 0)
		{
			// Recharge rewards go to manager2 rather than the mission manager; a single recharge
			// is claimable once tPayNum is above 0.
			manager2.changeBtn = this;
			manager2.ShowTip(payOneReward);
		}
		else if(paySumRewardData != null && paySumRewardData.mPaySumRewardPro.tPayGold <= UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD))
		{
			manager2.changeBtn = this;
			manager2.ShowTip(paySumRewardData);
		}
	}

	/// <summary>
	/// Used for claimable rows; ResetTexture restores the default background. Both load the texture
	/// from Resources on every call.
	/// </summary>
	void ChangeTexture()
	{
		Texture texture = Resources.Load("prefab/jingjichangtiao03") as Texture;
		backGround.mainTexture = texture;
	}

	void ResetTexture()
	{
		Texture texture = Resources.Load("prefab/jingjichangtiao") as Texture;
		backGround.mainTexture = texture;
	}

	/// <summary>
	/// 主线任务数据初始化
	/// </summary>
	/// <param name="taskMainData">Task main data.</param>
	internal void Init(TaskMainData taskMainData)
	{
		// The star sprite starts hidden; only hero-reward overloads turn it back on.
		start.gameObject.SetActive (false);
		data = taskMainData;
		ChangeTexture();
		if (taskMainData.tIsCanGetReward == 1) 
		{
			ChangeTexture();
			DoneSprite.gameObject.SetActive(true);
		} 
		else 
		{
			ResetTexture();
			DoneSprite.gameObject.SetActive(false);
		}
		// Each GetTaskMainPro call fetches the definition again for each field read.
		explanLab.text = taskMainData.GetTaskMainPro().tDescForUser;
		nameLab.text = taskMainData.GetTaskMainPro().tTitle;
		List<RewardGoodPro> rewardGoodProList = taskMainData.GetTaskMainPro().mRuleRewardPro.mRewardGoodProList;
		KitBagAtlasManager.Instance.SetSprite(img, taskMainData.GetTaskMainPro().mTaskMainTypePro.tIconImg);
		// Old reward children are removed first; Destroy is deferred to the end of the frame, so
		// they still exist while the new ones are added.
		foreach (Transform item in grid.transform) {
			Destroy(item.gameObject);
		}
		foreach (var item in rewardGoodProList) {
			GameObject btn = NGUITools.AddChild(grid.gameObject, goods.gameObject);
			btn.GetComponent<GoodsScript>().Init(item);
		}
		// Asks the grid to lay out its children again on its next update.
		grid.repositionNow = true;
	}

	/// <summary>
	/// Redraws from the stored main-task record, so Init(TaskMainData) must have run first or data
	/// is null.
	/// </summary>
	internal void Init()
	{
		Init(data);
	}

	/// <summary>
	/// Each call adds another PopJumpControl to GoBtn and chooses its destination panel from the
	/// daily-task type; types not listed leave popViewName at its default.
	/// </summary>
	private void SetGoBtn(TaskDailyData taskDailyData)
	{
        //29917 feature  #3490 每日任务添加跳转按钮
        PopJumpControl popJumpControl = GoBtn.AddComponent<PopJumpControl>();
		switch (taskDailyData.mTaskDailyPro.mTaskDailyTypePro.tId) {
            //胜利多少次精英副本
		case TaskDailyTypeEnum.TASK_DAILY_ELITE_WIN:
			popJumpControl.popViewName = PopViewEnum.Lobby_GateInPanel;
			break;
            //进攻多少次竞技场
        case TaskDailyTypeEnum.TASK_DAILY_ARENA_ATK:
            popJumpControl.popViewName = PopViewEnum.Lobby_ArenaInPanel;
            break;
            //进攻多少次掠夺
        case TaskDailyTypeEnum.TASK_DAILY_PLUNDER_ATK:
			popJumpControl.popViewName = PopViewEnum.Lobby_ArenaInPanel;
			break;
            //装备升级多少次
        case TaskDailyTypeEnum.TASK_DAILY_EQUIP_LV_UP:
            popJumpControl.popViewName = PopViewEnum.Lobby_SelectHeroPop;
            break;
            //参与多少次活动
		case TaskDailyTypeEnum.TASK_DAILY_ACTIVITY_JOIN:
			popJumpControl.popViewName = PopViewEnum.Lobby_PlotPanel;
			break;
            //使用酒数量
        case TaskDailyTypeEnum.TASK_DAILY_ITEM_BOX_USE_NUM:
			popJumpControl.popViewName = PopViewEnum.Lobby_WinePanel;
            break;
            //副本多少次
        case TaskDailyTypeEnum.TASK_DAILY_GATE_WIN_NUM:
			popJumpControl.popViewName = PopViewEnum.Lobby_GateInPanel;
			break;
            //功勋兑换
        case TaskDailyTypeEnum.TASK_DAILY_GOLD_EXCHANGE:
			// Only tValue[0] of 3 or 6 sets a panel, each also renaming GoBtn; any other value
			// leaves the jump unset. The array must hold at least one element.
			if(taskDailyData.mTaskDailyPro.tValue[0] == 3)
			{
				GoBtn.name = "BuySliverBtn";
				popJumpControl.popViewName = PopViewEnum.Lobby_GoldPointPanel;
			}
			else if(taskDailyData.mTaskDailyPro.tValue[0] == 6)
			{
				popJumpControl.popViewName = PopViewEnum.Lobby_GoldPointPanel;
				GoBtn.name = "ExploitBtn";
			}
			break;
		}
	}

	/// <summary>
	/// 每日任务数据初始化
	/// </summary>
	/// <param name="taskDailyData">Task daily data.</param>
	internal void Init(TaskDailyData taskDailyData)
	{
		start.gameObject.SetActive (false);
		data2 = taskDailyData;
		// A claimable daily task hides the Go button and shows the plain description without
		// progress.
		if (taskDailyData.IsCanGetReward()) 
		{
			ChangeTexture();
			DoneSprite.gameObject.SetActive(true);
			explanLab.text = taskDailyData.mTaskDailyPro.tDescForUser;
            GoBtn.SetActive(false);
			if (taskDailyData.mTaskDailyPro.mTaskDailyTypePro.tId == TaskDailyTypeEnum.TASK_DAILY_GOLD_EXCHANGE && taskDailyData.mTaskDailyPro.tValue[0] == 3)
			{
				// Set only for gold-exchange tasks whose first value is 3; Unity throws if the tag
				// is not defined in the project.
				tag = "MissionGoldPoint";
			}
		}
		else 
		{
			DoneSprite.gameObject.SetActive(false);
            // Unfinished tasks append the progress text from GetProcessStr to the description.
            explanLab.text = taskDailyData.mTaskDailyPro.tDescForUser + taskDailyData.GetProcessStr();
            //登陆时长
            if (taskDailyData.mTaskDailyPro.mTaskDailyTypePro.tId == TaskDailyTypeEnum.TASK_DAILY_DAILY_TIME_REWARD)
            {
                GoBtn.SetActive(false);
            }
            else
            {
                GoBtn.SetActive(true);
            }
			// Runs even when GoBtn was just hidden, so the jump target is set either way.
			SetGoBtn(taskDailyData);
		}
		if (taskDailyData.mTaskDailyPro.mTaskDailyTypePro.tId == TaskDailyTypeEnum.TASK_DAILY_GOLD_EXCHANGE)
		{
			// Gold-exchange rows are tagged whether or not they are claimable.
			GoBtn.transform.tag = "Locate";
		}
		nameLab.text = taskDailyData.mTaskDailyPro.tTitle;
		List<RewardGoodPro> rewardGoodProList = taskDailyData.mTaskDailyPro.mRuleRewardPro.mRewardGoodProList;
		KitBagAtlasManager.Instance.SetSprite(img, taskDailyData.mTaskDailyPro.mTaskDailyTypePro.tIconImg);
		foreach (Transform item in grid.transform) {
			Destroy(item.gameObject);
		}
		foreach (var item in rewardGoodProList) {
			GameObject btn = NGUITools.AddChild(grid.gameObject, goods.gameObject);
			btn.GetComponent<GoodsScript>().Init(item);
		}
	}

	/// <summary>
	/// 在线累积奖励
	/// </summary>
	/// <param name="onlineRewardData">Online reward data.</param>
	internal void Init(OnlineRewardData onlineRewardData)
	{
		start.gameObject.SetActive (false);
		this.onlineRewardData = onlineRewardData;
		if (onlineRewardData.IsCanGetReward()) 
		{
			ChangeTexture();
			DoneSprite.gameObject.SetActive(true);
		} 
		else 
		{
			ResetTexture();
			DoneSprite.gameObject.SetActive(false);
		}
		// Nothing is appended when the countdown is 0, so a ready reward shows just the
		// description; otherwise the remaining time is formatted as mm:ss.
		explanLab.text = onlineRewardData.mOnlineRewardPro.tUserSeeDesc + (onlineRewardData.GetCountDown() == 0?string.Empty:TimeManager.GetTimeString(onlineRewardData.GetCountDown(), "mm:ss"));
		nameLab.text = onlineRewardData.mOnlineRewardPro.tRewardDesc;
		List<RewardGoodPro> rewardGoodProList = onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList;
        // The icon comes from the first reward item, so the list must be non-empty. Attribute
        // rewards switch to the common atlas, hero rewards also show a frame with the hero's
        // colour sprite, and others go through KitBagAtlasManager.
        if(onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_ATTR)
        {
            img.atlas = common;
        }
        else if (onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            KitBagAtlasManager.Instance.SetSprite(img, onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard.GetImg());
            Biankuang.gameObject.SetActive(true);
            Biankuang.spriteName = (onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard as HeroPro).tColorTypeImg;
        }
        else
        {
            KitBagAtlasManager.Instance.SetSprite(img, onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard.GetImg());
        }
        // Applied after the atlas choice, so the name is looked up in whichever atlas img now
        // uses.
        img.spriteName = onlineRewardData.mOnlineRewardPro.tReward.mRewardGoodProList[0].mCard.GetImg();
		foreach (Transform item in grid.transform) {
			Destroy(item.gameObject);
		}
		foreach (var item in rewardGoodProList) {
			GameObject btn = NGUITools.AddChild(grid.gameObject, goods.gameObject);
			btn.GetComponent<GoodsScript>().Init(item);
		}
		// Fresh is started from OnEnable, so the countdown refresh begins the next time this row
		// is enabled after this call.
		isOnline = true;
	}

	/// <summary>
	/// Scrolls the parent scroll view so this row sits at the view's centre.
	/// </summary>
	public void JumpToCenter()
	{
		UIScrollView parentScrollView = GetComponentInParent<UIScrollView>();
		if ( null == parentScrollView )
		{
			Debuger.LogError("Parent not found");
			return;
		}
		Transform parent = parentScrollView.panel.cachedTransform;
		Transform child = transform;
		Vector3[] corners = parentScrollView.panel.worldCorners;
		// Midpoint of corners 0 and 2, which are opposite corners of the panel's world rectangle.
		var viewCenter = (corners[2] + corners[0])*0.5f;
		var viewCenterLocal = parent.InverseTransformPoint(child.position);
		var viewCenterWorld = parent.InverseTransformPoint(viewCenter);
		// Both points are in the panel's local space. For example, a row at y -300 with the view
		// centre at -100 gives a delta of -200, and the panel springs up by 200.
		var deltaViewCenter = viewCenterLocal - viewCenterWorld;

		// SpringPanel animates the panel toward the target instead of jumping, with strength 7.
		SpringPanel.Begin( parentScrollView.panel.cachedGameObject, parent.localPosition - deltaViewCenter, 7.0f);
	}

	/// <summary>
	/// Updates the countdown text, waits one second, then either marks the row done at 0 or starts
	/// a fresh copy of itself. This forms a chain that runs once per second.
	/// </summary>
	IEnumerator Fresh()
	{
		explanLab.text = onlineRewardData.mOnlineRewardPro.tUserSeeDesc + (onlineRewardData.GetCountDown() == 0?string.Empty:TimeManager.GetTimeString(onlineRewardData.GetCountDown(), "mm:ss"));
		yield return new WaitForSeconds(1);
		if (onlineRewardData.GetCountDown() == 0) {
			ChangeTexture();
			DoneSprite.gameObject.SetActive(true);
		}else {
			StartCoroutine(Fresh());
		}
	}

	void OnEnable() 
	{
		if (isOnline) 
		{
			StartCoroutine(Fresh());
		}
	}

	void OnDisable()
	{
		// Ends the Fresh chain; OnEnable restarts it when the row reappears.
		StopAllCoroutines();
	}

	/// <summary>
	/// 新人奖励领取按钮初始化
	/// </summary>
	/// <param name="newRewardPro">New reward pro.</param>
	internal void Init(NewRewardPro newRewardPro)
	{
		start.gameObject.SetActive (false);
		this.newRewardPro = newRewardPro;
		if (newRewardPro.tId == UserDataManager.Instance.mNewRewardDataManager.tNewRewardId 
		    && UserDataManager.Instance.mNewRewardDataManager.tIsGetNewReward == 0) {
			ChangeTexture();
			DoneSprite.gameObject.SetActive(true);
		} else {
			// The unclaimable branch leaves the background texture as it was.
			DoneSprite.gameObject.SetActive(false);
		}
		explanLab.text = newRewardPro.tRewardDesc;
		nameLab.text = newRewardPro.tUserSeeDesc;
		List<RewardGoodPro> rewardGoodProList = newRewardPro.tReward.mRewardGoodProList;
		if (newRewardPro.tReward.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_ATTR) {
			img.atlas = common;
		} else if (newRewardPro.tReward.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO) {
			KitBagAtlasManager.Instance.SetSprite (img, newRewardPro.tReward.mRewardGoodProList [0].mCard.GetImg ());
            Biankuang.gameObject.SetActive(true);
            Biankuang.spriteName = (newRewardPro.tReward.mRewardGoodProList[0].mCard as HeroPro).tColorTypeImg;
            // Kept for ShowHero; mRewardGoodPro supplies the star level.
            mHeroPro = newRewardPro.tReward.mRewardGoodProList[0].mCard as HeroPro;
            mRewardGoodPro = newRewardPro.tReward.mRewardGoodProList[0];
			start.gameObject.SetActive(true);
			// Star sprite name uses a two-digit star level, e.g. tStarLv 3 gives "xing03".
			start.spriteName = "xing"+mRewardGoodPro.tStarLv.ToString("00");
		} else {
			KitBagAtlasManager.Instance.SetSprite(img, newRewardPro.tReward.mRewardGoodProList[0].mCard.GetImg());
		}
		img.spriteName = newRewardPro.tReward.mRewardGoodProList[0].mCard.GetImg();
		foreach (Transform item in grid.transform) {
			Destroy(item.gameObject);
		}
		foreach (var item in rewardGoodProList) {
			GameObject btn = NGUITools.AddChild(grid.gameObject, goods.gameObject);
			btn.GetComponent<GoodsScript>().Init(item);
		}
	}

	/// <summary>
	/// 单笔充值数据初始化
	/// </summary>
	/// <param name="payOneReward">Pay one reward.</param>
	internal void Init(PayOneReward payOneReward)
	{
		start.gameObject.SetActive (false);
		this.payOneReward = payOneReward;
		if (payOneReward.tPayNum > 0) {
			ChangeTexture();
			DoneSprite.gameObject.SetActive(true);
		} else {
			ResetTexture();
			DoneSprite.gameObject.SetActive(false);
		}
		explanLab.text = payOneReward.mPayOneRewardPro.tRewardDesc;
		nameLab.text = payOneReward.mPayOneRewardPro.tUserSeeDesc;
		List<RewardGoodPro> rewardGoodProList = payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList;
		if (payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_ATTR) {
			img.atlas = common;
		} else if (payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO) {
            Biankuang.gameObject.SetActive(true);
            Biankuang.spriteName = (payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro).tColorTypeImg;
			KitBagAtlasManager.Instance.SetSprite (img, payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList [0].mCard.GetImg ());
		} else {
			KitBagAtlasManager.Instance.SetSprite(img, payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetImg());
		}
		img.spriteName = payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetImg();
		// The hero is stored for ShowHero, but the star sprite stays hidden for single-recharge
		// rows.
		if (payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO) {
			mHeroPro = payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro;
			mRewardGoodPro = payOneReward.mPayOneRewardPro.mRuleRewardPro.mRewardGoodProList[0];
		}
		foreach (Transform item in grid.transform) {
			Destroy(item.gameObject);
		}
		foreach (var item in rewardGoodProList) {
			GameObject btn = NGUITools.AddChild(grid.gameObject, goods.gameObject);
			btn.GetComponent<GoodsScript>().Init(item);
		}
		grid.repositionNow = true;
	}

	/// <summary>
	/// 累积充值数据初始化
	/// </summary>
	/// <param name="paySumRewardData">Pay sum reward data.</param>
	internal void Init(PaySumRewardData paySumRewardData)
	{
		start.gameObject.SetActive (false);
		this.paySumRewardData = paySumRewardData;
		// Read once so the shown state uses the same total the click test reads live.
		int payMoney = UserDataManager.Instance.mUserAttr.GetAttr(AttrType.ATTR_PAY_SUM_GOLD);
		if (paySumRewardData.mPaySumRewardPro.tPayGold <= payMoney) {
			ChangeTexture();
			DoneSprite.gameObject.SetActive(true);
		} else {
			ResetTexture();
			DoneSprite.gameObject.SetActive(false);
		}
		explanLab.text = paySumRewardData.mPaySumRewardPro.tRewardDesc;
		nameLab.text = paySumRewardData.mPaySumRewardPro.tUserSeeDesc;
		List<RewardGoodPro> rewardGoodProList = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList;
		if (paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_ATTR) {
			img.atlas = common;
		} else if (paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO) {
			mRewardGoodPro = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0];
			KitBagAtlasManager.Instance.SetSprite (img, paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList [0].mCard.GetImg ());
            Biankuang.gameObject.SetActive(true);
            Biankuang.spriteName = (paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro).tColorTypeImg;
		} else {
			KitBagAtlasManager.Instance.SetSprite(img, paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetImg());
		}
		img.spriteName = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetImg();
		if (paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard.GetTableType() == TableType.TABLE_TYPE_HERO) {
			// Hero rewards store both the card and the reward and show the star level, as in
			// Init(NewRewardPro).
			mHeroPro = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0].mCard as HeroPro;
			mRewardGoodPro = paySumRewardData.mPaySumRewardPro.mRuleRewardPro.mRewardGoodProList[0];
			start.gameObject.SetActive(true);
			start.spriteName = "xing"+mRewardGoodPro.tStarLv.ToString("00");
		}
		foreach (Transform item in grid.transform) {
			Destroy(item.gameObject);
		}
		foreach (var item in rewardGoodProList) {
			GameObject btn = NGUITools.AddChild(grid.gameObject, goods.gameObject);
			btn.GetComponent<GoodsScript>().Init(item);
		}
	}

	/// <summary>
	/// 联盟任务
	/// </summary>
	/// <param name="leagueTaskData">League task data.</param>
	internal void Init(LeagueTaskData leagueTaskData)
	{
		start.gameObject.SetActive (false);
		data3 = leagueTaskData;
		ChangeTexture();
		if (leagueTaskData.tIsCanGetReward == 1) 
		{
			ChangeTexture();
			DoneSprite.gameObject.SetActive(true);
		} 
		else 
		{
			ResetTexture();
			DoneSprite.gameObject.SetActive(false);
		}
		// The finish rate from GetFinishRate is appended directly after the description.
		explanLab.text = leagueTaskData.mLeagueTaskPro.tUserSeeDesc+leagueTaskData.GetFinishRate();
		nameLab.text = leagueTaskData.mLeagueTaskPro.tTitle;
		List<RewardGoodPro> rewardGoodProList = leagueTaskData.mLeagueTaskPro.mRuleRewardPro.mRewardGoodProList;
		KitBagAtlasManager.Instance.SetSprite(img, leagueTaskData.mLeagueTaskPro.tIcon);
		foreach (Transform item in grid.transform) {
			Destroy(item.gameObject);
		}
		foreach (var item in rewardGoodProList) {
			GameObject btn = NGUITools.AddChild(grid.gameObject, goods.gameObject);
			btn.GetComponent<GoodsScript>().Init(item);
		}
		grid.repositionNow = true;
	}

	/// <summary>
	/// 点击查看英雄，打开英雄详情面板
	/// </summary>
	private void ShowHero(GameObject sender)
	{
		// mHeroPro is set only by the new-reward and recharge overloads and is never cleared, so a
		// row keeps the last hero it showed.
		if (mHeroPro != null)
		{
			GameObject showHeroSkill = PopViewManager.CreatePopPanel("Lobby/ShowHeroSkill");
			showHeroSkill.GetComponent<ShowHeroSkillManager>().Init(mHeroPro, mRewardGoodPro.tStarLv);
		}
		else
		{
			Debuger.Log("rech heroPro not found");
		}
	}

}
