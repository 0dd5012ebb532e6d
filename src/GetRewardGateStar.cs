/*
 * Popup listing reward items: Init adds one GoodsScript item per reward to the grid, then Sort
 * waits a frame for the grid to reposition and fits the background to it; confirm hides the popup
 * and destroys the items.
 */
using System.Collections;
using UnityEngine;

public class GetRewardGateStar : MonoBehaviour
{
    public GameObject[] gblist;
    public GameObject prefab;
    public UIGrid grid;
    public GameObject confirmBtn;
    public UISprite Back;
    public UILabel title;


    public void Init(System.Collections.Generic.List<RewardGoodPro> rewardGoodProList)
    {
        // Items are appended; earlier ones are removed only by Clean on confirm.
        foreach (RewardGoodPro obj in rewardGoodProList)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
            go.GetComponent<GoodsScript>().Init(obj);
        }
        title.text = LabelDescManager.GetStr("GetRewardGateStar_GetReward");


        grid.repositionNow = true;
  
        StartCoroutine(Sort());
    }
    IEnumerator Sort()
    {
        yield return null;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(grid.transform);
        // Height is the bottom and top borders plus content height, capped at 459: borders 20 and
        // 20 with 300 content give 340, and 500 content gives 459.
        Back.height = Mathf.RoundToInt(Back.border.y + bounds.size.y + Back.border.w);
        if (Back.height > 459)
        {
            Back.height = 459;
        }
    }
    void Start()
    {
        // Assignment replaces any other click handler on the button.
        UIEventListener.Get(confirmBtn).onClick = Click;
    }
	
    void Click(GameObject go)
    {
        gameObject.SetActive(false);
        Clean();
    }
    void Clean()
    {
        foreach (Transform t in grid.transform)
        {
            Destroy(t.gameObject);
        }
    }

}
