/*
 * Fills a grid with one pooled button per elite entry of an advance activity. It reuses buttons
 * made by earlier calls, hides the spare ones and writes the activity name into the shared plot
 * title.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdvanceManager : MonoBehaviour {


    public GameObject plotBtn2;
    public UISprite backGround;
    public UILabel TitleLab;
    public UIGrid grid;

    public List<GameObject> mObjPool = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}

    public void Init(ActivityAdvanceShowData advanceShowData)
    {
        int i = 0;
        foreach (ActivityAdvanceEliteShowData tmpData in advanceShowData.mActivityAdvanceEliteShowData.Values)
        {
            GameObject tmpObj = null;
            // i counts the entries placed so far; pool slots below i are reused, and a clone is
            // made only when the pool runs out, so a later Init with fewer entries creates
            // nothing.
            if (i >= mObjPool.Count)
            {
                tmpObj = GameObject.Instantiate(plotBtn2) as GameObject;
                tmpObj.transform.parent = grid.transform;
                tmpObj.transform.localPosition = Vector3.zero;
                tmpObj.transform.localScale = plotBtn2.transform.localScale;
                mObjPool.Add(tmpObj);
                // i is 0 here only when the pool was empty, so just the first button this panel
                // ever creates gets the tag.
                if (i == 0)
                {
                    tmpObj.tag = "Gate";
                }
            }
            else
            {
                tmpObj = mObjPool[i];

            }
            tmpObj.GetComponent<PlotBtn2Script>().Init(tmpData);
            tmpObj.SetActive(true);
            i += 1;
        }
        for (int j = i; j < mObjPool.Count; j++)
        {
            mObjPool[j].SetActive(false);
        }

        PlotManager.Instance.titleLabel.text = advanceShowData.mActivityPro.tName;
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    void HideSelf()
    {
        gameObject.SetActive(false);
    }

}
