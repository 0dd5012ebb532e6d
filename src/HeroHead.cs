/*
 * Fills a hero portrait widget with the head picture, name, optional kind sprite and star sprite,
 * taken either from full hero data or from the hero's base properties alone.
 */
using UnityEngine;

public class HeroHead : MonoBehaviour
{
	public UISprite HeroHeadPic;
	public UISprite heroKind;
	public UILabel heroName;
	public UISprite heroStar;
	HeroData        heroData;
	public void Init (HeroData data)
	{
		heroData         = data;
		
		if(heroKind != null)
		{
			heroKind.spriteName = heroData.heroPro.tColorTypeImg;
		}
		
		heroName.text              = heroData.heroPro.tName;
		
		KitBagAtlasManager.Instance.SetSprite(HeroHeadPic,heroData.heroPro.tImgName);
		
		heroStar.spriteName = data.StarImg;
	}

	/// <summary>
	/// Unlike the HeroData overload, this leaves heroStar unchanged and does not keep the data in
	/// heroData.
	/// </summary>
	public void Init(HeroPro data)
	{
		KitBagAtlasManager.Instance.SetSprite(HeroHeadPic,data.tImgName);
		
		if(heroKind != null)
		{
			heroKind.spriteName = data.tColorTypeImg;
		}
		heroName.text              = data.tName;
	}
}
