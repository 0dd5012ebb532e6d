/*
 * Drives the hero skill panel as a two-step flow. Init shows the main skill and fills the slot
 * selectors; clicking a slot calls ShowStep1 and InitSkillList, which builds skill entries in
 * grid1. Clicking an entry calls SelectHero, which records skillOfferShowData, shows step 2 and
 * builds candidate heroes in grid2. The confirm dialog then calls ChangeSkill, and a SKILL_CHANGE
 * packet arriving while the panel is enabled rebuilds the views through ChangeSuccess. heroData
 * and skillOfferShowData are the shared state that the later steps read.
 */
using UnityEngine;
using System.Collections.Generic;
public class HeroSkillManager : MonoBehaviour
{
    public GameObject CloseBtn;
    public HeroData heroData;
    public HeroSkill_select[] heroSkill; //初始化选择框
    public UISprite mainSkillPic;
    public UILabel mainSkillName;
    public UILabel mainSkillDesc;
    public UIToggle toggle1;
    public UIToggle toggle2;
    public UISprite toggle1Back;
    public UISprite toggle2Back;
    public UISprite SkillShowPic;
    public UILabel SkillShowText;
    public UILabel SkillName;
    public GameObject Skillprefab;
    public GameObject heroPrefab;
    public GameObject grid1;//技能框
    public GameObject grid2;//武将框
    public SkillOfferShowData skillOfferShowData;
    public HeroSkill_Confirm heroSkill_Confirm;
    public GameObject Right;
    /// <summary>
    /// Both toggles start hidden and the preview stays blank until a slot is chosen.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = Close;
        toggle1.gameObject.SetActive(false);
        SkillShowPic.spriteName = string.Empty;
        SkillShowText.text = string.Empty;
        SkillName.text = string.Empty;
        toggle2.gameObject.SetActive(false);
    }


    void Close(GameObject go)
    {
		AudioManager.Instance.PlayAudio (1015);
        Right.SetActive(false);
    }
    public void Init(HeroData data)
    {
        heroData = data;
        mainSkillPic.spriteName = data.GetSkillPro().tImg;
        mainSkillName.text = data.GetSkillPro().tSkillName;
        mainSkillDesc.text = data.GetSkillPro().tDesc;
        InitSkill(data);

    }

    /// <summary>
    /// Entry keys are used as 1-based indexes, so key 1 fills heroSkill[0]; a key larger than the
    /// array length throws.
    /// </summary>
    public void InitSkill(HeroData data)
    {
        foreach (var item in data.mHeroSkillDataManager.mHeroSkillDataList)
        {
            heroSkill[item.Key - 1].Init(item.Value, data, item.Key);
        }

    }

    /// <summary>
    /// 显示当前技能
    /// </summary>
    /// <param name="data"></param>
    public void ShowStep1(SkillPro data)
    {
        toggle1.gameObject.SetActive(true);
        // A null skill means an empty slot: step 1 is still selected with the placeholder sprite,
        // the preview is blanked, and toggle2 is left as it was.
        if (data == null)
        {
            toggle1.value = true;
            toggle1Back.spriteName = "0000";
            SkillShowPic.spriteName = string.Empty;
            SkillShowText.text = string.Empty;
            SkillName.text = string.Empty;
            return;
        }
        toggle1.value = true;
        // Hiding toggle2 removes any earlier step-2 choice from view when a filled slot is shown
        // again.
        toggle2.gameObject.SetActive(false);
        toggle1Back.spriteName = data.tImg;
        SkillShowPic.spriteName = data.tImg;
        SkillShowText.text = data.tDesc;
        SkillName.text = data.tSkillName;

    }
    /// <summary>
    /// 选择技能后显示
    /// </summary>
    /// <param name="data"></param>
    public void ShowStep2(SkillPro data)
    {
        toggle2.gameObject.SetActive(true);
        toggle2.value = true;
        toggle2Back.spriteName = data.tImg;
        SkillShowPic.spriteName = data.tImg;
        SkillShowText.text = data.tDesc;
        SkillName.text = data.tSkillName;
    }

    /// <summary>
    /// 根据位置改变初始化列表
    /// </summary>
    /// <param name="id"></param>
    public void InitSkillList(int id)
    {
        Debuger.Log("id=" + id);
        // Previous entries are destroyed before rebuilding, so with an empty list the grid stays
        // empty and a message replaces the preview text.
        List<SkillOfferShowData> list = heroData.mHeroSkillDataManager.GetSkillOfferShowData(id);
        Debuger.Log("list.Count  " + list.Count);
        foreach (Transform child in grid1.transform)
        {
            Destroy(child.gameObject);
        }
        if (list.Count == 0)
        {
            SkillShowText.text = LabelDescManager.GetStr("HeroSkillManager_InitSkillList_SkillShowText");
            return;
        }
        foreach (SkillOfferShowData data in list)
        {
            GameObject go1 = NGUITools.AddChild(grid1, Skillprefab);
            HeroSkill_skillPosition hsd_hp = go1.GetComponent<HeroSkill_skillPosition>();
            hsd_hp.Init(data);
            // Entries need this back-reference so their OnClick can call SelectHero.
            hsd_hp.heroSkillManager = this;

        }
        // Asks UIGrid to lay out the newly added children.
        grid1.GetComponent<UIGrid>().repositionNow = true;
    }


    /// <summary>
    /// 初始化武将列表
    /// </summary>
    /// <param name="skillData"></param>
    public void SelectHero(SkillOfferShowData skillData)
    {
        // Stored for ChangeSkill, ChangeSuccess and HeroSkill_Confirm, which later read its slot
        // and skill.
        skillOfferShowData = skillData;
        SkillPro skillPro = skillData.mSkillPro;
        Debuger.Log(skillPro.tId);
        ShowStep2(skillPro);
        List<HeroData> list = heroData.mHeroSkillDataManager.GetHeroSkillOfferList(skillPro);
        Debuger.Log("list.count" + list.Count);
        foreach (Transform child in grid2.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (HeroData data in list)
        {
            GameObject go1 = NGUITools.AddChild(grid2, heroPrefab);
            HeroSkill_heroPosition hsd_hp = go1.GetComponent<HeroSkill_heroPosition>();
            hsd_hp.Init(data);
            hsd_hp.heroSkillManager = this;
        }
        grid2.GetComponent<UIGrid>().repositionNow = true;

    }

    public void ChangeSkill(HeroData data)
    {
        // Uses the slot recorded by the last SelectHero call; data is the hero chosen in the
        // confirm dialog.
        SendPacket.Instance.SKILL_CHANGE(heroData.tHeroId, skillOfferShowData.mSlotSeatId, data.tHeroId);
    }



    /// <summary>
    /// Subscribes only while enabled, so packets arriving while the panel is hidden are not handled
    /// and the handler is not left registered.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }


    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.SKILL_CHANGE:
                ChangeSuccess();
                break;
            // Only the slot selectors are refreshed here, not the main-skill header.
            case Opcodes.HERO_TURN://进化之后，主技能可能发生改变
                Debuger.LogError("进化了");
                InitSkill(heroData);
                break;
        }
    }


    /// <summary>
    /// Order matters here. Init refreshes the header and slots from the updated hero, and the stale
    /// hero list is cleared. The same slot's offer list and step-1 preview are then rebuilt, and
    /// finally the hero selection list is re-initialised.
    /// </summary>
    void ChangeSuccess()
    {
        Debuger.Log("skill Change");
        Init(heroData);
        foreach (Transform child in grid2.transform)
        {
            Destroy(child.gameObject);
        }
        InitSkillList(skillOfferShowData.mSlotSeatId);
        ShowStep1(skillOfferShowData.mSkillPro);
        SelectHeroManager.instance.Init();
    }





}
