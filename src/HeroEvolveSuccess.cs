/*
 * Popup shown after a hero evolves. Init fills the portrait, name and quality, then the before and
 * after values of three stats. It shows the new-skill marker when user data says a skill can be
 * learned, and rebuilds a row of star icons under the grid. Clicking the back sprite closes the
 * popup through PopViewManager.
 */
using UnityEngine;

public class HeroEvolveSuccess : MonoBehaviour
{

    public UISprite heroKind;
    public UITexture heroBack;
    public UITexture heroPic;
    public UITexture heroColor;
    public UILabel heroName;
    public UISprite Quality;

    public UILabel tongshuaiBefore;
    public UILabel tongshuaiAfter;
    public UILabel tizhiBefore;
    public UILabel tizhiAfter;
    public UILabel fangyuBefore;
    public UILabel fangyuAfter;
    public UILabel SkillEnable;

    public GameObject newSKill;
    public UISprite back;
    public UIGrid grid;
    public GameObject xingxing;

    public UISprite heroPinzhi;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(back.gameObject).onClick = Close;
	}

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }

    public void Init(HeroData data, int[] array)
    { 
        // Hidden first, so a reused popup does not keep the marker from an earlier hero.
        newSKill.SetActive(false);
        heroPinzhi.spriteName = data.heroPro.JiaJi;
        heroKind.spriteName = data.heroPro.RankerTypeName;
        // Textures load from Resources under HeroTex; the border and the colour overlay share
        // HeroBorderImg and differ only by their path prefix.
        heroBack.mainTexture = Resources.Load("HeroTex/0" + data.heroPro.HeroBorderImg) as Texture;
        heroPic.mainTexture = Resources.Load("HeroTex/" + data.heroPro.tImgName.Trim()) as Texture;
        heroColor.mainTexture = Resources.Load("HeroTex/gai0" + data.heroPro.HeroBorderImg) as Texture;
        heroName.text = data.heroPro.GetName();
        Quality.spriteName = data.heroPro.mHeroNamePro.heroLvShowImg;

        // array must hold at least six values: indices 0 to 2 are the before values and 3 to 5 the
        // after values, in the same stat order.
        tongshuaiBefore.text = array[0].ToString();
        tizhiBefore.text = array[1].ToString();
        fangyuBefore.text = array[2].ToString();
        tongshuaiAfter.text = array[3].ToString();
        tizhiAfter.text = array[4].ToString();
        fangyuAfter.text = array[5].ToString();

        if (Singleton<UserDataManager>.Instance.mHeroTurnDataManager.mHeroTurnSuccessShowMsg.mIsCanLearnNewSkill)
        {
            newSKill.SetActive(true);
            string str = data.heroPro.mHeroColorPro.tColorName + "开启";
        }
        foreach(Transform t in grid.transform)
        {
            Destroy(t.gameObject);
        }
        // Star count is mOfficerStarPro.tId, or 0 when the hero has no star data; e.g. tId 3 adds
        // three copies of xingxing.
        int count = data.mOfficerStarPro == null ? 0 : data.mOfficerStarPro.tId;
        for (int i = 0; i < count; i++)
        {
            NGUITools.AddChild(grid.gameObject, xingxing);
        }
        // Makes the UIGrid lay out its children again after the stars change.
        grid.repositionNow = true;
    }
}
