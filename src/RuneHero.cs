/*
 * Shows one troop hero with their equipped runes on one side and the player's rune bag on the
 * other. Troop seats are keyed 1 to 9, and the arrow buttons cycle through the seats that have a
 * hero. Start caches the player level, picks the first seat with a hero at or after currentKey,
 * fills the bag and locks seats by level. SetHero updates the portrait and stars and then
 * refreshes the equipped runes. Each refresh ends in ShowRedBagRunes, which marks bag runes of a
 * kind that the current hero has equipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 虎符界面的第一个部分  用来显示角色
/// </summary>
public class RuneHero : MonoBehaviour
{
    /// <summary>
    /// Rune seat widgets in seat order; index i is seat i + 1.
    /// </summary>
    public List<HeroRune> myRuneList;

    public HeroData mHeroData;
    public UITexture heroBorderTexture;
    public UITexture heroTexture;
    public UITexture heroBgTexture;
    public UISprite heroArmSprite;
    public UILabel heroNameLabel;

    public GameObject leftBtn, rightBtn;

    /// <summary>
    /// Troop seat key (1–9) of the hero on display.
    /// </summary>
    public int currentKey = 1;
    /// <summary>
    /// Pool of bag entries reused across SetBagRune calls.
    /// </summary>
    private List<BagRune> bagRuneTmpList = new List<BagRune>();

    /// <summary>
    /// 背包
    /// </summary>
    public UIGrid runesGrid;
    public BagRune runesPrefab;
    /// <summary>
    /// 卡虎符的地方
    /// </summary>
    public RuneIntroduce runesIntroduce;
    /// <summary>
    /// 虎符的滉动条
    /// </summary>
    public UIScrollView scrollView;
    /// <summary>
    /// 虎符界面的顶部  显示虎符之前的经验
    /// </summary>
    public UILabel runesExpLabel;
    /// <summary>
    /// 显示背包中的虎符数量和背包的容量
    /// </summary>
    public UILabel runesNumLabel;
    /// <summary>
    /// 显示 角色的名字下面的星星
    /// </summary>
    public UIGrid grid;
    public GameObject xingxing;

    /// <summary>
    /// Shared with the troop manager, keyed by seat number.
    /// </summary>
    public Dictionary<int, TroopSeatData> mTroopSeatDataList;
    private List<RunesTroopData> mRunesTroopDataList;

    public List<RunesData> mRunesDataList;
    /// <summary>
    /// 玩家等级
    /// </summary>
    private int userLv;

    void Start()
    {        
        userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        UIEventListener.Get(leftBtn).onClick = OnLeftBtn;
        UIEventListener.Get(rightBtn).onClick = OnRightBtn;
        SetSeatDataList();
        SetBagRune();
        SetBagIsOpen();
    }

    /// <summary>
    /// Moves to the previous seat that has a hero, wrapping from 1 back to 9. For example, from
    /// seat 3 it checks 2, then 1, then 9, 8 and so on.
    /// </summary>
    private void OnLeftBtn(GameObject leftBtn)
    {
        int key = currentKey;
        if (key == 1)
        {
            key = 9;
        }
        else
        {
            key--;
        }

        for (int i = key; i > 0; i--)
        {
            if (mTroopSeatDataList.ContainsKey(i) == true)
            {
                if (mTroopSeatDataList[i].mHeroData != null)
                {
                    currentKey = i;
                    SetHero();
                    break;
                }
            }

            if (i == 1)
            {
                // Set to 10 so that the loop's decrement continues at seat 9.
                i = 10;
            }
        }
    }

    /// <summary>
    /// Mirror of OnLeftBtn: searches upward from the next seat and wraps from 9 to 1.
    /// </summary>
    private void OnRightBtn(GameObject rightBtn)
    {
        int key = currentKey;
        if (key == 9)
        {
            key = 1;
        }
        else
        {
            key++;
        }

        for (int i = key; i < 10; i++)
        {
            if (mTroopSeatDataList.ContainsKey(i) == true)
            {
                if (mTroopSeatDataList[i].mHeroData != null)
                {
                    currentKey = i;
                    SetHero();
                    break;
                }
            }

            if (i == 9)
            {
                // Set to 0 so that the loop's increment continues at seat 1.
                i = 0;
            }
        }
    }

    /// <summary>
    /// Locks or unlocks each seat widget by comparing the level cached in Start with the seat's
    /// opening level; the seat table is keyed from 1. A locked seat shows its opening level, with
    /// an English format used when the English language is active.
    /// </summary>
    public void SetBagIsOpen()
    {
        for (int i = 0; i < myRuneList.Count; i++)
        {
            if (userLv >= Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesSeatProDic[i + 1].tOpenLv)
            {
                myRuneList[i].bgSprite.spriteName = "yuanpandiban";
                myRuneList[i].openLvLabel.text = string.Empty;
            }
            else
            {
                myRuneList[i].bgSprite.spriteName = "fengzhu";
                myRuneList[i].openLvLabel.text = Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesSeatProDic[i + 1].tOpenLv.ToString() + LabelDescManager.GetStr("RuneHero_SetBagIsOpen");
                if (GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo)
                {
                    myRuneList[i].openLvLabel.text = string.Format("Opens at Lv {0}", Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesSeatProDic[i + 1].tOpenLv.ToString());
                }
            }
        }
    }

    public void SetBagRune()
    {
        // Shows the label as "count / capacity", with capacity taken from the bag-max config
        // value.
        mRunesDataList = Singleton<UserDataManager>.Instance.mRunesDataManager.GetBagRunes();
        runesNumLabel.text = string.Format("{0} / {1}",
            mRunesDataList.Count.ToString(),
            (Singleton<UserDataManager>.Instance.downLoadDataManager.mIntProList[IntProEnum.INT_RUNES_KIT_BAG_MAX].tValue).ToString()
            );

        if (bagRuneTmpList == null)
        {
            bagRuneTmpList = new List<BagRune>();
        }

        // Reuses pooled entries first and creates new ones only when needed, then hides the rest.
        // For example, 5 runes with 8 pooled leaves entries 0–4 active and 5–7 hidden.
        int i = 0;
        foreach (var a in mRunesDataList)
        {
            if (i < bagRuneTmpList.Count)
            {
                bagRuneTmpList[i].gameObject.SetActive(true);
            }
            else
            {
                BagRune tmpBagRune = NGUITools.AddChild(runesGrid.gameObject, runesPrefab.gameObject).GetComponent<BagRune>();
                bagRuneTmpList.Add(tmpBagRune);
            }
            // The last argument, 0, marks a bag entry; seat entries get their 1-based seat id,
            // which RuneIntroduce reads as heroOrBag.
            bagRuneTmpList[i].InitRune(a, runesIntroduce, scrollView, 0);
            i++;
        }
        for (int j = i; j < bagRuneTmpList.Count; j++)
        {
            bagRuneTmpList[j].gameObject.SetActive(false);
        }

        runesGrid.repositionNow = true;
        ShowRedBagRunes();
    }


    /// <summary>
    /// 数据已经准备好 设置虎符信息
    /// </summary>
    public void SetHeroRunes()
    {
        // Seat ids are 1-based, so seat n fills myRuneList[n - 1]. Seats without rune data are
        // cleared.
        mRunesTroopDataList = mTroopSeatDataList[currentKey].mRunesTroopDataList;
        foreach (var a in mRunesTroopDataList)
        {
            if (a.mRunesData != null)
            {
                myRuneList[a.mSeatId - 1].mRune.InitRune(a.mRunesData, runesIntroduce, scrollView, a.mSeatId);

            }
            else
            {
                myRuneList[a.mSeatId - 1].mRune.RemoveRunes();
            }
        }

        ShowRedBagRunes();
    }

    /// <summary>
    /// Needs a hero at currentKey. The three textures are loaded from Resources/HeroTex using the
    /// hero's image and border names.
    /// </summary>
    public void SetHero()
    {
        mHeroData = mTroopSeatDataList[currentKey].mHeroData;

        heroBorderTexture.mainTexture = Resources.Load("HeroTex/" + mHeroData.heroPro.tImgName) as Texture;
        heroTexture.mainTexture = Resources.Load("HeroTex/gai0" + mHeroData.heroPro.HeroBorderImg) as Texture;
        heroBgTexture.mainTexture = Resources.Load("HeroTex/0" + mHeroData.heroPro.HeroBorderImg) as Texture;
        KitBagAtlasManager.Instance.SetSprite(heroArmSprite, mHeroData.RankerTypeName);
        heroNameLabel.text = mHeroData.heroPro.GetName();

        // Old stars are removed with Destroy, which Unity performs at the end of the frame; new
        // ones are then added, one per star tId, or none when the hero has no star data.
        foreach (Transform xingxing in grid.transform)
        {
            GameObject.Destroy(xingxing.gameObject);
        }
        int tmp = (mHeroData.mOfficerStarPro != null) ? mHeroData.mOfficerStarPro.tId : 0;
        for (int i = 0; i < tmp; i++)
        {
            GameObject xingxings = NGUITools.AddChild(grid.gameObject, xingxing);
            xingxings.GetComponent<UISprite>().depth = 11;
            xingxings.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);
        }
        grid.repositionNow = true;
        SetHeroRunes();
    }

    /// <summary>
    /// Starts the search at currentKey itself, so a hero already on seat currentKey stays selected.
    /// </summary>
    public void SetSeatDataList()
    {
        TroopBattleManager troopBatterManager = Singleton<UserDataManager>.Instance.troopDataManager;
        mTroopSeatDataList = troopBatterManager.mTroopSeatDataList;

        for (int i = currentKey; i < 10; i++)
        {
            if (mTroopSeatDataList.ContainsKey(i) == true)
            {
                if (mTroopSeatDataList[i].mHeroData != null)
                {
                    currentKey = i;
                    SetHero();
                    break;
                }
            }

            if (i == 9)
            {
                i = 0;
            }
        }
    }
    /// <summary>
    /// 返回第一个空的虎符位置 全部装满时返回-1
    /// </summary>
    /// <returns></returns>
    public int GetEquipDex()
    {
        // Returns the first empty seat as a 1-based id and doesn't check the seat's opening level.
        for (int i = 0; i < myRuneList.Count; i++)
        {
            if (myRuneList[i].mRune.mRune == null)
            {
                return i + 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// Resets every bag entry to white and unequipped. It then turns red each active entry whose
    /// base rune kind matches a rune equipped on the current hero, so every bag copy of that kind
    /// is marked. Hidden pool entries are skipped.
    /// </summary>
    private void ShowRedBagRunes()
    {
        mRunesTroopDataList = mTroopSeatDataList[currentKey].mRunesTroopDataList;
        mRunesDataList = Singleton<UserDataManager>.Instance.mRunesDataManager.GetBagRunes();

        foreach (var a in bagRuneTmpList)
        {
            a.runeLabel.color = Color.white;            
            a.equiped.SetActive(false);
        }

        foreach (var a in mRunesTroopDataList)
        {
            if (a.mRunesData != null)
            {
                foreach (var b in bagRuneTmpList)
                {
                    if (b.gameObject.activeSelf == false)
                    {
                        continue;
                    }
                    if (a.mRunesData.mRunesPro.tRunesBaseProId == b.mRune.mRunesPro.tRunesBaseProId)
                    {
                        b.runeLabel.color = Color.red;                       
                        b.equiped.SetActive(true);
                    }
                }
            }
        }
    }
}
