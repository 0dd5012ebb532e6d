/*
 * Shows one reward row for a tower layer entry: a star-requirement label plus one pooled
 * RewardItem per reward good. Items left over from earlier Init calls are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewadList : MonoBehaviour 
{
	public UILabel GetStarNumLab;
	public GameObject rewardGood;
	public UIGrid grid;

	List<RewardItem>mRewardGood=new List<RewardItem>();

	public void Init(PracticeTowerLayerPro mPracticeTowerLayerPro)
	{
        int num = 0;     
		GetStarNumLab.text=string.Format(LabelDescManager.GetStr("PracticeTowerRewardGetStarTips"),mPracticeTowerLayerPro.tStarLv.ToString());
		foreach(RewardGoodPro p in mPracticeTowerLayerPro.mRuleRewardPro.mRewardGoodProList)
		{
			//如果不够，就new一个出来
			if (num >= mRewardGood.Count)
			{
				GameObject tempObj = NGUITools.AddChild(grid.gameObject, rewardGood);
                mRewardGood.Add(tempObj.GetComponent<RewardItem>());
			}
			//开启物体，初始化
			mRewardGood[num].gameObject.SetActive(true);
			mRewardGood[num].GetComponent<RewardItem>().Init(p);
			num++;
            
		}
		for (int i = num; i < mRewardGood.Count; i++)
		{
			mRewardGood[i].gameObject.SetActive(false);
		}

	}
	void Start () {
	
	}
	
	void Update () {
	
	}
}
