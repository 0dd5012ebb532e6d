/*
 * Shows one hero in the plunder picker: its chip image, its name, how many of that chip the kit
 * bag holds, and a background chosen by country. A click asks RobManager to start plundering for
 * that hero.
 */
using UnityEngine;

public class RobHeroScript : MonoBehaviour {
    public UISprite backGround;
    public UISprite img;
    public UILabel   name;
    public UILabel   num;
    public RobManager mRobManager;

    HeroPro mHeroPro;
    CountryTypeEnum mCountryTypeEnum;

	void Start () {
	
	}

    

    public void Init(HeroPro pro, CountryTypeEnum en)
    {
        mCountryTypeEnum = en;
        mHeroPro = pro;
        KitBagAtlasManager.Instance.SetSprite(img, pro.mHeroNamePro.mChipPro.GetImg());
        name.text = pro.mHeroNamePro.tName;
        int id = pro.mHeroNamePro.mChipPro.GetId();
        // The count is the kit bag amount for the chip's table type and id.
        num.text = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(pro.mHeroNamePro.mChipPro.GetTableType(), id).ToString();
        // A country outside these four cases keeps the background sprite it already had.
        switch (mCountryTypeEnum)
        {
            case CountryTypeEnum.COUNTRY_TYPE_WEI: 
                backGround.spriteName = "dongLan";
                break;
            case CountryTypeEnum.COUNTRY_TYPE_SHU:
                backGround.spriteName = "zhongLv";
                break;
            case CountryTypeEnum.COUNTRY_TYPE_WU:
                backGround.spriteName = "xiHong";
                break;
            case CountryTypeEnum.COUNTRY_TYPE_QUN:
                backGround.spriteName = "qunQing";
                break;
        }
    }

    /// <summary>
    /// NGUI calls this when the object's collider is clicked; the call goes through
    /// mRobManager.instance, which RobManager.Start sets to itself.
    /// </summary>
    void OnClick()
    {
        mRobManager.instance.RobingEnter(mHeroPro.GetId());
    }
}
