/*
 * Runs the country war map. playPos holds the player's city id, counted from 1, and starts at 7.
 * Clicking a city checks the distance rows for the current city. If the target is reachable or
 * shares the player's country, the tips popup opens with both cities. moveObj marks the player's
 * city.
 */
using UnityEngine;
using System.Collections.Generic;

public class CountryWarManager : MonoBehaviour {
	
	public static CountryWarManager instance;
	public CityTipsScript mCityTipsScript;
	
	public GameObject shopBtn;
	
	public GameObject showTipsBtn;
	public GameObject tips;

	public CityManager[] cityBtns;
	
	public  UIButton closeBtn;
	
	public GameObject closeTipsBtn;
	
	public GameObject moveObj;
	
	public  int playPos;
	
	Dictionary<int,CountryWarDistancePro> mDistanceDic = new Dictionary<int, CountryWarDistancePro>();
	void Start () {
		
		instance = this;
		
		UIEventListener.Get(closeBtn.gameObject).onClick = ClosePanel;
		
		UIEventListener.Get(closeTipsBtn).onClick = CloseTips;
			
		UIEventListener.Get(shopBtn).onClick = ShowShop;
		
		for(int i =0;i<cityBtns.Length;i++){
			
			UIEventListener.Get(cityBtns[i].gameObject).onClick = TipsShow;	
		}
		Init();
	}
	
	void Init(){
		// A starting position of 7 needs at least seven entries in cityBtns.
		playPos = 7;
		ShowMoveTips();
	}
	void OnDestroy(){
		instance = null;
	}
	/// <summary>
	/// Closes the panel.
	/// </summary>
	/// <param name="sender">Sender.</param>
	void ClosePanel(GameObject sender)
	{
		PopViewManager.ClosePopPanel(gameObject);
		PopViewManager.CreatePopPanel("Lobby/MutiFightingInPanel");
	}
	
	void TipsShow(GameObject sender){
		//跳到这个城市
		int  cityId = sender.GetComponent<CityManager>().id;
		
		mDistanceDic = Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryWarDistanceDic;
		// Each distance row whose tCityId equals playPos is checked, so several matching rows
		// would each show the tips or the message.
		foreach(var time in mDistanceDic.Values){
			if(time.tCityId == playPos){
				//当前的位置
				if(time.isCanMove(playPos,cityId)||cityBtns[playPos-1].country == cityBtns[cityId-1].country){
					
					tips.SetActive(true);
					mCityTipsScript.Init(cityBtns[playPos-1],cityBtns[cityId-1]);
				}else{
					//提示 距离过远
					GlobalModule.Instance.ShowTextTips("距离过远，无法到达战场！");
				}
			}
		}
	}
	
	void ShowShop(GameObject sender){
		PopViewManager.ClosePopPanel(gameObject);
		PopViewManager.CreatePopPanel("Lobby/MallPanel");
	}
	public void ShowMoveTips(){
		// Places the marker on the city at index playPos - 1.
		moveObj.transform.position = cityBtns[playPos - 1].transform.position;
	}
	
	void CloseTips(GameObject sneder){
		tips.SetActive(false);
	}
}
