/*
 * Shows one troop seat. A HeroData fills the portrait, name, class icon, quality frame, background
 * and stars, while a null one or InitHero clears them all, and Wenhao clears them but puts the
 * "wenhao" sprite in the quality slot. Both UpdateHero overloads that take an argument end in the
 * parameterless one, which reads the stored data.
 */
using UnityEngine;

public class TroopPosition : DragFunction
{
    public UITexture pic;
    public UILabel heroName;
    public HeroData hero;
    public int heroId;

    /// <summary>
    /// Stays 0 until set; TrooperManager numbers the seats from 1.
    /// </summary>
    public int seatId = 0;


    public UISprite heroKind;
    public HeroData data;
    public UISprite heroPic;
    public UISprite heroQuatity;
    public UISprite gray;
    public UISprite heroStar;

    void Awake()
    {
        heroKind.spriteName = string.Empty;
    }

    public void UpdateHero(TroopSeatData troopSeatData)
    {
        UpdateHero(troopSeatData.mHeroData);
    }

    public void UpdateHero(HeroData heroData)
    {
        data = heroData;
        // Redraws from data, so passing null clears the slot.
        UpdateHero();
    }

    public void Wenhao()
    {
        heroPic.spriteName = string.Empty;
        heroName.text = string.Empty;
        heroKind.spriteName = string.Empty;
        heroQuatity.spriteName = "wenhao";
        gray.spriteName = string.Empty;
        heroStar.spriteName = string.Empty;

    }

    public void InitHero()
    {
        heroPic.spriteName = string.Empty;
        heroName.text = string.Empty;
        heroKind.spriteName = string.Empty;
        heroQuatity.spriteName = string.Empty;
        gray.spriteName = string.Empty;
        heroStar.spriteName = string.Empty;

    }
    public void UpdateHero()
    {
        if (data != null)
        {
            KitBagAtlasManager.Instance.SetSprite(heroPic, data.heroPro.tImgName);
            heroName.text = data.heroPro.tName;
            // heroId is written only when data is set, so clearing the slot keeps the previous
            // hero's id.
            heroId = data.tHeroId;
            heroKind.spriteName = data.mRankerPro.tIcon;
            heroQuatity.spriteName = data.heroPro.tColorTypeImg;
            gray.spriteName = "touxiangdi";
            heroStar.spriteName =data.StarImg;


        }
        else
        {
            heroPic.spriteName = string.Empty;
            heroName.text = string.Empty;
            heroKind.spriteName = string.Empty;
            heroQuatity.spriteName = string.Empty;
            gray.spriteName = string.Empty;
            heroStar.spriteName = string.Empty;
        }
    }
}
