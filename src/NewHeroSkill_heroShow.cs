using UnityEngine;

/// <summary>
/// Slot picker of the skill change (Lobby/NewSkillChange): the hero's three extra skill slots; a
/// slot that can take a skill opens the list of heroes that can give one.
/// </summary>
public class NewHeroSkill_heroShow : MonoBehaviour
{
    public GameObject[] slotBtns;
    public UISprite[] slotSprites;
    public UILabel[] slotLabels;
    public GameObject closeBtn;

    private HeroData heroData;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
        for (int i = 0; i < slotBtns.Length; i++)
        {
            slotBtns[i].name = (i + 1).ToString();
            UIEventListener.Get(slotBtns[i]).onClick = OnSlotClick;
        }
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    public void Init(HeroData heroData)
    {
        this.heroData = heroData;
        foreach (HeroSkillData slot in heroData.mHeroSkillDataManager.mHeroSkillDataList.Values)
        {
            NewHeroSkillShow.ShowSlot(slotSprites[slot.mSlotSeatId - 1], slotLabels[slot.mSlotSeatId - 1], slot);
        }
    }

    /// <summary>
    /// A slot that cannot take a skill yet does nothing; a locked one says what opens it (an open
    /// slot whose slot before it is empty has no such condition).
    /// </summary>
    void OnSlotClick(GameObject sender)
    {
        HeroSkillData slot = heroData.mHeroSkillDataManager.mHeroSkillDataList[int.Parse(sender.name)];
        if (!slot.IsCanChange())
        {
            if (!slot.IsOpen())
            {
                GlobalModule.Instance.ShowTextTips(slot.GetOpenConditionStr());
            }
            return;
        }
        HeroShowManger.instance.ShowSelectSkillHero(slot);
    }

    void Close(GameObject sender)
    {
        gameObject.SetActive(false);
    }

    void OnReceive(Opcodes opCode)
    {
        if (opCode == Opcodes.SKILL_CHANGE && heroData != null)
        {
            Init(heroData);
        }
    }
}
