using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Giver list of the skill change (Lobby/NewSkillSelectHero): for one skill slot, every hero that
/// can give its skill to it (outside the lineup, of at least the hero's colour), with the skill and
/// the chain rate. Choosing one asks for confirmation and sends SKILL_CHANGE; the panel closes on
/// the reply.
/// </summary>
public class NewHeroSkill_selectSkill : MonoBehaviour
{
    public UIGrid grid;
    public GameObject heroPrefab;
    public GameObject closeBtn;

    private HeroSkillData slot;
    private List<HeroData> offerHeroList = new List<HeroData>();
    private HeroData selectedHero;
    private bool isWaitChange = false;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// One row per giving hero, named after its index and labelled "name Lv skill rate".
    /// </summary>
    public void Init(HeroSkillData slot)
    {
        this.slot = slot;
        foreach (Transform child in grid.transform)
        {
            Destroy(child.gameObject);
        }
        offerHeroList.Clear();
        HeroSkillDataManager manager = slot.mHeroData.mHeroSkillDataManager;
        foreach (SkillOfferShowData offer in manager.GetSkillOfferShowData(slot.mSlotSeatId))
        {
            offerHeroList.AddRange(manager.GetHeroSkillOfferList(offer.mSkillPro));
        }
        for (int i = 0; i < offerHeroList.Count; i++)
        {
            HeroData hero = offerHeroList[i];
            GameObject go = NGUITools.AddChild(grid.gameObject, heroPrefab);
            go.name = i.ToString("000");
            go.GetComponent<UILabel>().text = hero.heroPro.tName + " Lv" + hero.tLv + " " + hero.GetSkillPro().tSkillName + " " + HeroSkillDataManager.GetRateStr(slot.GetRate(hero));
            UIEventListener.Get(go).onClick = OnHeroClick;
        }
        grid.repositionNow = true;
    }

    void OnHeroClick(GameObject sender)
    {
        selectedHero = offerHeroList[int.Parse(sender.name)];
        if (selectedHero.tInHeroId != 0)
        {
            PopViewManager.CreateChildPopPanel("Lobby/EnsureReplaceSkill", transform).GetComponent<EnsureReplaceSkill>().Init(slot, selectedHero);
            return;
        }
        GlobalModule.Instance.ShowTips(selectedHero.heroPro.tName + " " + selectedHero.GetSkillPro().tSkillName, ChangeSkill);
    }

    void ChangeSkill()
    {
        isWaitChange = true;
        Singleton<SendPacket>.Instance.SKILL_CHANGE(slot.mHeroData.tHeroId, slot.mSlotSeatId, selectedHero.tHeroId);
    }

    void Close(GameObject sender)
    {
        gameObject.SetActive(false);
    }

    void OnReceive(Opcodes opCode)
    {
        if (opCode == Opcodes.SKILL_CHANGE && isWaitChange)
        {
            isWaitChange = false;
            gameObject.SetActive(false);
        }
    }
}
