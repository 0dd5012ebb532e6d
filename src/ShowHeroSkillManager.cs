/*
 * Shows a popup with a hero's portrait, quality, star row, stats and skill at a given star level.
 * Init(HeroPro, starLv) loads the textures with the same keys as the hero card, clones one star
 * per level under the grid, asks the HeroPro for the stat block at that level, and writes each
 * value into its label. It then plays the hero's voice line through AudioManager. Clicking the
 * gray backdrop closes the popup through PopViewManager.
 */
using UnityEngine;


public class ShowHeroSkillManager : MonoBehaviour
{

    public GameObject grayBagd;
    public UITexture heroTex;
    public UITexture heroBgd;
    public UITexture heroFrame;
    public UISprite heroArms;
    public UISprite Quality;
    public UILabel heroName;
    public UIGrid grid;
    public GameObject star;

    #region 武将信息及技能介绍
    /// <summary>
    /// 武力资质
    /// </summary>
    public UILabel forcePot;
    /// <summary>
    /// 体魄资质
    /// </summary>
    public UILabel physiquePot;
    /// <summary>
    /// 防御资质
    /// </summary>
    public UILabel DefensePot;
    /// <summary>
    /// 攻击
    /// </summary>
    public UILabel atk;
    /// <summary>
    /// HP
    /// </summary>
    public UILabel hp;
    /// <summary>
    /// 防御
    /// </summary>
    public UILabel defense;
    /// <summary>
    /// 统御
    /// </summary>
    public UILabel rule;
    /// <summary>
    /// 暴击
    /// </summary>
    public UILabel crit;
    /// <summary>
    /// 闪避
    /// </summary>
    public UILabel dodge;
    /// <summary>
    /// 命中
    /// </summary>
    public UILabel accuracy;
    /// <summary>
    /// 出手
    /// </summary>
    public UILabel atkSpeed;
    /// <summary>
    /// 技暴
    /// </summary>
    public UILabel skillCrit;
    /// <summary>
    /// 格挡
    /// </summary>
    public UILabel block;
    /// <summary>
    /// 减伤
    /// </summary>
    public UILabel reduceInjuries;
    /// <summary>
    /// 反弹
    /// </summary>
    public UILabel rebound;
    /// <summary>
    /// 技能图标
    /// </summary>
    public UISprite skillImg;
    /// <summary>
    /// 技能名
    /// </summary>
    public UILabel skillName;
    /// <summary>
    /// 技能描述
    /// </summary>
    public UILabel skillCaption;
    #endregion
    HeroPro mHeroPro;
    int mStarLv;
    // Use this for initialization
    void Start()
    {
        // The full-screen gray backdrop works as the close button.
        UIEventListener.Get(grayBagd).onClick = GetClose;
    }
    public void Init(HeroPro heroPro, int starLv)
    {
        mHeroPro = heroPro;
        mStarLv = starLv;
        heroTex.mainTexture = Resources.Load("HeroTex/" + heroPro.tImgName) as Texture;
        // The background and frame keys are the colour enum number padded to two digits, with
        // "gai" in front for the frame.
        heroBgd.mainTexture = Resources.Load("HeroTex/" + ((int)heroPro.GetCommonColor().tCommonColorTypeEnum).ToString("00")) as Texture;
        heroFrame.mainTexture = Resources.Load("HeroTex/gai" + ((int)heroPro.GetCommonColor().tCommonColorTypeEnum).ToString("00")) as Texture;
        heroArms.spriteName = heroPro.RankerTypeName;
        heroName.text = heroPro.tName;
        // The quality sprite comes from the hero's name data, not from its colour.
        Quality.spriteName = heroPro.mHeroNamePro.heroLvShowImg;
        // No list of stars is kept: each call clones starLv new stars under the grid and leaves
        // any existing children as they are, e.g. starLv 3 adds three children.
        for (int i = 0; i < mStarLv; i++)
        {
            GameObject go = Instantiate(star) as GameObject;
            go.transform.parent = grid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = star.transform.localScale;
        }
        grid.GetComponent<UIGrid>().repositionNow = true;

        #region 武将信息及技能介绍
        // Every stat below comes from this one block, so the star level given to Init decides all
        // values shown.
        AdditionData tempAdd = mHeroPro.GetAdditionData( mStarLv);
        // Each label is a localized prefix followed by the raw value; the three growth values are
        // shown first.
        forcePot.text = LabelDescManager.GetStr("ShowHeroSkillManager_AtkUp") + tempAdd.atkGrowUp;
        physiquePot.text = LabelDescManager.GetStr("ShowHeroSkillManager_HpUp") + tempAdd.hpGrowUp;
        DefensePot.text = LabelDescManager.GetStr("ShowHeroSkillManager_DefenceUp") + tempAdd.defendGrowUp;
        atk.text = LabelDescManager.GetStr("ShowHeroSkillManager_Atk") + tempAdd.atk;
        hp.text = LabelDescManager.GetStr("ShowHeroSkillManager_HP") + tempAdd.hp;
        defense.text = LabelDescManager.GetStr("ShowHeroSkillManager_Defence") + tempAdd.defend;
        rule.text = LabelDescManager.GetStr("ShowHeroSkillManager_Leader") + tempAdd.leader;
        // Rate fields get a "%" suffix, e.g. a critRate of 15 is shown as the crit prefix followed
        // by "15%".
        crit.text = LabelDescManager.GetStr("ShowHeroSkillManager_Crit") + tempAdd.critRate + "%";
        dodge.text = LabelDescManager.GetStr("ShowHeroSkillManager_Dodge") + tempAdd.avoidRate + "%";
        accuracy.text = LabelDescManager.GetStr("ShowHeroSkillManager_HitRate") + tempAdd.hitRate + "%";
        atkSpeed.text = LabelDescManager.GetStr("ShowHeroSkillManager_Speed") + tempAdd.atkSort + "%";
        skillCrit.text = LabelDescManager.GetStr("ShowHeroSkillManager_SkillCrit") + tempAdd.skillCritRate + "%";
        block.text = LabelDescManager.GetStr("ShowHeroSkillManager_Block") + tempAdd.blockRateRate + "%";
        // minHurt is shown without "%", while the rebound rate on the next line has it.
        reduceInjuries.text = LabelDescManager.GetStr("ShowHeroSkillManager_MiniHurt") + tempAdd.minHurt;
        rebound.text = LabelDescManager.GetStr("ShowHeroSkillManager_TurnAtk") + tempAdd.turnAtkRate + "%";

        // The skill icon, name and description all come from the hero's mSkillPro.
        skillImg.spriteName = mHeroPro.mSkillPro.tImg;
        skillName.text = mHeroPro.mSkillPro.tSkillName;
        skillCaption.text = mHeroPro.mSkillPro.tDesc;
        // The hero's voice plays on every Init, after all labels are filled.
        AudioManager.Instance.HeroSpeak(mHeroPro);

        #endregion
    }

    private void GetClose(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
