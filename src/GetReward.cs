/*
 * A reward-claim panel. InitTreasure adds one RewardItem, scaled to 0.8, per reward entry to the
 * grid and shows the silver amount. Sort then waits a frame, resizes the background to fit the
 * grid and shifts the panel. Confirm sends TREASURE_GET_REWARD, going through a storage-overflow
 * prompt when needed, then closes. Cancel hides the panel and destroys the grid's children, so the
 * next InitTreasure starts with an empty grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetReward : MonoBehaviour {
    public GameObject[] gblist;
    public GameObject prefab;
    public GameObject confirmBtn, cancelBtn;
    public UIGrid grid;

    public UISprite Back;

    public UILabel title;
    public UILabel moneyLabel;
    public UISprite moneyPos;

    /// <summary>
    /// Set by InitTreasure and read by Ensure for the silver amount and treasure id.
    /// </summary>
    private ActivityTresaureData activityTreasureData;
    public void InitTreasure (ActivityTresaureData activityTreasureData)
    {
        this.activityTreasureData = activityTreasureData;
        List<RewardGoodPro> cList = activityTreasureData.GetActivityTreasureReward().mRewardGoodProList;
        moneyLabel.text = activityTreasureData.tSliver.ToString(); 

        title.text = "领取奖励";
        for (int i = 0; i < cList.Count; i++)
        {
            RewardItem item = NGUITools.AddChild(grid.gameObject, prefab).GetComponent<RewardItem>();
            item.Init(cList[i]);
            item.transform.localScale = Vector3.one * 0.8f;
        }
        grid.enabled = true;
        // The grid is laid out immediately, while Sort still waits a frame before measuring it.
        grid.Reposition();

        StartCoroutine(Sort());
    }
    /// <summary>
    /// Adds no items. It only requests a reposition and a resize of the current contents.
    /// </summary>
    public void Init()
    {
        grid.repositionNow = true;
        StartCoroutine(Sort());
    }
        
    private IEnumerator Sort()
    {   
        // Waits one frame so the grid's repositioning has run before its bounds are measured.
        yield return null;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(grid.transform);

        int tmp = Back.height;
        // Height is the top and bottom borders plus the grid height plus the money row. For
        // example, 20 + 100 + 20 + 40 gives 180.
        Back.height = Mathf.RoundToInt(Back.border.y + bounds.size.y + Back.border.w + moneyPos.height);
        int gridWith = Mathf.RoundToInt(Back.border.x + bounds.size.x + Back.border.z);

        Bounds totalBounds = NGUIMath.CalculateRelativeWidgetBounds(transform);

        // Shifts by half the height change, using integer division. Going from 150 to 180 gives 90
        // - 75 = 15, and x is reset to 0.
        transform.localPosition = new Vector3(0, Back.height / 2 - tmp / 2, 0);
    }
    void Start () {

        // Assigned with =, so these replace any earlier click handlers.
        UIEventListener.Get(confirmBtn).onClick = Ensure;
        UIEventListener.Get(cancelBtn).onClick = Cancel;
    }

    /// <summary>
    /// Clean this instance.
    /// </summary>
    private void Clean()
    {
        foreach (Transform tran in grid.transform)
        {
            // Unity destroys objects at the end of the frame, so the children remain in the grid
            // until then.
            Destroy(tran.gameObject);
        }
    }

    /// <summary>
    /// 确定
    /// </summary>
    void Ensure(GameObject sender)
    {
        // When the silver reward exceeds storage, the callback claims and closes after the player
        // agrees; otherwise the claim goes out directly and the panel closes.
        if (!GlobalModule.Instance.IsRewardMoreThanStorage (AttrType.ATTR_SILVER, activityTreasureData.tSliver, () => {
            Singleton<SendPacket>.Instance.TREASURE_GET_REWARD(activityTreasureData.tTreasureProId);
            Cancel (this.gameObject);
        })) {
            Singleton<SendPacket>.Instance.TREASURE_GET_REWARD(activityTreasureData.tTreasureProId);
            Cancel (this.gameObject);
        }
    }

    /// <summary>
    /// 取消
    /// </summary>
    void Cancel(GameObject sender)
    {
        // Hides the panel and then empties the grid.
        gameObject.SetActive(false);
        Clean();
    }
}
