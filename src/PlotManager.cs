/*
 * Drives the lobby activity list panel, which shows one button per showable activity, keeps the
 * muscle (energy) counter ticking and creates sub-panels (advance, demon, practice tower,
 * treasure) on first use. Start wires the close and buy buttons and runs Init. Init builds the
 * buttons, starts the counter coroutine and may jump straight into a preselected activity. While
 * enabled, the panel exposes itself through Instance and listens to PacketManager so that muscle
 * recovery or purchase replies restart the counter. currentObj tracks which view is showing, and
 * GetClose uses it to decide between leaving the panel and returning to the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class PlotManager : MonoBehaviour
{
    public GameObject         closeBtn;
    public GameObject         plotBtn;
	public GameObject         plotBtn2;
	public UISprite           backGround;
	public UILabel            titleLabel;
    public UIGrid             fGrid;
    public UIGrid             sGrid;
    public UILabel            muscleLabel;
	public UIButton           buyMuscleBtn;
	public GameObject         activity;	
	private GameObject        mAdvance;
	private GameObject        mDemon;
    private TreasureManager   mTreasure;
	private GameObject		  currentActivity;
	public GameObject		  energyInfo;
	public GameObject		  currentObj;	
	public TweenPosition	  tween;
	private PracticeTowerManager mPracticeTower;
	
	public static PlotManager Instance;
	
	
	/// <summary>
	/// Each sub-panel property creates its panel as a child of this transform on first access and
	/// returns the cached instance afterwards; the panel is created again if it has been destroyed.
	/// </summary>
	public GameObject advance
	{
		get
		{
			if(mAdvance == null)
			{
				mAdvance = PopViewManager.CreateChildPopPanel("Lobby/AdvancePanel", transform);
			}
			
			return mAdvance;
		}
	}
	
	public GameObject demon
	{
		get
		{
			if(mDemon == null)
			{
				mDemon = PopViewManager.CreateChildPopPanel("Lobby/DemonPanel", transform);
			}
			
			return mDemon;
		}
	}
	
	public PracticeTowerManager practiceTower
	{
		get
		{
			if(mPracticeTower == null)
			{
				mPracticeTower = PopViewManager.CreateChildPopPanel(PopViewEnum.Lobby_PracticeTowerPanel,transform).GetComponent<PracticeTowerManager>();
			}
			
			return mPracticeTower;
		}
	}
	
	public TreasureManager treasure
	{
		get
		{
			if(mTreasure == null)
			{
				mTreasure = PopViewManager.CreateChildPopPanel("Lobby/TreasurePanel",transform).GetComponent<TreasureManager>();
			}
			return mTreasure;
		}
	}
	
	/// <summary>
	/// Button pool that Init reuses, so calling Init again does not instantiate duplicate buttons.
	/// </summary>
	private List<PlotBtnScript> mPlotBtnScriptList = new List<PlotBtnScript>();
	
    void Start()
    {    	
        UIEventListener.Get(closeBtn).onClick  = GetClose;  
		UIEventListener.Get(buyMuscleBtn.gameObject).onClick = BuyMuscle;
    	
		Init();
    }
    
    void OnEnable()
    {
    	Instance = this;
    	PacketManager.OnReceiveEvent  += OnReceive;
    }
    
    void OnDisable()
    {
    	Instance = null;
    	PacketManager.OnReceiveEvent  -= OnReceive;
    }
    
    /// <summary>
    /// Both muscle replies change the counter, so the refresh loop is stopped and started again,
    /// which keeps only one one-second loop running.
    /// </summary>
    protected void OnReceive(Opcodes protocolID)
	{
    	switch(protocolID)
		{
    		case Opcodes.USER_MUSCLE_RECOVER:
			case Opcodes.USER_MUSCLE_BUY:
				StopCoroutine("RefreshMuscleNum");
				StartCoroutine("RefreshMuscleNum");
			break;
    	}
	}
    
    private void Init()
    {
		currentObj = activity;		
		energyInfo.SetActive(false);
		
		List<ActivityShowData>       showList     = Singleton<UserDataManager>.Instance.mActivityDataManager.GetActivityShowData();
		
		int btnCount = 0;
		// The first showList.Count pooled buttons are reinitialised, and new ones are cloned from
		// plotBtn only when the pool runs short.
		foreach(var ele in showList)
		{
			if(btnCount < mPlotBtnScriptList.Count)
			{
				mPlotBtnScriptList[btnCount].Init(ele);
			}
			else
			{
				var tempBtn = Instantiate(plotBtn) as GameObject;
				tempBtn.GetComponent<PlotBtnScript>().Init(ele);
				tempBtn.transform.parent      = fGrid.transform;
				tempBtn.transform.localPosition = Vector3.zero;
				tempBtn.transform.localScale  = plotBtn.transform.localScale;				
				mPlotBtnScriptList.Add(tempBtn.GetComponent<PlotBtnScript>());
				// Only a newly created first button gets the "Chapter" tag; a reused first button
				// keeps whatever tag it already had.
				if(btnCount == 0)
				{
					tempBtn.tag = "Chapter";
				}
			}
			btnCount ++;
		}
        
        // Buttons beyond the current list length are hidden rather than destroyed, so a shorter
        // list (for example, 3 entries with 5 pooled buttons) leaves buttons 3 and 4 inactive.
        for(int i = btnCount;i < mPlotBtnScriptList.Count;i ++)
        {
        	mPlotBtnScriptList[i].gameObject.SetActive(false);
        }
        
        fGrid.GetComponent<UIGrid>().repositionNow = true;
        
        StopCoroutine("RefreshMuscleNum");
        StartCoroutine("RefreshMuscleNum");
        
        ControlJump();
    }
    
	/// <summary>
	/// The purchase request is sent only if the player confirms the tip, because USER_MUSCLE_BUY is
	/// passed as the tip's callback. The stat call records the attempt as the next buy count.
	/// </summary>
	private void BuyMuscle(GameObject sender)
	{   
	    int muscleCD =  Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_GAP);
        int maxBuyNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_NUM);
        int needGoldNum = Singleton<UserDataManager>.Instance.mUserAttr.RecoverMuscleNeedGold();
       
        if (GlobalModule.Instance.IsGoldEnough(needGoldNum))
        {
            string msg = LabelDescManager.GetStr("PlotManager_BuyMuscleTips");
            // The format arguments are a red colour tag, the gold cost and the maximum number of
            // buys.
            GlobalModule.Instance.ShowTips(string.Format(msg, "[FF0000]", needGoldNum, maxBuyNum),
                                           Singleton<SendPacket>.Instance.USER_MUSCLE_BUY);
			
			Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumMuscle,Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE_BUY_NUM) + 1);
        }    
	}
	
	/// <summary>
	/// Displays current and maximum muscle, then reschedules itself every second for as long as the
	/// recovery cooldown has time left.
	/// </summary>
	private IEnumerator RefreshMuscleNum()
	{
		int muscleNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
       	
		// The maximum grows with level: with a base value of 60 at level 10, it is 60 - 1 + 10 =
		// 69.
		int maxNum    = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
		
		muscleLabel.text = string.Format("{0}/{1}",muscleNum,maxNum);
	
		int nextTime = TimeManager.GetFitureSyn(Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd);	
		
		yield return new WaitForSeconds(1.0f);
		
		maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);

        // nextTime is read before the wait, so one further tick runs after the cooldown has
        // actually ended.
        if(nextTime <= 0)
        {
        }
        else
        {
        	StartCoroutine("RefreshMuscleNum");
        }
	}
	
	/// <summary>
	/// An entered activity id of 0 means no jump is requested. Otherwise every button whose
	/// activity matches and can be entered is opened.
	/// </summary>
	public void ControlJump()
	{
		int currentEnterActivity = Singleton<UserDataManager>.Instance.mActivityDataManager.mEnterActivityId;
        
		if(currentEnterActivity != 0)
		{
			foreach (var ele in mPlotBtnScriptList)
			{
                if (ele.mActivityShowData.mActivityPro.tId == currentEnterActivity && ele.mActivityShowData.IsCanEnter() == Errcode.PROC_CLIENT_SUCCESS)
				{
					ele.EnterActivity();
				}
			}
		}
		
		// Clearing the selection afterwards stops a later Init from jumping into the same activity
		// again.
		Singleton<UserDataManager>.Instance.mActivityDataManager.ResetEneterSelect();
	}
    
	/// <summary>
	/// On the activity list, this closes the whole panel. Inside a sub-panel, it slides that view
	/// out and the list back in, restoring the muscle counter and the list title.
	/// </summary>
	public void GetClose(GameObject sender)
	{ 
		Debuger.Log(currentObj.name);
		Debuger.Log(sender.name);
        if(currentObj == activity)
		{
			PopViewManager.ClosePopPanel(gameObject);
			
			tween.PlayReverse();
			
			AudioManager.Instance.PlayAudio(1005);
		}
		else
		{
			PopViewAnimManager.PlayOut(currentObj,PopViewInOutAnim.LeftToRight,0.4f);
            PopViewAnimManager.PlayIn(activity, PopViewInOutAnim.LeftToRight, 0.4f);
            muscleLabel.transform.parent.gameObject.SetActive(true);
			currentObj = activity;
			
			titleLabel.gameObject.SetActive(true);
			titleLabel.text = LabelDescManager.GetStr("PlotManager_ActivityList");
			
			AudioManager.Instance.PlayAudio(1015);
			energyInfo.SetActive(false);
		}
	}
	
	
	
	
	private void ShowActivity()
	{
    
    }
	
	private void HideActivity()
	{
        activity.gameObject.SetActive(false);
	}
}
