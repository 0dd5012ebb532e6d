/*
 * One treasure box. ReSetBox shows it closed and clickable, and ShowReward opens it with the first
 * reward from the team-battle data.
 */
using UnityEngine;

public class TeamBattleBoxPrefab : MonoBehaviour {

    public UISprite rewardSprite;

    public UILabel rewardNameLabel;

    public GameObject boxOpen;


	// Use this for initialization
	void Start () {
        ReSetBox();
	}

    public void ReSetBox( )
    {
        rewardSprite.gameObject.SetActive(false);
        rewardNameLabel.text = string.Empty;
        boxOpen.SetActive(false);
        // Re-enables the collider that TeamBattleBox.OnBoxBtn disabled.
        this.gameObject.collider.enabled = true;
    }

    //展示奖励
    public void ShowReward()
    {
        // Only the first reward in the list is shown.
        RewardGoodPro pro = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mRewardGoodProList[0];
        KitBagAtlasManager.Instance.SetSprite(rewardSprite, pro.mCard.GetImg());
        rewardNameLabel.text = pro.mCard.GetName();
        boxOpen.SetActive(true);
        rewardSprite.gameObject.SetActive(true);
    }

}
