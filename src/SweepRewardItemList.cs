/*
 * Lays out a sweep's item rewards in a four-column grid, sizes the background to the row count,
 * and shows textLabel instead when there are no items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SweepRewardItemList : MonoBehaviour
{
    public Transform parent;
    public UISprite backgroundSprite;
    public GameObject prefab;
    public UILabel textLabel;
    private float width = 120;

	// Use this for initialization
	void Start ()
    {
        
	}

    public void Init(List<RewardGoodPro> list)
    {
        int line = 1;
        if (list.Count > 4)
        {
            // Rows are the count divided by four and rounded up, with at least one: 5 items give 4
            // / 4 + 1 = 2 rows, 8 give 2, 0 keep 1; each row adds 120 to the height.
            line = (list.Count - 1) / 4 + 1;
        }

        backgroundSprite.height = ((int)width) * line;
        if (list.Count > 0)
        {
            textLabel.gameObject.SetActive(false);
            StartCoroutine(CreateItem(list));
        }
        else
        {
            textLabel.gameObject.SetActive(true);
        }
    }

    IEnumerator CreateItem(List<RewardGoodPro> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(parent.gameObject, prefab);
            RewardItem rewardItem = obj.GetComponent<RewardItem>();
            rewardItem.Init(list[i]);
            
            // Cells appear one at a time, each placed at column i % 4 and row i / 4 times 120,
            // scaling from 10 down to 1 over 0.3 seconds before the next cell is added.
            obj.transform.localPosition = new Vector3(i % 4, i / 4) * width;
            TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(obj);
            ts.from = Vector3.one * 10;
            ts.to = Vector3.one;
            ts.duration = 0.3f;
            ts.PlayForward();
            yield return new WaitForSeconds(0.3f);
        }
    }
}
