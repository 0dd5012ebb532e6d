/*
 * Confirmation dialog for giving the chosen skill to a candidate hero. Init shows the hero and the
 * skill picked in HeroSkillManager, and Yes forwards the hero to ChangeSkill before hiding.
 */
using UnityEngine;

public class HeroSkill_Confirm : MonoBehaviour
{
    public UILabel title;
    public HeroSkill_heroPosition heroSkill_heroPosition;
    public UISprite skillPic;
    public UIButton yesBtn;
    public UIButton closeBtn;
    public HeroSkillManager heroSkillManager;
    HeroData heroData;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(yesBtn.gameObject).onClick = Confirm;
        UIEventListener.Get(closeBtn.gameObject).onClick = Close;
    }

    void Close(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    void Confirm(GameObject go)
    {
        heroSkillManager.ChangeSkill(heroData);
        this.gameObject.SetActive(false);
    }



    public void Init(HeroData data)
    {
        heroData = data;
        title.text = string.Format(LabelDescManager.GetStr("HeroSkill_Confirm_Init_title"), data.tLv, data.heroPro.tName);
        heroSkill_heroPosition.Init(data);
        // Reads the manager's skillOfferShowData, so SelectHero must have run before this.
        skillPic.spriteName = heroSkillManager.skillOfferShowData.mSkillPro.tImg;
    }





}
