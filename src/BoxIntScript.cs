/*
 * Displays one exchangeable hero in the score box panel and handles its two clicks: the item opens
 * a confirm dialog that sends the exchange request, and the hero button opens the skill detail
 * panel.
 */
using UnityEngine;

public class BoxIntScript : MonoBehaviour {
	
    public UISprite     heroImg;		//英雄头像
	public UISprite		star;			//武将星级
    public UILabel      nameLab;		//英雄姓名
	public UILabel		scorLab;		//所需积分
	public GameObject	heroBtn;		//英雄详情按钮
	
	GameObject          mBuyTips;
	ScoreBoxExchangePro mScorBoxPro;
	void Start()
	{
        UIEventListener.Get(this.gameObject).onClick = GetBuy;
		UIEventListener.Get(heroBtn).onClick		 = ShowHero;
	}


	/// <summary>
	/// 英雄初始化
	/// </summary>
	public void Init(ScoreBoxExchangePro scorBoxPro)
	{
		mScorBoxPro						= scorBoxPro;
		KitBagAtlasManager.Instance.SetSprite(heroImg, mScorBoxPro.mHeroPro.tImgName);
		// Star level padded to two digits, e.g. 3 gives "xing03".
		star.spriteName					= "xing"+mScorBoxPro.tStarLv.ToString("00");
		nameLab.text    				= mScorBoxPro.mHeroPro.tName;
		scorLab.text					= mScorBoxPro.tCostScoreBox.ToString()+LabelDescManager.GetStr("BoxIntScript_Init_scorLab");
	}
    /// <summary>
    /// 英雄放进自己的背包时候的弹出框
    /// </summary>
    /// <param name="sender"></param>
	void GetBuy(GameObject sender)
	{
		GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("BoxIntScript_GetBuy_ShowTips"),mScorBoxPro.mHeroPro.mHeroNamePro.tName,mScorBoxPro.tCostScoreBox.ToString()),SendBuyHero);
	}
	
	void SendBuyHero()
	{
		int scorBoxNum	= mScorBoxPro.tCostScoreBox;
		// Sends only when the score suffices. It then registers the entry with BoxIntManager so
		// the reply can show it, which needs BoxIntManager.instance to be set.
		if(GlobalModule.Instance.IsScorEnough(scorBoxNum))
		{
			Singleton<SendPacket>.Instance.SCORE_BOX_EXCHANGE(mScorBoxPro.tId);
			BoxIntManager.instance.ShowHero(mScorBoxPro);
		}
	}
	/// <summary>
	/// 点击英雄头像显示英雄详情
	/// </summary>
	/// <param name="sender"></param>
	void ShowHero(GameObject sender)
	{
		GameObject shows		= PopViewManager.CreatePopPanel("Lobby/ShowHeroSkill");
		shows.GetComponent<ShowHeroSkillManager>().Init(mScorBoxPro.mHeroPro,mScorBoxPro.tStarLv);
	}
}
