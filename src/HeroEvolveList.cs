/*
 * Lists every hero that can be offered for one evolve cost slot, one EvolveListPosition row per
 * hero, and enforces how many may be checked. Rows call Choose before they check themselves. The
 * confirm button returns to step one and publishes the checked hero ids to HeroEvolveManager.list,
 * which the evolve request later sends.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroEvolveList : MonoBehaviour {

	public GameObject grid;
	public GameObject prefab;
	public List<EvolveListPosition> evolveList;
    public HeroEvolveManager heroEvolveManager;
    public HeroOfferShowData heroOfferShowData;
    public UIButton SelectBtn;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(SelectBtn.gameObject).onClick = Select;
	}

    void Select(GameObject go)
    {
        heroEvolveManager.ShowStep1(new GameObject());
        GetSelectNum();
    }

	public void Init(HeroOfferShowData data)
	{
        // The previous rows are destroyed first, so rows from an earlier call do not remain.
        foreach (EvolveListPosition item in evolveList)
        {
            Destroy(item.gameObject);
        }
        evolveList = new List<EvolveListPosition>();
        heroOfferShowData = data;
        List<HeroData> list = data.mAllOfferList;
        int i = 0;
        foreach (HeroData hero in list)
        {
            GameObject go = NGUITools.AddChild(grid, prefab);
            go.name = (i++).ToString();
            EvolveListPosition position = go.GetComponent<EvolveListPosition>();
            position.heroEvolveList = this;
            evolveList.Add(position);
            //是否选中
            if (data.mSelectHeroDataList.ContainsKey(hero.tHeroId))
            {

                position.Init(hero, true);
            }
            else
            {

                position.Init(hero, false);
            }
        }

        //设置位置
        UIGrid gridcomponents = grid.GetComponent<UIGrid>();
        gridcomponents.repositionNow = true;
        // i counts the rows created, so the manager's tip shows only when no hero can be offered.
        if (i == 0)
        {
            heroEvolveManager.Tip.gameObject.SetActive(true);
        }
        else
        {
            heroEvolveManager.Tip.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// 计算是否能够选中，是否是单选
    /// </summary>
    /// <returns></returns>
    public bool Choose()
    {
        //单选
        if (heroOfferShowData.mCostNum == 1)
        {
            foreach (var item in evolveList)
            {
                item.isChecked = false;
                item.Check.enabled = false;
            }
            return true;
        }
        else
        {
            int num = 0;
            foreach (var item in evolveList)
            {
                if (item.isChecked)
                {
                    num++;
                }
            }
            // Example with a cost of 3: two checked rows return true, so a third may be checked.
            // With three checked, the call returns false and the click is ignored.
            if (num < heroOfferShowData.mCostNum)
            {
                return true;
            }
            return false;
        }
    }

    public void GetSelectNum()
    {
        List<int> list = new List<int>();
        foreach (var item in evolveList)
        {
            if (item.isChecked)
            {
                list.Add(item.heroData.tHeroId);
            }
        }
        heroEvolveManager.list = list;
    }
}
