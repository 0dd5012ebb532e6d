/*
 * One of two hero display slots. When the hero changes, ShowHero loads its image from
 * Resources/HeroTex into both textures, then raises their depths above a hidden slot's and tweens
 * in. HideHero lowers the depths and tweens back.
 */
using UnityEngine;

public class SelectInitHeroTex : MonoBehaviour {
    public bool isShow = false;
    public UITexture heroTex;
    public UITexture heroTexBlack;
    TweenPosition tweenPosition;
    HeroPro heroPro;
    public void Awake()
    {
        // ShowHero and HideHero rely on this cached TweenPosition, which must be on the same
        // object.
        tweenPosition = GetComponent<TweenPosition>();
    }
    public void ShowHero(HeroPro heroPro)
    {
        if (this.heroPro != heroPro )
        {
            this.heroPro = heroPro;
            Texture heroTexture = Resources.Load("HeroTex/" + heroPro.GetImg()) as Texture;
            heroTex.mainTexture =  heroTexture;
            heroTexBlack.mainTexture = heroTexture;
        }
        isShow = true;
        heroTex.depth = 9;
        heroTexBlack.depth = 8;
        tweenPosition.PlayForward();
    }

    public void HideHero()
    {
        isShow = false;
        heroTex.depth = 5;
        heroTexBlack.depth = 4;
        tweenPosition.PlayReverse();
    }

	void Start () {
	
	}
	
	void Update () {
	
	}
}
