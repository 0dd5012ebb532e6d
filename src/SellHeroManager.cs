/*
 * Popup for selling a hero. Init shows the hero, its skills and what the sale returns in chips and
 * evolution items, and confirming sends HERO_SEND. When that reply arrives while the popup is
 * enabled, this popup and the hero view close, and the hero selection list is rebuilt and shown.
 */
using UnityEngine;

public class SellHeroManager : MonoBehaviour
{
    //当前英雄数据
    public HeroData heroData;
    public UISprite heroHead;
    public UISprite heroKind;
    public UILabel heroName;
    public UISprite[] heroSkillPic;
    public UILabel[] heroSkillText;
    public UIButton confirmBtn;
    public UISprite back;
    public UISprite chipPic;
    public UILabel chipName;
    public UILabel chipNum;
    public UILabel EvolutionaryCount;
    void Start()
    {
        UIEventListener.Get(back.gameObject).onClick = Close;
        UIEventListener.Get(confirmBtn.gameObject).onClick = SellHero;
    }

    void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio(1015);
        PopViewManager.ClosePopPanel(this.gameObject);
    }
    public void Init(HeroData data)
    {
        //初始化英雄数据
        heroData = data;
        //英雄图片
        KitBagAtlasManager.Instance.SetSprite(heroHead, data.heroPro.tImgName);
        //英雄品质显示图片
        heroKind.spriteName = data.heroPro.tColorTypeImg;
        //战将名字和等级
        heroName.text = "LV" + data.tLv + " " + data.heroPro.tName;
        // Heroes without chip data get a blank chip icon and name.
        if (data.heroPro.mHeroNamePro.mChipPro != null)
        {
            KitBagAtlasManager.Instance.SetSprite(chipPic, data.heroPro.mHeroNamePro.mChipPro.GetImg());
            chipPic.spriteName = data.heroPro.mHeroNamePro.mChipPro.GetImg();
            chipName.text = data.heroPro.mHeroNamePro.mChipPro.GetName();
        }
        else
        {
            chipPic.spriteName = string.Empty;
            chipName.text = string.Empty;
        }
        // Both counts come from heroPro; the chip reward also depends on the hero's officer-star
        // data.
        EvolutionaryCount.text = "X" + data.heroPro.GetBackTurnDanNum();
        chipNum.text = "X" + data.heroPro.GetSaleRewardChip(data.mOfficerStarPro);
        InitSkill(data);
    }

    void InitSkill(HeroData data)
    {
        // Index 0 is the main skill and slot keys index the rest directly, so the arrays need one
        // more element than the highest key. Empty slots get the placeholder sprite and no name.
        SkillPro MainSkill = data.GetSkillPro();
        heroSkillPic[0].spriteName = MainSkill.tImg;
        heroSkillText[0].text = MainSkill.tSkillName;
        Debuger.Log("mainSkill.tSkillName" + MainSkill.tSkillName);
        foreach (var item in data.mHeroSkillDataManager.mHeroSkillDataList)
        {
            if (item.Value.mSkillPro != null)
            {
                heroSkillPic[item.Key].spriteName = item.Value.mSkillPro.tImg;
                heroSkillText[item.Key].text = item.Value.mSkillPro.tSkillName;
            }
            else
            {
                heroSkillPic[item.Key].spriteName = "0000";
                heroSkillText[item.Key].text = string.Empty;
            }
        }
    }
    void SellHero(GameObject go)
    {
        SendPacket.Instance.HERO_SEND(heroData.GetId());
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            // Closes its own popup before the hero view, then re-initialises the selection list
            // before opening it.
            case Opcodes.HERO_SEND:
                PopViewManager.ClosePopPanel(this.gameObject);
                PopViewManager.ClosePopPanel(HeroShowManger.instance.gameObject);
                SelectHeroManager.instance.Init();
                SelectHeroManager.instance.Open();
                SelectHeroManager.instance.gameObject.SetActive(true);
                break;
        }
    }
}
