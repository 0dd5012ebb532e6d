/*
 * Fills a hero's rune panel. SetHero loads the hero's textures, arm sprite and name, and marks
 * each rune seat open or locked by user level. It then fills the seats from the troop seat's rune
 * list. Seats map to myRuneList by mSeatId - 1, so seat ids start at 1. One RuneIntroduce popup is
 * created the first time a seat holds a rune, and every seat shares it. Clicking the background
 * hides the whole panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckHeroRunes : MonoBehaviour {

	public UITexture heroBorderTexture;
	public UITexture heroTexture;
	public UITexture heroBgTexture;
	public UISprite heroArmSprite;

	public UILabel heroNameLabel;

	public List<HeroRune> myRuneList;
	public HeroData mHeroData;
	public BagRune runesPrefab;

	public RuneIntroduce runesIntroduce;

	public GameObject bgClick;
	private TroopSeatData mTroopSeatData;

	private List<RunesTroopData> mRunesTroopDataList;

	void Start()
	{
		UIEventListener.Get(bgClick).onClick = OnBgClick;
	}

	/// <summary>
	/// Seat i looks up key i+1 in mRunesSeatProDic, so the dictionary needs a key for each entry of
	/// myRuneList. The lock text shows 10*(i+1), not the table's tOpenLv; for example, the third
	/// seat reads 30.
	/// </summary>
	public void SetBagIsOpen(int userLv)
	{
		for (int i = 0; i < myRuneList.Count; i++)
		{
			if (userLv >= Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesSeatProDic[i+1].tOpenLv)
			{
				myRuneList[i].bgSprite.spriteName = "yuanpandiban";
				myRuneList[i].openLvLabel.text = string.Empty;
			}
			else
			{
				myRuneList[i].bgSprite.spriteName = "fengzhu";
				int openLv = 10 * (i + 1);
				myRuneList[i].openLvLabel.text = openLv.ToString() + LabelDescManager.GetStr("RuneHero_SetBagIsOpen");
				// In English the localized suffix is replaced by a full sentence built from the
				// same level.
				if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo)
				{
					myRuneList[i].openLvLabel.text = string.Format("Opens at Lv {0}", openLv.ToString());
				}
			}
		}
	}

	/// <summary>
	/// Needs mTroopSeatData set first, which is why SetHero calls it last. A seat with no entry in
	/// mRunesTroopDataList keeps whatever it showed before.
	/// </summary>
	public void SetHeroRunes()
	{
		mRunesTroopDataList = mTroopSeatData.mRunesTroopDataList;
		foreach (var item in mRunesTroopDataList)
		{
			if (item.mRunesData != null)
			{
				if (runesIntroduce == null)
				{
					runesIntroduce = PopViewManager.CreateChildPopPanel("Lobby/RunesIntroduce",
						transform).GetComponent<RuneIntroduce>();
					runesIntroduce.notClick();
				}
				// The popup stays hidden until a BagRune is clicked. It then shows details for
				// that seat.
				runesIntroduce.gameObject.SetActive(false);
				// The seat id is passed as heroOrBag, so a filled hero seat carries a value from 1
				// upward.
				myRuneList[item.mSeatId - 1].mRune.InitRune(item.mRunesData, runesIntroduce, null, item.mSeatId);
			}
			else
			{
				myRuneList[item.mSeatId - 1].mRune.RemoveRunes();
			}
		}
	}
	
	public void SetHero(TroopSeatData hero, int userLv)
	{
		SetBagIsOpen(userLv);
		mTroopSeatData = hero;
		mHeroData = hero.mHeroData;
		heroBorderTexture.mainTexture = Resources.Load("HeroTex/" + mHeroData.heroPro.tImgName) as Texture;
		heroTexture.mainTexture = Resources.Load("HeroTex/gai0" + mHeroData.heroPro.HeroBorderImg) as Texture;
		heroBgTexture.mainTexture = Resources.Load("HeroTex/0" + mHeroData.heroPro.HeroBorderImg) as Texture;
		
		KitBagAtlasManager.Instance.SetSprite(heroArmSprite, mHeroData.RankerTypeName);
		heroNameLabel.text = mHeroData.heroPro.GetName();
		SetHeroRunes();
	}

	public void SetHero(TroopSeatData hero)//新手引导调用
	{
		// Same steps as the other overload, but the level comes from the user's current
		// attributes.
		int myLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
		SetBagIsOpen(myLv);
		mTroopSeatData = hero;
		mHeroData = hero.mHeroData;
		heroBorderTexture.mainTexture = Resources.Load("HeroTex/" + mHeroData.heroPro.tImgName) as Texture;
		heroTexture.mainTexture = Resources.Load("HeroTex/gai0" + mHeroData.heroPro.HeroBorderImg) as Texture;
		heroBgTexture.mainTexture = Resources.Load("HeroTex/0" + mHeroData.heroPro.HeroBorderImg) as Texture;
		
		KitBagAtlasManager.Instance.SetSprite(heroArmSprite, mHeroData.RankerTypeName);
		heroNameLabel.text = mHeroData.heroPro.GetName();
		SetHeroRunes();
	}
	
	public void OnBgClick(GameObject bgClick)
	{
		gameObject.SetActive(false);
	}
}
