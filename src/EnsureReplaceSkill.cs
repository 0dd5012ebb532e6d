/*
 * Confirmation popup for moving a skill onto another hero. Init fills the two skill slots and the
 * description. Confirming sends the change request, closes the popup's parent panel and shows the
 * skill-change view.
 */
using UnityEngine;

public class EnsureReplaceSkill : MonoBehaviour
{
    public UILabel descLabel;
    public GameObject ensureBtn;
    public SkillElem[] skillEliemList;
    private HeroSkillData mHeroSkillData;
    private HeroData mHeroData;
    public GameObject closeBtn;
    void Start()
    {
        UIEventListener.Get(ensureBtn).onClick += EnsureReplace;
        UIEventListener.Get(closeBtn).onClick += Close;
    }
    /// <summary>
    /// Must run before the confirm button is clicked, because EnsureReplace reads both stored
    /// references. Slot 0 shows the incoming skill and slot 1 the target hero's main skill.
    /// </summary>
    public void Init(HeroSkillData skillData, HeroData target)
    {
        mHeroData = target;
        mHeroSkillData = skillData;
        skillEliemList[0].Init(skillData.mSkillPro);
        skillEliemList[1].Init(target.GetSkillPro());
        string desc = string.Format(LabelDescManager.GetStr("EnsureReplaceHeroSKill_Desc"), 50);
        descLabel.text = desc;
    }

    void EnsureReplace(GameObject sender)
    {
        SendPacket.Instance.SKILL_CHANGE_BY_HEROID(mHeroSkillData.mHeroData.tHeroId , mHeroSkillData.mSlotSeatId, mHeroData.tHeroId);
        PopViewManager.ClosePopPanel(gameObject.transform.parent.gameObject);
        HeroShowManger.instance.heroSkillChangeShow.gameObject.SetActive(true);
    }

    void Close(GameObject sender)
    {
        gameObject.SetActive(false);
    }
}
