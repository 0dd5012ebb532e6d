/*
 * Shows the lucky-box popup. Start plays the pop-in tween and adds one ChestBtnScript entry per
 * ItemBoxShowData to the grid. Each entry gets the shared LuckGame view and the outer list object
 * so it can swap between them. Clicking the backdrop closes this popup and opens the wine panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckyBoxManager : MonoBehaviour {

    public GameObject AddBtn;
    public UILabel gift;
    public UILabel ExplanationLab;
    public LuckGame mLuckGame;
    public UIGrid chestGrid;
    public GameObject chestPrefab;

    public GameObject mOutBox;

	public GameObject grayBagd;
	public TweenScale popTween;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get (grayBagd).onClick = GetClose;
		UIEventListener.Get (AddBtn).onClick = AddBtnOnClick;
		popTween.PlayForward ();
        Init();
	}

    void Init() 
    {
        List<ItemBoxShowData> itemList = Singleton<UserDataManager>.Instance.mItemBoxDataManager.GetItemBoxShowDataList();

        foreach (ItemBoxShowData value in itemList)
        {
            GameObject obj = GameObject.Instantiate(chestPrefab) as GameObject;
            obj.GetComponent<ChestBtnScript>().Init(value, mLuckGame, mOutBox);
            obj.transform.parent = chestGrid.transform;
            obj.transform.localPosition = Vector3.zero;
            // Each entry copies the grid's scale instead of using unit scale.
            obj.transform.localScale = chestGrid.transform.localScale;
        }
    }


    

    void AddBtnOnClick(GameObject sneder){}
	void GetClose(GameObject sender)
    {
		PopViewManager.ClosePopPanel (this.gameObject);
		PopViewManager.CreatePopPanel ("Lobby/WinePanel");
    }
    
}
