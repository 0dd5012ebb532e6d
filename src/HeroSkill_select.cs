/*
 * Selector for one skill slot of the current hero. Init picks one of three displays: a filled slot
 * with a replacement chance, an open empty slot, or a locked slot. A click opens the right panel
 * and starts the selection flow in HeroSkillManager.
 */
using UnityEngine;

public class HeroSkill_select : MonoBehaviour
{

    public UISprite skillPic;
    public UILabel skillSort;
    public UILabel skillDesc;
    public UILabel nameText;
    public HeroSkillManager heroSkillManager;
    public UILabel gailv;
    /// <summary>
    /// 技能数据对象
    /// </summary>
    private HeroSkillData heroSkillData;

    public void Init(HeroSkillData data, HeroData hero, int id)
    {
        heroSkillData = data;
        skillSort.text = LabelDescManager.GetStr("HeroSkill_select_Init_skillSort") + data.mSlotSeatId;

        if (data.mSkillPro != null)
        {
            heroSkillData = data;
            skillPic.spriteName = data.mSkillPro.tImg;
            nameText.text = data.mSkillPro.tSkillName;
            skillDesc.text = data.mSkillPro.tDesc;

            // Slot 1 compares against the hero's main skill, and other slots against the skill at
            // id - 1, so slot 3 compares with entry 2. The rate is divided by 10 before the
            // percent sign is added, so a rate of 750 shows as 75%.
            if (data.mSlotSeatId == 1)
            {
                gailv.text = LabelDescManager.GetStr("HeroSkill_select_Init_gailv") + HeroSkillDataManager.GetSkillRate(hero.GetSkillPro(), data.mSkillPro) / 10 + "%";
            }
            else
            {
                gailv.text = LabelDescManager.GetStr("HeroSkill_select_Init_gailv") + HeroSkillDataManager.GetSkillRate(hero.mHeroSkillDataManager.mHeroSkillDataList[id - 1].mSkillPro, data.mSkillPro) / 10 + "%";
            }
        }
        else
        {
            if (data.IsOpen())
            {
                skillPic.spriteName = "0000";
                skillDesc.text = LabelDescManager.GetStr("HeroSkill_select_skillDesc1");
                nameText.text = LabelDescManager.GetStr("HeroSkill_select_nameText1");
                gailv.text = string.Empty;
            }
            else
            {
                // The "suo" sprite marks this display, and OnClick checks for it to ignore clicks.
                // Slot numbers other than 1 to 3 leave nameText unchanged.
                skillPic.spriteName = "suo";
                skillDesc.text = LabelDescManager.GetStr("HeroSkill_select_skillDesc2");
                gailv.text = string.Empty;
                switch (data.mSlotSeatId)
                {
                    case 1:
                        nameText.text = LabelDescManager.GetStr("HeroSkill_select_lanka");
                        break;
                    case 2:
                        nameText.text = LabelDescManager.GetStr("HeroSkill_select_jinka");
                        break;
                    case 3:
                        nameText.text = LabelDescManager.GetStr("HeroSkill_select_meiyou");
                        break;
                }

            }
        }
    }

    void OnClick()
    {
        if (skillPic.spriteName == "suo")
            return;
        // The right panel opens even for an unopened slot, but the flow stops there unless IsOpen
        // is true.
        heroSkillManager.Right.SetActive(true);
        if (heroSkillData.IsOpen() == false) return;
        heroSkillManager.ShowStep1(heroSkillData.mSkillPro);
        if (heroSkillData == null)
        {
            Debuger.Log("empty");
            return;
        }
        heroSkillManager.InitSkillList(heroSkillData.mSlotSeatId);

    }
}
