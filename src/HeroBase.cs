/*
 * Fills one hero card's sprites and labels, either from an owned HeroData or from an arena
 * opponent's ArenaHero with its ArenaShowData. The HeroData path sets stars and level itself and
 * reuses the private Init(HeroPro) for name, portrait, class, quality frame and id, while the
 * arena path sets the same widgets inline from mHeroPro. Of the two Init paths only the arena one
 * sets showData, so only those cards react to clicks: they either show the hero detail at once or
 * record the hero as pending and send ARENA_BATTLE_ENEMY for that opponent's user id.
 */
using UnityEngine;

public class HeroBase : MonoBehaviour {

    public UISprite backSprite;
    public UISprite corpSprite;
    public UISprite portraitSprite;
    public UILabel nameLabel;
    public UILabel lv;
    public UISprite starSprite;
    private int heroId;

    public HeroData heroData;
    private ArenaHero arenaHero;

    public int HeroId
    {
        get { return heroId; }
    }

    private bool isWaitShow = false;
    public void Init(HeroData heroData)
    {
        this.heroData = heroData;
        corpSprite.spriteName = heroData.mRankerPro.tIcon;

        Init(heroData.heroPro);

        if (starSprite != null)
            starSprite.spriteName = string.IsNullOrEmpty(heroData.StarImg) ? " " : heroData.StarImg;

        lv.text = heroData.tLv.ToString();
    }
    public ArenaShowData showData;
    public void Init(ArenaHero arenaHero, ArenaShowData data)
    {
        showData = data;
        this.arenaHero = arenaHero;

        if (nameLabel != null)
        {
            nameLabel.gameObject.SetActive(true);
            nameLabel.text = arenaHero.mHeroPro.tName;
        }
        
        KitBagAtlasManager.Instance.SetSprite(portraitSprite, arenaHero.mHeroPro.tImgName);
        corpSprite.spriteName = arenaHero.mHeroPro.RankerTypeName;
        backSprite.spriteName = arenaHero.mHeroPro.tColorTypeImg;
        heroId = arenaHero.mHeroPro.tId;

        if(starSprite != null)
            starSprite.spriteName = string.Format("xing0{0}", arenaHero.mStarLv);
        
        lv.text = arenaHero.mHeroLv.ToString();
    }

    private void Init(HeroPro heroPro)
    {
        if (nameLabel != null)
        {
            nameLabel.gameObject.SetActive(true);
            nameLabel.text = heroPro.tName;
        }
        
        KitBagAtlasManager.Instance.SetSprite(portraitSprite, heroPro.tImgName);
        corpSprite.spriteName = heroPro.RankerTypeName;
        backSprite.spriteName = heroPro.tColorTypeImg;
        heroId = heroPro.tId;
    }

    void OnClick()
    {
        if (showData != null)
        {
            if (ArenaInManager.Instance != null)
            {
                // The casts force a reference comparison, so this branch runs only when the
                // pending show data is this very object, even if ArenaShowData defines its own ==.
                if ((object)ArenaInManager.Instance.waitShowArenaShowData == (object)this.showData)
                {
                    ArenaInManager.Instance.waitShowArenaHero = arenaHero;
                    ArenaInManager.Instance.ShowHeroDetail();
                }
                else
                {
                    // Both pending fields are set before the request goes out, so a later click on
                    // this card, with nothing else changing them, takes the direct branch above.
                    ArenaInManager.Instance.waitShowArenaHero = arenaHero;
                    ArenaInManager.Instance.waitShowArenaShowData = showData;
                    Singleton<SendPacket>.Instance.ARENA_BATTLE_ENEMY(showData.tUserId);
                }
            }
            else
            {
                // Without an ArenaInManager, the pending data and the clicked hero's seat id go to
                // the troop data manager instead.
                Singleton<UserDataManager>.Instance.troopDataManager.mWaitShowArenaShowData = showData;
                Singleton<UserDataManager>.Instance.troopDataManager.tWaitShowSeatId = arenaHero.mSeatId;
                Singleton<SendPacket>.Instance.ARENA_BATTLE_ENEMY(showData.tUserId);
            }

        }
    }
}
