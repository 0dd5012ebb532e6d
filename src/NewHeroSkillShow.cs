using UnityEngine;

/// <summary>
/// Skill list of the hero screen: the hero's own skill and its three extra skill slots (skill,
/// or what opens a locked slot). The change button opens the slot picker; a lineup of another
/// player is shown without it.
/// </summary>
public class NewHeroSkillShow : MonoBehaviour
{
    public UISprite mainSkillSprite;
    public UILabel mainSkillName;
    public UILabel mainSkillDesc;
    public UISprite[] slotSprites;
    public UILabel[] slotLabels;
    public GameObject changeBtn;

    private HeroData heroData;

    void Start()
    {
        UIEventListener.Get(changeBtn).onClick = ShowSkillChange;
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    public void Init(HeroData heroData, bool isArenaShow = false)
    {
        this.heroData = heroData;
        SkillPro mainSkill = heroData.GetSkillPro();
        mainSkillSprite.spriteName = mainSkill.tImg;
        mainSkillName.text = mainSkill.tSkillName;
        mainSkillDesc.text = mainSkill.tDesc;
        foreach (HeroSkillData slot in heroData.mHeroSkillDataManager.mHeroSkillDataList.Values)
        {
            ShowSlot(slotSprites[slot.mSlotSeatId - 1], slotLabels[slot.mSlotSeatId - 1], slot);
        }
        changeBtn.SetActive(!isArenaShow);
    }

    /// <summary>
    /// A slot shows its skill; an open empty slot the "0000" frame, a locked one "suo" and what
    /// opens it.
    /// </summary>
    public static void ShowSlot(UISprite sprite, UILabel label, HeroSkillData slot)
    {
        if (slot.mSkillPro != null)
        {
            sprite.spriteName = slot.mSkillPro.tImg;
            label.text = slot.mSkillPro.tSkillName + " " + slot.GetRateStr();
        }
        else if (slot.IsOpen())
        {
            sprite.spriteName = "0000";
            label.text = string.Empty;
        }
        else
        {
            sprite.spriteName = "suo";
            label.text = slot.GetOpenConditionStr();
        }
    }

    void ShowSkillChange(GameObject sender)
    {
        HeroShowManger.instance.ShowSkillChange();
    }

    void OnReceive(Opcodes opCode)
    {
        if (opCode == Opcodes.SKILL_CHANGE && heroData != null)
        {
            Init(heroData, !changeBtn.activeSelf);
        }
    }
}
