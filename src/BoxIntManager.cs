/*
 * Builds the score box exchange panel: Init creates one BoxIntScript item per exchange entry and
 * sorts it into one of four country grids, and the country buttons act as tabs over those grids.
 * Items reach this panel through the static instance. An item calls ShowHero before the exchange
 * reply arrives, and OnReceive then refreshes the score and opens the result pop-up for that
 * stored entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxIntManager : MonoBehaviour {
	
	public UIScrollView		scrollView;
	public UILabel			scoreLab;				//积分
	public UIButton[]		countryBtn;				//国家类型切换
	public UIGrid[]			grids;					//国家组件
	public GameObject		scorBoxObj;
	public GameObject		closeBtn;
	public TweenScale       popTween;
	
	/// <summary>
	/// Set in Start and cleared in OnDestroy, so items report only to a panel that is alive.
	/// </summary>
	public static BoxIntManager	instance;
	private ScoreBoxExchangePro		scoreBoxPro;
	private Dictionary<int,ScoreBoxExchangePro>	mScorBoxList	= new Dictionary<int, ScoreBoxExchangePro>();

	void Start () {
		instance = this;
		UIEventListener.Get(closeBtn).onClick = GetClose;
		for(int i = 0; i < countryBtn.Length; i++)
		{
			UIEventListener.Get(countryBtn[i].gameObject).onClick = ClickBtn;
		}
		// Only the first grid stays visible at start, and its disabled button marks the selected
		// tab.
		for (int i = 1; i < countryBtn.Length; i++) {
			grids[i].gameObject.SetActive(false);
		}
		countryBtn[0].isEnabled = false;
		popTween.PlayForward();
		Init();
	}

	void OnDestroy()
	{
		instance = null;
	}
	void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}

	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	void OnReceive(Opcodes opCode)
	{
		switch (opCode) {
		case Opcodes.SCORE_BOX_EXCHANGE:
			scoreLab.text =   LabelDescManager.GetStr("BoxIntPanel_Background_TitleSprite_ScoreLab")+Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SCORE_BOX);
			
			GameObject   heroObj   = PopViewManager.CreatePopPanel("Lobby/ShowPanel");
			heroObj.GetComponent<TipsShowScript>().Init(scoreBoxPro,(int)BuyOrSell.ScoreBuy);
			break;
		}
	}
	/// <summary>
	/// 英雄初始化
	/// </summary>
	public void Init()
	{
		scoreLab.text =   LabelDescManager.GetStr("BoxIntPanel_Background_TitleSprite_ScoreLab")+Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SCORE_BOX);

		// Takes the shared exchange dictionary by reference instead of filling the field's own
		// instance.
		mScorBoxList = Singleton<UserDataManager>.Instance.downLoadDataManager.mScoreBoxExchangeProDic;
		foreach (ScoreBoxExchangePro scorBoxPro in mScorBoxList.Values)
		{
			GameObject scorBoxObj			= (GameObject)Instantiate(this.scorBoxObj);
			BoxIntScript scorScript			= scorBoxObj.GetComponent<BoxIntScript>(); 
			scorScript.Init(scorBoxPro);
			// Grid index by country: WEI 0, SHU 1, WU 2, QUN 3; an entry of any other country is
			// left without a grid parent.
			if(scorBoxPro.mHeroPro.mCountryPro.tId == CountryTypeEnum.COUNTRY_TYPE_WEI)
			{
				scorBoxObj.transform.parent 		= grids[0].transform;
			}
			else if(scorBoxPro.mHeroPro.mCountryPro.tId == CountryTypeEnum.COUNTRY_TYPE_SHU)
			{
				scorBoxObj.transform.parent 		= grids[1].transform;
			}
			else if(scorBoxPro.mHeroPro.mCountryPro.tId == CountryTypeEnum.COUNTRY_TYPE_WU)
			{
				scorBoxObj.transform.parent 		= grids[2].transform;
			}
			else if(scorBoxPro.mHeroPro.mCountryPro.tId == CountryTypeEnum.COUNTRY_TYPE_QUN)
			{
				scorBoxObj.transform.parent 		= grids[3].transform;
			}
			scorBoxObj.transform.localPosition 	= Vector3.zero;
			// Setting transform.parent keeps the world scale, so the prefab's local scale is
			// copied back after reparenting.
			scorBoxObj.transform.localScale 	= this.scorBoxObj.transform.localScale;
		}
		grids[0].repositionNow = true;
		grids[1].repositionNow = true;
		grids[2].repositionNow = true;
		grids[3].repositionNow = true;
	}
	/// <summary>
	/// click button to change Country page
	/// </summary>
	/// <param name="sender">Sender.</param>
	void ClickBtn(GameObject sender)
	{
		// Resets every tab first, then disables and shows only the clicked one; grids must line up
		// index for index with countryBtn.
		HideAll();
		for(int i = 0; i < countryBtn.Length; i++)
		{
			if(sender	== countryBtn[i].gameObject)
			{
				countryBtn[i].isEnabled = false;
				grids[i].gameObject.SetActive(true);
			}
		}
		scrollView.ResetPosition();
	}
	
	void HideAll()
	{
		for(int i = 0; i < countryBtn.Length; i++)
		{
			countryBtn[i].isEnabled = true;
			grids[i].gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// 正在兑换英雄请求
	/// </summary>
	/// <param name="pro">Scor box p.</param>
	public void ShowHero( ScoreBoxExchangePro pro)
	{
		// Stored for OnReceive, which uses it when the exchange reply comes back.
		scoreBoxPro = pro;
	}
	void GetClose(GameObject sender)
	{
		PopViewManager.ClosePopPanel(this.gameObject);
		PopViewManager.CreatePopPanel("Lobby/WinePanel");
	}
}
