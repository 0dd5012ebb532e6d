/*
 * Shows a list of reward goods in a reusable grid and handles the confirm button. Init fills the
 * grid and records the box type. That type then decides what the confirm button does: a Layer box
 * sends a layer-reward request, and any other type only hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxRewardPanelManager : MonoBehaviour
{
	public UIGrid grid;
	public GameObject rewardGood;
	public GameObject backBtn;
	public GameObject getRewardBtn;


    BoxRewardType type;
	List <RewardItem> mRewardItem = new List<RewardItem>();
    /// <summary>
    /// Reuses item objects by index. Entry n fills mRewardItem[n], and a new child is cloned from
    /// rewardGood under the grid only when the pool is too short. For example, a pool of 5 items
    /// given 3 goods fills items 0 to 2 and hides items 3 and 4.
    /// </summary>
    public void Init(List<RewardGoodPro> mRewardgood,BoxRewardType type)
    {
        this.type = type;
        int num = 0;
        foreach (RewardGoodPro p in mRewardgood)
        {
            //如果不够，就new一个出来
            if (num >= mRewardItem.Count)
            {
                GameObject tempObj = NGUITools.AddChild(grid.gameObject, rewardGood);
                mRewardItem.Add(tempObj.GetComponent<RewardItem>());
            }
            //开启物体，初始化
            mRewardItem[num].gameObject.SetActive(true);
            mRewardItem[num].GetComponent<RewardItem>().Init(p);
            num++;
           
        }
        for (int i = num; i < mRewardItem.Count; i++)
        {
            mRewardItem[i].gameObject.SetActive(false);
        }
    }
    void Start()
    {
        UIEventListener.Get(getRewardBtn).onClick += GetRewardEnsure;
    }

    void GetRewardEnsure(GameObject go)
    {
        // For Layer boxes the panel stays open. The owning tower panel hides it when the
        // PRACTICE_TOWER_GET_LAYER_REWARD reply arrives.
        if (type==BoxRewardType.Layer)
        {
            Singleton<SendPacket>.Instance.PRACTICE_TOWER_GET_LAYER_REWARD();  
        }else
        {
            gameObject.SetActive(false);
        }        
    }

	void Close(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
