/*
 * Shows a troop hero's portrait and rune seat lock states, and exposes itself through a static
 * instance set in Start. SetSeatDataList must be called with the troop manager before the arrow
 * buttons or SetHero are used. The arrow buttons only change currentKey; the display changes when
 * SetHero is called. Seat i + 1 opens at player level (i + 1) * 10.
 */
using System.Collections.Generic;
using UnityEngine;

public class RuneLeftBag : MonoBehaviour
{
    #region instance

    /// <summary>
    /// Null until Start has run.
    /// </summary>
    public static RuneLeftBag instance;

    public static RuneLeftBag Instance
    {
        get
        {
            return instance;
        }
    }

    #endregion 

    public UITexture heroBorderTexture;
    public UITexture heroTexture;
    public UITexture heroBgTexture;
    public UISprite heroArmSprite;
    public UILabel heroNameLabel;
    public List<HeroRune> myRuneList;

    public HeroData mHeroData;

    public GameObject leftBtn, rightBtn;

    private Dictionary<int, TroopSeatData> mTroopSeatDataList;

    /// <summary>
    /// 用户等级
    /// </summary>
    private int userLv;

    /// <summary>
    /// Troop seat key, from 1 to 9.
    /// </summary>
    private int currentKey = 1;


    void Start()
    {
        instance = this;
        userLv = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        UIEventListener.Get(leftBtn).onClick = OnLeftBtn;
        UIEventListener.Get(rightBtn).onClick = OnRightBtn;
    }

    /// <summary>
    /// Searches downward starting at currentKey itself, wrapping from 1 to 9, and stops at the
    /// first seat key present in the dictionary. When the current seat exists, currentKey stays the
    /// same.
    /// </summary>
    private void OnLeftBtn(GameObject leftBtn)
    {
        for (int i = currentKey; i > 0; i--)
        {
            if (mTroopSeatDataList.ContainsKey(i) == true)
            {
                currentKey = i;
                break;
            }

            if (i == 1)
            {
                i = 10;
            }
        }
    }

    /// <summary>
    /// Same search upward, wrapping from 9 to 1.
    /// </summary>
    private void OnRightBtn(GameObject rightBtn)
    {
        for (int i = currentKey; i < 10; i++)
        {
            if (mTroopSeatDataList.ContainsKey(i) == true)
            {

                currentKey = i;
                break;

            }

            if (i == 9)
            {
                i = 0;
            }
        }
    }

    public void SetBagIsOpen()
    {
        for (int i = 0; i < myRuneList.Count; i++)
        {
            // For example, the third seat (i = 2) unlocks at level 30.
            if ((i + 1) * 10 <= userLv)
            {
                myRuneList[i].bgSprite.spriteName = "yuanpandiban";
            }
            else
            {
                myRuneList[i].bgSprite.spriteName = "fengzhu";
            }
        }
    }

    public void SetBagRune()
    {
    }
    /// <summary>
    /// Reads the hero at currentKey, so that seat must exist and have hero data.
    /// </summary>
    public void SetHero()
    {
        mHeroData = mTroopSeatDataList[currentKey].mHeroData;
        heroBorderTexture.mainTexture = Resources.Load("HeroTex/0" + mHeroData.heroPro.HeroBorderImg) as Texture;
        heroTexture.mainTexture = Resources.Load("HeroTex/" + mHeroData.heroPro.tImgName) as Texture;
        heroBgTexture.mainTexture = Resources.Load("HeroTex/gai0" + mHeroData.heroPro.HeroBorderImg) as Texture;
        KitBagAtlasManager.Instance.SetSprite(heroArmSprite, mHeroData.RankerTypeName);
        heroNameLabel.text = mHeroData.heroPro.GetName();
    }

    public void SetSeatDataList(TroopBattleManager troopBattleManger)
    {
        mTroopSeatDataList = troopBattleManger.mTroopSeatDataList;
    }
}
