/*
 * Fills one hero card from a hero definition: portrait, colour background and frame textures
 * loaded from Resources, rank sprite, name, and a row of star objects under a grid. Init(HeroData)
 * forwards to Init(HeroPro, int) with the star level taken from the hero data. The star list is
 * kept between calls, so a later Init reuses the existing star objects, shows the first starLv of
 * them and hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;


public class HeroInfoShow : MonoBehaviour
{
    public UITexture heroTex;
    public UITexture heroBgd;
    public UITexture heroFrame;
    public UISprite heroArms;
    public UILabel heroName;
    public UIGrid grid;
    public GameObject star;
    HeroPro mHeroPro;
    HeroData mHeroData;
    int mStarLv;
    /// <summary>
    /// Stars created so far, in grid order; the list only grows and is created lazily on the first
    /// Init.
    /// </summary>
    List<GameObject> starList;
    // Use this for initialization
    void Start()
    {
        
    }

    public void Init(HeroData herodata)
    {
        mHeroData = herodata;
        // The star level is mOfficerStarPro.tId, or 0 when there is no star data, which leaves
        // every star hidden.
        Init(herodata.heroPro, herodata.mOfficerStarPro == null ? 0 : herodata.mOfficerStarPro.tId);
    }
    public void Init(HeroPro heroPro, int starLv)
    {
        mHeroPro = heroPro;
        mStarLv = starLv;
        heroTex.mainTexture = Resources.Load("HeroTex/" + heroPro.tImgName) as Texture;
        // Background and frame use the same colour enum number padded to two digits, e.g. enum
        // value 3 loads "HeroTex/03" and "HeroTex/gai03".
        heroBgd.mainTexture = Resources.Load("HeroTex/" + ((int)heroPro.GetCommonColor().tCommonColorTypeEnum).ToString("00")) as Texture;
        heroFrame.mainTexture = Resources.Load("HeroTex/gai" + ((int)heroPro.GetCommonColor().tCommonColorTypeEnum).ToString("00")) as Texture;
        heroArms.spriteName = heroPro.RankerTypeName;
        heroName.text = heroPro.tName;
        if(starList==null)
        {
            starList=new List<GameObject>();
        }
        int i = 0;
        // With 5 stars already made and starLv 3, indexes 0 to 2 are shown and the second loop
        // hides 3 and 4; with starLv 6, index 5 is cloned from the template.
        for(i = 0; i < mStarLv; i++)
        {
            if(i>=starList.Count)
            {
                GameObject go = Instantiate(star) as GameObject;
                go.transform.parent = grid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = star.transform.localScale;
                starList.Add(go);
            }
            else
            {
                starList[i].SetActive(true);
            }
        }
        // i continues from where the first loop stopped, so only stars past starLv are hidden;
        // with starLv 0 or less, all of them are.
        for(;i<starList.Count;i++)
        { 
            starList[i].SetActive(false);
        }
        // Makes the UIGrid lay out its children again, so shown and hidden stars are placed in a
        // row.
        grid.GetComponent<UIGrid>().repositionNow = true;

    }
}
