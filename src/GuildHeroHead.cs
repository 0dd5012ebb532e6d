/*
 * Shows one hero's portrait, frame, stars and level, and opens a HeroPop popup for that hero when
 * the frame is clicked. Init must run before any click, because Click passes the stored
 * TroopSeatData and player level to the popup, whose BlackClose button is wired to close it.
 */
using UnityEngine;

public class GuildHeroHead : MonoBehaviour
{
    public UISprite heroHead;
    public UISprite heroColor;
    public UISprite heroStar;
    public UILabel heroLv;
    TroopSeatData data;
    int userLv;

    void Start()
    {
        UIEventListener.Get(heroColor.gameObject).onClick = Click;
    }
     
    void Click(GameObject go)
    {
       
        GameObject pop = PopViewManager.CreatePopPanel("Lobby/HeroPop");
        HeroShowManger hero = pop.GetComponent<HeroShowManger>();
        hero.UpdateArenaShow(data,userLv);
        UIEventListener.Get(hero.BlackClose).onClick = (sender) =>
        {

            PopViewManager.ClosePopPanel(hero.gameObject);
        };

    }
    internal void Init(TroopSeatData data, int lv)
    {
        this.data = data;
        userLv = lv;
        KitBagAtlasManager.Instance.SetSprite(this.heroHead, data.mHeroData.heroPro.GetImg());
        this.heroColor.spriteName = data.mHeroData.heroPro.tColorTypeImg;
        this.heroStar.spriteName = data.mHeroData.StarImg;
        this.heroLv.text = data.mHeroData.tLv.ToString();
    }
}
