/*
 * List entry for one candidate hero. Init draws its portrait, level, stars and skill icons, and a
 * click opens the manager's confirm dialog for this hero.
 */
using UnityEngine;

public class HeroSkill_heroPosition : MonoBehaviour
{
    public HeroData heroData;
    public HeroSkillManager heroSkillManager;
    public UISprite heroBack;
    public UISprite heroHead;
    public UISprite[] heroSkill;
    public UILabel heroText;
    public UISprite heroStar;
    public void Init(HeroData data)
    {
        heroData = data;
        heroBack.spriteName = data.heroPro.tColorTypeImg;
        KitBagAtlasManager.Instance.SetSprite(heroHead, data.heroPro.tImgName);
        heroText.text = "LV " + data.tLv + " " + data.heroPro.tName;
        heroStar.spriteName = data.StarImg;

        // Every icon is reset to the placeholder first, so slots without a skill don't keep icons
        // from an earlier Init.
        foreach (UISprite item in heroSkill)
        {
            item.spriteName = "0000";
        }

        // Index 0 holds the main skill; slot keys map directly to the indexes after it, so key 2
        // draws into heroSkill[2].
        heroSkill[0].spriteName = data.GetSkillPro().tImg;
        foreach (var item in data.mHeroSkillDataManager.mHeroSkillDataList)
        {
            if (item.Value.mSkillPro != null)
            {
                Debuger.Log("item.Value.mSkillPro.tImg " + item.Value.mSkillPro.tImg);
                heroSkill[item.Key].spriteName = item.Value.mSkillPro.tImg;
            }
        }        
    }
    void OnClick()
    {
        heroSkillManager.heroSkill_Confirm.gameObject.SetActive(true);
        heroSkillManager.heroSkill_Confirm.Init(heroData);
    }

}
