/*
 * Shows the player's heroes on a grid in pages of 20. Heroes seated in troop seats are listed
 * first and marked as used. Init builds AllList from the seats and from the sorted hero
 * dictionary, then InitGrid draws the current page. The Before and After buttons and a horizontal
 * drag on the background change thisPage and redraw it. A click on the background or on the close
 * button hides the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChipSelectHero : MonoBehaviour
{
	private Vector3 mLastPos;
	private Plane mPlane;
	private Transform mTrans;
    public UIGrid grid;
	public GameObject prefab;
	public GameObject back;
	public GameObject Before;
	public GameObject After;
	public GameObject close;
	public UILabel Num;
		int OnePageHeroNum = 20;
	void Start ()
	{
		UIEventListener.Get(back).onPress=Drag;
		UIEventListener.Get(back).onClick=Close;
		UIEventListener.Get(close).onClick=Close;
		UIEventListener.Get(Before).onClick=SelectBefore;
		UIEventListener.Get(After).onClick=SelectAfter;
		Init();
	}
	
	int thisPage;	
	/// <summary>
	/// On press, records the touch point and a plane through it that faces along the object's back
	/// axis. On release, it projects the release point onto that plane and compares x. A move of
	/// more than 0.2 units left goes to the next page and one more than 0.2 right goes back;
	/// smaller moves change nothing.
	/// </summary>
	void Drag(GameObject go, bool pressed)
	{
		if (mTrans == null)mTrans=transform;
		if (pressed)
		{
			mLastPos = UICamera.lastWorldPosition;
			mPlane = new Plane(mTrans.rotation * Vector3.back, mLastPos);
		}
		else
		{
			Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			float dist = 0f;
			if (mPlane.Raycast(ray, out dist))
			{
				Vector3 currentPos = ray.GetPoint(dist);
				Vector3 offset = currentPos - mLastPos;
				mLastPos = currentPos;
				if (offset.x<-0.2f)
				{
					SelectAfter(null);
				}else if(offset.x>0.2f){
					SelectBefore(null);
				}
			}
		}
	}
    /// <summary>
    /// Keeps thisPage within 0 to MaxPage-1. Example: 45 heroes give MaxPage 3, so from page 2 this
    /// call does nothing.
    /// </summary>
    public void SelectAfter(GameObject go)
	{
		if (thisPage >= MaxPage)return;
		thisPage++;
		if (thisPage >= MaxPage){thisPage--;return;}
		InitGrid();
	}
	public void SelectBefore(GameObject go)
	{
		if (thisPage <= 0)return;
		thisPage--;
		if (thisPage < 0){thisPage=0;return;}
		InitGrid();
	}
	public void Close(GameObject go)
	{
		gameObject.SetActive(false);
	}


	/// <summary>
	/// Ceiling of count divided by 20: 45 heroes give 3 pages, and 0 heroes give 0.
	/// </summary>
	int MaxPage
	{
		get{
			return Mathf.CeilToInt(AllList.Count*1f/OnePageHeroNum);
		}
	}
	
	/// <summary>
	/// Starts at thisPage*20 and takes 20, or the remainder if fewer are left. Example: 45 heroes
	/// on page 2 start at 40 and take 45-40 = 5.
	/// </summary>
	List<HeroData> GetThisPageHeroList
	{
		get{
			return AllList.GetRange((thisPage>=MaxPage?MaxPage:thisPage) * OnePageHeroNum , AllList.Count-thisPage*OnePageHeroNum<OnePageHeroNum?AllList.Count-thisPage*OnePageHeroNum:OnePageHeroNum);
		}
	}

	List<HeroData> AllList;
	List<HeroData> heroList;
	/// <summary>
	/// Seated heroes are gathered in seat-dictionary order, skipping empty seats. All heroes are
	/// then sorted with Compares, those already seated are removed, and the rest are appended after
	/// the seated ones. Paging restarts at page 0.
	/// </summary>
	public void Init()
	{

        Dictionary<int, HeroData> dic= Singleton<UserDataManager>.Instance.heroDataManager.heroDataList;


        heroList = new List<HeroData>();
        foreach (var kvp in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList)
        {
            if (kvp.Value.mHeroData == null)
                continue;
            heroList.Add(kvp.Value.mHeroData);
        }
        

        List<HeroData> list = new List<HeroData>(dic.Values);
		list.Sort(new Compares());
        AllList = new List<HeroData>();
        AllList.AddRange(heroList);
		List<HeroData> select = new List<HeroData>();
		for(int i=0;i<list.Count;i++)
		{
			if(heroList.Contains(list[i]))
			{
				select.Add(list[i]);
			}
		}
		for(int i=0;i<select.Count;i++)
		{
			list.Remove(select[i]);
		}
		AllList.AddRange(list);
		thisPage=0;
		InitGrid();
	}
	/// <summary>
	/// Sets the "page/max" label, destroys the grid's current children, creates one prefab per hero
	/// on the page, links each back to this manager, marks it used if the hero is seated, then asks
	/// the grid to reposition.
	/// </summary>
	void InitGrid()
	{

		Num.text=(thisPage+1)+"/"+MaxPage;
		foreach (Transform child in grid.transform)
		{
			Destroy(child.gameObject);
		}
		foreach(HeroData h in GetThisPageHeroList)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject,prefab);
			ChipheroPrefab h2= go.GetComponent<ChipheroPrefab>();
			h2.Init(h);
			h2.manager=this;
			if(heroList.Contains(h))
			{
				h2.IsUsed.SetActive(true);
				h2.isUsed=true;
			}else{
				h2.IsUsed.SetActive(false);
				h2.isUsed=false;
			}
		}
		grid.repositionNow=true;
	}
}
/// <summary>
/// Orders heroes by MOfficerStarPro.tId descending, then level descending, then hero id ascending.
/// Example: with equal tId, a level 10 hero sorts before a level 5 hero.
/// </summary>
public class Compares:IComparer<HeroData>
{
	public int Compare(HeroData x,HeroData y)
	{
		if(x.MOfficerStarPro.tId.CompareTo(y.MOfficerStarPro.tId)!=0)
		{
			return -x.MOfficerStarPro.tId.CompareTo(y.MOfficerStarPro.tId);
		}
		if(x.tLv.CompareTo(y.tLv)!=0)
		{
			return -x.tLv.CompareTo(y.tLv);
		}
		if(x.heroPro.GetId().CompareTo(y.heroPro.GetId())!=0)
		{
			return x.heroPro.GetId().CompareTo(y.heroPro.GetId());
		}
		return 0;
	}
}
