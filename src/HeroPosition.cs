/*
 * Drives one hero slot of the hero selection screen, filled in one of three ways: from a troop
 * seat by UpdateHero(TroopSeatData), from a hero outside the troop by UpdateHero(HeroData), or as
 * a locked seat by LockHero. Those calls set heroPositionState, isNotUsed, seatData and heroData,
 * which OnClick later reads to open the hero popup or to make SelectHeroManager pick a hero for
 * this seat. Start wires shangZhengBtn to ChangeTroop on SelectHeroManager.instance and the
 * optional fenjieBtn to a decompose request. Owned heroes, seats and bag equipment come from the
 * UserDataManager singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 武将位置阵营
/// </summary>
public class HeroPosition : MonoBehaviour
{
    public UISprite backGroud;
    public UISprite levelBack;
    /// <summary>
    /// 头像
    /// </summary>
    public UISprite heroHead;

    /// <summary>
    /// 等级
    /// </summary>
    public UILabel heroLevel;

    /// <summary>
    /// 名字
    /// </summary>
    public UILabel heroName;

    public UISprite heroKind;
    public UISprite heroRank;
    public delegate void BackClickDelegate(GameObject go);
    /// <summary>
    /// The seat overload of UpdateHero sets On or Empty, and LockHero sets Off; OnClick acts only
    /// on On and Empty, so a locked slot ignores clicks.
    /// </summary>
    public HeroPositionState heroPositionState;

    /// <summary>
    /// 武将装备
    /// </summary>
    public UISprite[] equipments = new UISprite[4];
    /// <summary>
    /// Indexed like equipments, by equipment slot key minus one; SetSpriteFalse hides all of them
    /// before each refresh, and the seat overload shows one only for an empty slot whose type is in
    /// the bag.
    /// </summary>
    public UISprite[] equipmentTips=new UISprite[4];
    /// <summary>
    /// Read only in OnClick's Empty branch, to switch on its wuJiangfuBtn toggle.
    /// </summary>
    public SelectHeroManager parent;
    /// <summary>
    /// True after UpdateHero(HeroData) and false after the seat overload; OnClick uses it to choose
    /// between the seat popup setup and the restricted setup for a hero outside the troop.
    /// </summary>
    public bool isNotUsed = false;
    public UISprite CheckSprite;
    public HeroData heroData;
    /// <summary>
    /// Set only by the seat overload; OnClick passes it to the popup, or hands it to
    /// SelectHeroManager as ChangePosition when the seat is empty.
    /// </summary>
    public TroopSeatData seatData;
    public UIButton shangZhengBtn;
    public GameObject fenjieBtn;
    public UISprite city;
    /// <summary>
    /// Copied to the popup's HeroShowManger only when a seated hero is opened.
    /// </summary>
    public int guanJueId;
    /// <summary>
    /// Shown on an empty seat when at least one owned hero sits in no seat; hidden when the seat
    /// holds a hero.
    /// </summary>
    public GameObject light;
    public UISprite heroStar;
    public UILabel linkSkillTipsLabel;
    public GameObject heroSkillLock;
    void Start()
    {
        UIEventListener.Get(shangZhengBtn.gameObject).onClick = UseThisHero;
        // fenjieBtn is optional on the prefab, so its handler is attached only when it is
        // assigned.
        if (fenjieBtn != null)
        {
            UIEventListener.Get(fenjieBtn).onClick = FenjieThisHero;
        }
    }

    void FenjieThisHero(GameObject go)
    {
        // Decomposing costly heroes (gold colour or better, or star id 3 and up) asks for
        // confirmation first; the rest decompose right away.
        if(heroData.heroPro.mHeroColorPro.tColorType >= HeroColorTypeEnum.HERO_COLOR_GOLD
            ||(heroData.mOfficerStarPro != null && heroData.mOfficerStarPro.tId >= 3))
        {
            string heroName = heroData.heroPro.mHeroColorPro.tColorName;
            // The number shown is the star data's tId, or 0 when the hero has no star data.
            int heroStarNum = heroData.mOfficerStarPro == null ? 0 : heroData.mOfficerStarPro.tId;
            string tip = LabelDescManager.GetStr("HeroPosition_DeCompose_Tips");
            // The format string gets two arguments: the colour name wrapped in the hero's common
            // colour and closed with "[-]", and the star number in its own colour tag.
            // EnsureDecompose is passed as the callback, so the request is sent only from the tip.
            GlobalModule.Instance.ShowTips(string.Format(tip,
                heroData.GetCommonColor().tRGBColor + heroName + "[-]",
                "[D9D919]" + heroStarNum + "[-]"), EnsureDecompose);
        }
        else
        {
            EnsureDecompose();
        }
    }
    void EnsureDecompose()
    {
        // The packet is sent at once, and the reward text below is built from local table data
        // rather than from a reply.
        Singleton<SendPacket>.Instance.HERO_SEND(heroData.GetId());
        // The chip count depends on the star data passed in, so heroes with more stars can yield a
        // different number of chips.
        string str = string.Format(LabelDescManager.GetStr("HeroPosition_FenjieHuode"),
            heroData.heroPro.GetSaleRewardChip(heroData.mOfficerStarPro),
            "[8B00FF]" + heroData.heroPro.mHeroNamePro.mChipPro.GetName());
        int lingbi = heroData.heroPro.GetBackTurnDanNum();
        // A second reward line appears only when GetBackTurnDanNum is positive; its item name
        // comes from a reward built for id 101 of the normal item table with that count.
        if (lingbi > 0)
        {
            str += "\n";
            var item = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_NORMA_ITEM,
                 101,
                 lingbi, true);
            // The first line leaves "[8B00FF]" open before the chip name, so this tag sets the
            // second line back to white.
            str += "[FFFFFF]";
            str += string.Format(LabelDescManager.GetStr("HeroPosition_FenjieHuode"), lingbi, "[8B00FF]" + item.mCard.GetName());
        }
        GlobalModule.Instance.ShowTextTips(str);
    }


    /// <summary>
    /// 使用当前武将
    /// </summary>
    void UseThisHero(GameObject go)
    {
        // ChangeTroop reports success; only then does the manager leave change mode, rebuild its
        // slots with Init and hide NoUseBtn.
        if (SelectHeroManager.instance.ChangeTroop(heroData.tHeroId))
        {
            SelectHeroManager.instance.isChangeHero = false;
            SelectHeroManager.instance.Init();
            SelectHeroManager.instance.NoUseBtn.gameObject.SetActive(false);
        }
        // Runs whether or not the change succeeded, so the view always returns to the
        // dianJiangTaiBtn tab.
        SelectHeroManager.instance.dianJiangTaiBtn.value = true;
    }
    /// <summary>
    /// Coroutine form of UseThisHero that waits one frame before ChangeTroop; on success it only
    /// calls Init, without clearing isChangeHero or hiding NoUseBtn.
    /// </summary>
    IEnumerator UserTheHero(GameObject go)
    {
        yield return null;
        if (SelectHeroManager.instance.ChangeTroop(heroData.tHeroId))
        {
            SelectHeroManager.instance.Init();
        }
        SelectHeroManager.instance.dianJiangTaiBtn.value = true;
    }

    /// <summary>
    /// 更新已下阵Hero
    /// </summary>
    public void UpdateHero(TroopSeatData item)
    {
        seatData = item;
        heroData = item.mHeroData;
        // Cleared so that OnClick treats this slot as a seat and not as a hero outside the troop.
        isNotUsed = false;
        // Tips from the previous refresh are hidden first, because the loop below only ever turns
        // tips on.
        SetSpriteFalse();
        linkSkillTipsLabel.gameObject.SetActive(false);
        heroSkillLock.SetActive(false);
        if (heroData != null)
        {
            heroPositionState = HeroPositionState.On;
            KitBagAtlasManager.Instance.SetSprite(heroHead, heroData.heroPro.tImgName);
            heroLevel.text = heroData.tLv.ToString();
            heroName.text = heroData.GetColorRGB() + heroData.heroPro.tName;
            heroRank.spriteName = heroData.heroPro.RankerTypeName;
            city.spriteName = heroData.heroPro.CountryName;
            string proName = string.Empty;
            heroKind.spriteName = heroData.heroPro.tColorTypeImg;
            heroStar.spriteName = item.mHeroData.StarImg;
            // Each key is cast to int and reduced by one to index the four-element equipments and
            // equipmentTips arrays, so keys must map to 1 through 4; a key of 1 writes
            // equipments[0].
            foreach (var equip in item.mTroopEquipData)
            {
                if (equip.Value.mIsHaveEquip)
                {
                    KitBagAtlasManager.Instance.SetSprite(equipments[(int)equip.Key - 1], equip.Value.mEquipData.mEquipPro.tImg);
                    equipments[(int)equip.Key - 1].spriteName = equip.Value.mEquipData.mEquipPro.tImg;
                }
                else
                {
                    // For an empty slot, the bag is scanned and the slot's tip is shown at the
                    // first equipment whose tType matches the slot's mEquipType; the break stops
                    // after that single match.
                    var equipList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetEquipDataList();
                    foreach (EquipData ed in equipList)
                    {
                        if (ed.mEquipPro.tType == equip.Value.mEquipType)
                        {
                            equipmentTips[(int)equip.Key - 1].gameObject.SetActive(true);
                            break;
                        }
                    }

                    KitBagAtlasManager.Instance.SetSprite(equipments[(int)equip.Key - 1], "empty");
                    equipments[(int)equip.Key - 1].spriteName = "empty";
                }
            }
            light.gameObject.SetActive(false);
        }
        else
        {
            heroLevel.text = string.Empty;
            heroStar.spriteName = String.Empty;
            heroPositionState = HeroPositionState.Empty;

            KitBagAtlasManager.Instance.SetSprite(heroHead, "kong");
            foreach (var item2 in equipments)
            {
                item2.spriteName = "empty";
            }
            heroRank.spriteName = string.Empty;
            levelBack.gameObject.SetActive(false);
            city.spriteName = string.Empty;
            heroKind.spriteName = string.Empty;

            // Collects the heroes sitting in any seat, then turns on light at the first owned hero
            // not among them. For example, with six owned heroes and five seated, one hero is left
            // out and the light turns on.
            var herolist = new List<HeroData>(Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Values);
            var trooplist = new List<HeroData>();
            foreach (var seat in Singleton<UserDataManager>.Instance.troopDataManager.mTroopSeatDataList)
            {
                if (seat.Value.mHeroData != null)
                {
                    trooplist.Add(seat.Value.mHeroData);
                }
            }
            foreach (var hero in herolist)
            {
                if (!trooplist.Contains(hero))
                {
                    light.gameObject.SetActive(true);
                    break;
                }
            }
        }
    }


    /// <summary>
    /// 设置Sprite不显示
    /// </summary>
    void SetSpriteFalse()
    {
        // Null entries are skipped because the arrays start with four empty elements and the
        // inspector may not fill every one.
        foreach (var item in equipmentTips)
        {
            if (item != null)
            {
                item.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// 更新未使用武将
    /// </summary>
    public void UpdateHero(HeroData hd)
    {
        // Unlike the seat overload, this leaves heroPositionState and seatData as they were and
        // marks the slot with isNotUsed.
        heroData = hd;
        isNotUsed = true;
        SetSpriteFalse();

        foreach (var item2 in equipments)
        {
            item2.spriteName = string.Empty;
        }

        // linkSkillTipsLabel is optional, and heroSkillLock is only touched together with it.
        if (linkSkillTipsLabel != null)
        {
            linkSkillTipsLabel.gameObject.SetActive(false);
            heroSkillLock.SetActive(false);
        }

        if (heroData != null)
        {
            KitBagAtlasManager.Instance.SetSprite(heroHead, heroData.heroPro.tImgName);
            heroLevel.text = heroData.tLv.ToString();
            heroName.text = heroData.GetColorRGB() + heroData.heroPro.tName;
            heroRank.spriteName = heroData.heroPro.RankerTypeName;
            string proName = string.Empty;
            heroKind.spriteName = string.Empty;
            heroStar.spriteName = hd.StarImg;

            city.spriteName = heroData.heroPro.CountryName;
            heroKind.spriteName = heroData.heroPro.tColorTypeImg;
            #region  设置技能状态
            // A non-zero tInHeroId is looked up in heroDataList; if found, the lock and a tip
            // naming that hero are shown, otherwise an error is logged and both stay hidden.
            if (heroData.tInHeroId != 0)
            {
                if (Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.ContainsKey(heroData.tInHeroId))
                {
                    if (linkSkillTipsLabel != null)
                    {
                        linkSkillTipsLabel.gameObject.SetActive(true);
                        heroSkillLock.SetActive(true);
                    }
                    HeroData inHero = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroData.tInHeroId];
                    if (linkSkillTipsLabel != null)
                    {
                        linkSkillTipsLabel.text = string.Format(LabelDescManager.GetStr("HeroPosition_SkillLinkPosTips"), inHero.GetName());
                    }
                }
                else
                {
                    Debuger.LogError("HeroId not found ,id " + heroData.tInHeroId);
                }
            }
            #endregion
        }
        else
        {
            heroStar.spriteName = string.Empty;
            KitBagAtlasManager.Instance.SetSprite(heroHead, "kong");
        }

        // In isFenjie mode, fenjieBtn is shown only for a present hero whose tInHeroId is 0 and
        // hidden in every other case. Outside that mode, shangZhengBtn is only ever switched on
        // here: it needs isChangeHero, a hero and a tInHeroId of 0.
        if (SelectHeroManager.instance.isFenjie)
        {
            if (fenjieBtn != null && heroData != null && heroData.tInHeroId == 0)
            { fenjieBtn.SetActive(true); }
            else if (fenjieBtn != null)
            {
                fenjieBtn.SetActive(false);
            }
        }
        else
        {
            if (SelectHeroManager.instance.isChangeHero && heroData != null && heroData.tInHeroId == 0)
            {
                shangZhengBtn.gameObject.SetActive(true);
            }
        }
    }

    public void LockHero()
    {
        heroStar.spriteName = string.Empty;
        // Seat objects are expected to be named "zb" followed by a number, such as "zb3"; that
        // number is the seat index sent to GetTroopOpenLv. int.Parse throws if the rest of the
        // name is not numeric.
        string heroPositionName = gameObject.name;
        SetSpriteFalse();

        if (linkSkillTipsLabel != null)
        {
            linkSkillTipsLabel.gameObject.SetActive(false);
            heroSkillLock.SetActive(false);
        }

        if (heroPositionName.StartsWith("zb"))
        {
            int troopIndex = int.Parse(heroPositionName.Substring(2));
            int openLvl = Singleton<UserDataManager>.Instance.downLoadDataManager.GetTroopOpenLv(troopIndex);
            heroName.text = string.Format(LabelDescManager.GetStr("HeroPosition_LockOpen"), openLvl);
        }

        heroPositionState = HeroPositionState.Off;
        KitBagAtlasManager.Instance.SetSprite(heroHead, "suo");

        foreach (var item2 in equipments)
        {
            item2.spriteName = string.Empty;
        }

        heroRank.spriteName = string.Empty;
        levelBack.gameObject.SetActive(false);
        city.spriteName = string.Empty;
        heroKind.spriteName = string.Empty;
    }

    /// <summary>
    /// 武将位置事件
    /// </summary>
    void OnClick()
    {
        // Only On and Empty are handled; a locked slot (Off) does nothing on click.
        if (heroPositionState == HeroPositionState.On)
        {
            UIPlayTween tween = SelectHeroManager.instance.GetComponent<UIPlayTween>();
            // Plays the manager's tween in reverse before the hero popup is created.
            tween.Play(false);

            GameObject show = PopViewManager.CreatePopPanel("Lobby/HeroPop");
            SelectHeroManager.instance.heroShowManager = show.GetComponent<HeroShowManger>();
            // A seated hero gets the full popup from seatData and guanJueId, with its bag grid
            // repositioned. A hero outside the troop gets heroData only, with the kit bag and rune
            // buttons disabled and IsUsedHero(false).
            if (!isNotUsed)
            {
                HeroShowManger hsm = show.GetComponent<HeroShowManger>();
                hsm.guanJueId = guanJueId;
                hsm.UpdateHero(seatData);
                UIGrid bagSe = hsm.Bag.GetComponent<UIGrid>();
                bagSe.Reposition();
            }
            else
            {
                HeroShowManger hsm = show.GetComponent<HeroShowManger>();
                hsm.UpdateHero(heroData);
                hsm.KitBagBtn.GetComponent<UIButton>().isEnabled = false;
                hsm.IsUsedHero(false);
                hsm.checkRunesBtn.GetComponent<UIButton>().isEnabled = false;
            }
        }
        else if (heroPositionState == HeroPositionState.Empty)
        {
            Debuger.Log("kong");
            // Switches the manager into choosing a hero for this seat; ChangePosition records
            // which seat a later ChangeTroop should fill.
            SelectHeroManager.instance.fenjieToggle.value = false;
            parent.wuJiangfuBtn.value = true;
            SelectHeroManager.instance.SelectOrNot(true);
            SelectHeroManager.instance.NoUseBtn.SetActive(false);
            SelectHeroManager.instance.ChangePosition = seatData;
        }
    }

}
