/*
 * Entry in the skill offer grid. Init shows one offered skill with its per-slot icons and rate
 * texts, and a click hands that offer to HeroSkillManager.SelectHero.
 */
using UnityEngine;

public class HeroSkill_skillPosition : MonoBehaviour
{
    public SkillOfferShowData skillOfferShowData;
    public UILabel Skillname;
    public UISprite skillPic;
    public UISprite[] smallPic;
    public UILabel[] skillText;
    public HeroSkillManager heroSkillManager;
    public UISprite arrow;
    public void Init(SkillOfferShowData data)
    {
        skillOfferShowData = data;
        skillPic.spriteName = data.mSkillPro.tImg;
        Skillname.text = data.mSkillPro.tSkillName;
        // Icons and texts are cleared first so unused positions stay blank; null elements in
        // skillText are skipped.
        foreach (UISprite item in smallPic)
        {
            item.spriteName = string.Empty;
        }
        foreach (UILabel item2 in skillText)
        {
            if (item2 != null)
            {
                item2.text = string.Empty;
            }
        }
        InitSkill(data);
    }


    void OnClick()
    {
        heroSkillManager.SelectHero(skillOfferShowData);
    }

    void InitSkill(SkillOfferShowData data)
    {
        // With exactly two slot entries the arrow is hidden. Entries are drawn by index, so
        // smallPic needs at least as many elements as the list has.
        if (data.mSkillOfferSlotShowData.Count == 2)
        {
            arrow.enabled = false;
        }
        for (int i = 0; i < data.mSkillOfferSlotShowData.Count; i++)
        {
            if (data.mSkillOfferSlotShowData[i] != null)
            {
                smallPic[i].spriteName = data.mSkillOfferSlotShowData[i].mSkillPro.tImg;
                if (skillText[i] != null)
                {
                    skillText[i].text = data.mSkillOfferSlotShowData[i].mRateStr;
                }
            }
        }
    }
}
