/*
 * Drives one selectable row in the hero evolve-material list. Init fills the row from a HeroData
 * and a checked flag. Clicking the row's button toggles its check mark, first asking the owning
 * HeroEvolveList whether another selection is allowed.
 */
using UnityEngine;

public class EvolveListPosition : MonoBehaviour {

    public UISprite heroBack;
    public UISprite heroHead;
    public UILabel heroText;
    public UISprite[] heroSkill;
    public UISprite Check;
    public UIButton SelectBtn;
    public HeroData heroData;

    public HeroEvolveList heroEvolveList;

    public bool isChecked;
    public UISprite heroStar;
    public void Init(HeroData data,bool bl)
    {
        // Every skill icon is cleared first, so slots left over from an earlier hero stay blank
        // when this hero has fewer skills.
        foreach (var item in heroSkill)
        {
            item.spriteName=string.Empty;
        }
        heroStar.spriteName = data.StarImg;
        heroData = data;
        heroBack.spriteName = data.heroPro.tColorTypeImg;
        KitBagAtlasManager.Instance.SetSprite(heroHead, data.heroPro.tImgName);
        heroText.text = "LV " + data.tLv + " " + heroData.heroPro.tName;
        Check.enabled = bl;
        isChecked = bl;
        heroSkill[0].spriteName = data.GetSkillPro().tImg;
        // The loop starts at 1 because slot 0 was filled from GetSkillPro above; entries with no
        // skill pro leave their slot blank.
        for (int i = 1; i < data.mHeroSkillDataManager.mHeroSkillDataList.Count; i++)
        {
            if (data.mHeroSkillDataManager.mHeroSkillDataList[i].mSkillPro != null)
            { 
                heroSkill[i].spriteName = data.mHeroSkillDataManager.mHeroSkillDataList[i].mSkillPro.tImg;
            }
        }
    }
	// Use this for initialization
	void Awake () {
	    UIEventListener.Get(SelectBtn.gameObject).onClick = Select;
	    Check.enabled = false;
        isChecked = false;
	}

    void Select(GameObject go)
    {
        // Choose is consulted only when the row is currently unchecked, so unchecking is always
        // allowed.
        if (!isChecked && !heroEvolveList.Choose()) return ;
        isChecked = !isChecked;
        Check.enabled = !Check.enabled;
    }
}
