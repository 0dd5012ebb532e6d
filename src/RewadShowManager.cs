/*
 * Popup that lists a tower layer's rewards. Init writes the layer's gate range, fills one pooled
 * RewadList row per layer entry, and shows the player's current layer star count. The close button
 * hides the popup so it can be reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewadShowManager : MonoBehaviour 
{
	public UIGrid grid;
	public GameObject rewardList;
    public UILabel limitLab;
    public UILabel currentStarLab;
    public GameObject closeBtn;
	List<RewadList>mRewardList=new List<RewadList>();
	public void Init(PracticeTowerLayerInfo mPracticeTowerLayerInfo)
    {
        int num = 0;
        //关卡限制
        int Layer = mPracticeTowerLayerInfo.mLayer;
        // Three gates per layer, so layer 3 gives the range 7 to 9.
        int start = (Layer - 1) * 3 + 1;
        int end = Layer * 3;
        string str1 = LabelDescManager.GetStr("PracticeTower_RewardShow_LimitLabel");
        limitLab.text = string.Format(str1, start, end);
        //获取每个关卡的数据
        foreach (PracticeTowerLayerPro p in mPracticeTowerLayerInfo.mPracticeTowerLayerProList)
        {
            //如果不够，就new一个出来
            if (num >= mRewardList.Count)
            {                
                GameObject tempObj = NGUITools.AddChild(grid.gameObject, rewardList);
                mRewardList.Add(tempObj.GetComponent<RewadList>());
            }
            //开启物体，初始化
            mRewardList[num].gameObject.SetActive(true);
            mRewardList[num].GetComponent<RewadList>().Init(p);
            num++;
        }
        for (int i = num; i < mRewardList.Count; i++)
        {
            mRewardList[i].gameObject.SetActive(false);
        }
        //显示当前拥有的星级
        currentStarLab.text = string.Format(LabelDescManager.GetStr("PracticeTower_RewardShow_NowStarNumLab"),
            Singleton<UserDataManager>.Instance.mPracticeDataManager
            .GetCurrentLayerStar());
    }

    void Start()
    {
        // The close listener is added once in Start. The popup is hidden rather than destroyed, so
        // the owner can re-Init it later.
        UIEventListener.Get(closeBtn).onClick+=Close;
    }

	#region 按钮回调
	void Close(GameObject go)
	{
		gameObject.SetActive(false);
	}
	#endregion


	void Update () {
	
	}
}
