/*
 * Popup that shows a hero just obtained. Each Init overload fills the rank sprite, grade sprite,
 * name and three textures loaded from Resources under HeroTex. The HeroData overload and the
 * star-count overload also rebuild the star grid. Clicking back closes the popup, and Update keeps
 * the splash rotating.
 */
using UnityEngine;
using System;

public class GetHeroManager : MonoBehaviour
{
    public UISprite heroKind;
    public UITexture heroPic;
    public UITexture heroBack;
    public UITexture heroColor;
    public UILabel heroName;
    public UISprite splash;
    public UITexture back;
    public UILabel title;
    public GameObject xingxing;
    public UIGrid grid;
    public UISprite heroPingzhi;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(back.gameObject).onClick = Close;
        // Takes the next unused panel depth, so this popup draws above panels already open.
        GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
    }
    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
    public void Init(ItemData itData)
    {
        HeroPro hePro = itData.mItemPro.mHeroPro;
        heroKind.spriteName = hePro.RankerTypeName;
        heroPingzhi.spriteName = hePro.JiaJi;
        // The image name is trimmed before loading. Both border textures use HeroBorderImg, with a
        // "gai0" prefix for the color texture and a "0" prefix for the back texture.
        heroPic.mainTexture = Resources.Load("HeroTex/" + hePro.tImgName.Trim()) as Texture;
        heroColor.mainTexture = Resources.Load("HeroTex/gai0" + hePro.HeroBorderImg) as Texture;
        heroName.text = hePro.GetName();
        heroBack.mainTexture = Resources.Load("HeroTex/0" + hePro.HeroBorderImg) as Texture;
    }
    void Update()
    {
        // Rotates by -20 degrees per second around z; scaling by deltaTime makes the speed
        // independent of frame rate.
        this.splash.gameObject.transform.Rotate(new Vector3(0, 0, -20) * Time.deltaTime);
    }

    public void Init(HeroPro data)
    {
        heroKind.spriteName = data.RankerTypeName;
        heroPingzhi.spriteName = data.JiaJi;
        heroPic.mainTexture = Resources.Load("HeroTex/" + data.tImgName.Trim()) as Texture;
        heroColor.mainTexture = Resources.Load("HeroTex/gai0" + data.HeroBorderImg) as Texture;
        heroName.text = data.GetName();
        heroBack.mainTexture = Resources.Load("HeroTex/0" + data.HeroBorderImg) as Texture;
    }

    internal void Init(HeroData heroData)
    {
        HeroPro hePro = heroData.heroPro;
        Init(hePro);
        title.text = LabelDescManager.GetStr("GetHeroManager_Init_title");
        back.mainTexture = Resources.Load("HeroTex/zisediban") as Texture;
        // Destroys the old stars before adding new ones, so a reused popup does not keep earlier
        // stars.
        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }
        // The star count is the officer star pro's tId, or 0 when there is none; a tId of 3 adds
        // three xingxing children.
        int star = heroData.mOfficerStarPro != null ? heroData.mOfficerStarPro.tId : 0;
        for (int i = 0; i < star; i++)
        {
            NGUITools.AddChild(grid.gameObject, xingxing);
        }
        grid.repositionNow = true;
    }

    internal void Init(HeroPro heroPro, int p)
    {
        Init(heroPro);
        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }
        // Uses the count passed in; a value of 0 or less leaves the grid empty.
        int star = p;
        for (int i = 0; i < star; i++)
        {
            NGUITools.AddChild(grid.gameObject, xingxing);
        }
        grid.repositionNow = true;
    }
}
