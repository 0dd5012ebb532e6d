/*
 * Builds the elite reward row. Init takes the reward list from the elite data manager's reward
 * message, and InitWin spawns one reward prefab under rewardRoot for each non-attribute reward,
 * placing the items alternately right and left of centre. Update spins the win background sprite
 * while it is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinInit : MonoBehaviour {

    public GameObject rewardItemPrfab;
    public List<RewardItem> rewardItems;
    public UISprite winBackSprite;
    public GameObject rewardRoot;

	// Use this for initialization
	void Start () {
	}

    public void Init() {
        rewardItems = new List<RewardItem>();

        List<RewardGoodPro> rewardGoodProList = new List<RewardGoodPro>();

        RewardGoodMsg rewardMsg = Singleton<UserDataManager>.Instance.mEliteDataManager.mRewardGoodMsg;
        rewardGoodProList = rewardMsg.mRewardGoodProList;

        InitWin(rewardGoodProList);
    }

    void InitWin(List<RewardGoodPro> rewardGoodProList) {
        int maxCnt = rewardGoodProList.Count;
    
        for (int i = 0; i < maxCnt; i++) {
                if (rewardGoodProList[i].mCard.GetTableType() != TableType.TABLE_TYPE_ATTR) {
                    GameObject item = NGUITools.AddChild(rewardRoot, rewardItemPrfab);

                    Bounds itemBounds = NGUIMath.CalculateRelativeWidgetBounds(item.transform);
                    float xDis = itemBounds.size.x;
                    // Positions use the index i in the whole list, skipped attribute entries
                    // included, and each item's own width as the spacing. With an even count of 4,
                    // i = 0, 1, 2, 3 land at +0.5, -0.5, +1.5 and -1.5 widths. With an odd count
                    // of 3, i = 0, 1, 2 land at 0, -1 and +1 widths.
                    if (maxCnt % 2 == 0) {    //偶数
                        if (i % 2 == 0) {  //正数
                            item.transform.localPosition = new Vector3(xDis * (i / 2 + .5f), 0, 0);
                        }
                        else {
                            item.transform.localPosition = new Vector3(-xDis * (i / 2 + .5f), 0, 0);
                        }
                    }
                    else {  //奇数
                        if (i % 2 == 0) {
                            item.transform.localPosition = new Vector3(xDis * (i / 2), 0, 0);
                        }
                        else {
                            item.transform.localPosition = new Vector3(-xDis * (i / 2 + 1), 0, 0);
                        }
                    }
                    RewardItem ri = item.GetComponent<RewardItem>();
                    ri.Init(rewardGoodProList[i]);
                    rewardItems.Add(ri);
                }              
        }
    }

    // Update is called once per frame
    void Update () {
        if (winBackSprite != null) {
            // Rotates the sprite by -180 degrees per second about z, scaled by frame time so the
            // speed doesn't depend on the frame rate.
            winBackSprite.transform.Rotate(new Vector3(0, 0, -180f * Time.deltaTime));
        }
	}
}
