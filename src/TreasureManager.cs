using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Single silver-tier row in the treasure list, bound to its tier data and its owning manager by
/// Init.
/// </summary>
public class  TreasureElement : MonoBehaviour
{
    public UILabel needMoneyLabel;
    public UILabel conditionLabel;
    
    public GameObject searchBtn;
    
    private TreasureManager treasureManager;
    
    private ActivityTreasureSliverPro activityTreasurePro;
	
    private void Start()
    {
        UIEventListener.Get(searchBtn).onClick = StartSearch;        
    }
    
    public void Init(ActivityTreasureSliverPro activityTreasurePro,TreasureManager treasureManager)
    {
        needMoneyLabel.text = activityTreasurePro.tCostSliverStr;
        conditionLabel.text = activityTreasurePro.tEnterLvStr;
        this.treasureManager = treasureManager;
        this.activityTreasurePro = activityTreasurePro;
    }

    /// <summary>
    /// If silver is short, the passed callback retries this search, presumably after the player
    /// tops up. The actual selection happens only on the server's TREASURE_SELECT_SLIVER reply.
    /// </summary>
    private void StartSearch(GameObject sender)
    {          
        if(GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER,activityTreasurePro.tCostSliver,() => {StartSearch(gameObject);}))
        {
		   Singleton<SendPacket>.Instance.TREASURE_SELECT_SLIVER(activityTreasurePro.tId);      
		}
    }

}

public class TreasureManager : MonoBehaviour {

    public UILabel            titleLabel;
    public UILabel            regularLabel;
    public UIGrid             treasureGrid;
    public GameObject         treasurePrefab;
    public GameObject         treasureList;
    
    public DetailTreasure     detailTreasure;
    
    private GameObject       activity; 
    
    private List<TreasureElement> existElementList;
    
    private ActivityTreasureShowData activityTreasureShowData;
    
    /// <summary>
    /// activity is the view shown again once a reward is collected. An already selected silver tier
    /// skips the list and opens the detail view directly.
    /// </summary>
    public void Init(ActivityTreasureShowData treasureShowData,string treasureName,GameObject activity)
    {
     activityTreasureShowData = treasureShowData;    
     this.activity    = activity;        
    
     regularLabel.text = treasureShowData.mActivityTreasurePro.tRuleStr;
	 titleLabel.text = treasureName;

     if(treasureShowData.IsSelectSliver())
     {
        EnterTreasure();
     }
     else
     { 
     	    treasureList.gameObject.SetActive(true);
            detailTreasure.gameObject.SetActive(false);
			
	        EnterTreasureList(treasureShowData.mActivityTreasureSliverProList);	
     }
    }
    
    /// <summary>
    /// The element pool is created lazily and reused across Init calls, so reopening only
    /// reinitialises existing rows and adds rows when more tiers exist.
    /// </summary>
    private void EnterTreasureList(Dictionary<int,ActivityTreasureSliverPro> activityTreasureProList)
    {
    	if(existElementList == null)
    	{
    		existElementList = new List<TreasureElement>();
    	}
    	
    	int treasureElementCount = 0;
        foreach(var element in activityTreasureProList.Values)
        {
            if(treasureElementCount < existElementList.Count)
            {
                existElementList[treasureElementCount].gameObject.SetActive(true);
                existElementList[treasureElementCount].Init(element,this);
            }
            else
            {
                var tempTreasureElement = NGUITools.AddChild(treasureGrid.gameObject,treasurePrefab).GetComponent<TreasureElement>();
                tempTreasureElement.Init(element,this);
                existElementList.Add(tempTreasureElement);   
            }
            treasureElementCount ++;
        }
        
        // Starting from the dictionary's Count hides every pooled row left over from a longer
        // earlier list.
        for(int i = activityTreasureProList.Count;i < existElementList.Count;i ++)
        {
            existElementList[i].gameObject.SetActive(false);	
        }
        
        treasureGrid.repositionNow = true;
    }
    
    /// <summary>
    /// The detail view is activated before its fade-in and Init, while the tier list zooms out at
    /// the same time.
    /// </summary>
    public void EnterTreasure()
    {
    	detailTreasure.gameObject.SetActive(true);
		PopViewAnimManager.PlayIn(detailTreasure.gameObject,PopViewInOutAnim.FadeIn,0.4f);
        detailTreasure.Init(activityTreasureShowData,activityTreasureShowData.mActivityTresaureData);       
		PopViewAnimManager.PlayOut(treasureList.gameObject,PopViewInOutAnim.ZoomOut,0.4f);
    }
    
    void OnEnable()
    {
        PacketManager.OnReceiveEvent  += OnReceive;
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent  -= OnReceive;
    }
    
    private void OnReceive(Opcodes protocolID)
    { 
        switch(protocolID)
        {
        	case Opcodes.TREASURE_SELECT_SLIVER:
        		EnterTreasure();
        	    break;
            // After the reward, the activity view slides back in and this panel zooms out.
            case Opcodes.TREASURE_GET_REWARD:
            	PopViewAnimManager.PlayIn(activity,PopViewInOutAnim.LeftToRight,0.4f);
                activity.gameObject.SetActive(true);
				PopViewAnimManager.PlayOut(gameObject,PopViewInOutAnim.ZoomOut,0.4f);
                break;
        }
    }
    
    private void HideSelf()
    {
    
    }
}
