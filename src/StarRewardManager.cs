/*
 * Sets up a chapter's star-reward panel: the shared reward popup is collapsed to zero scale, each
 * star tier is paired in order with a button from rewardBtnList, and the label shows current over
 * total stars, e.g. 5/9.
 */
using UnityEngine;

public class StarRewardManager : MonoBehaviour
{
    public UILabel countLabel;
    public StarRewardBtn[] rewardBtnList;

    public StarRewardShow starRewardShow;

    GateChapterReward gateChapterReward;

	// Use this for initialization
	void Start ()
    {
        
	}

    public void Init(GateChapterReward gateChapterReward)
    {
        starRewardShow.transform.localScale = Vector3.zero;
        this.gateChapterReward = gateChapterReward;
        for (int i = 0; i < gateChapterReward.mGateChapterStarInfoArrr.Length; i++)
        {
            rewardBtnList[i].Init(gateChapterReward.mGateChapterStarInfoArrr[i], starRewardShow);
        }
        countLabel.text = gateChapterReward.GetNowStar() + "/" + gateChapterReward.GetSumStar();
    }
}
