/*
 * Shows one magic equipment slot of a troop seat and handles clicks on it. Init(TroopSeatData)
 * first checks the feature switch and the player's level. It then blanks the slot when there is no
 * seat, or loads the seat's magic of this slot's type through InitMagic. The flags and level
 * cached by Init decide what OnClick does: show a tip, open the detail popup for equipped magic,
 * or open the bag filtered to this type. The arena overload runs the same Init and then hides
 * every hint.
 */
using UnityEngine;

public class MySlotMagic : MonoBehaviour
{
    public MagicType type;
    int tSeatId;
    public UISprite Icon;
    public UILabel Laber;
    public bool isNotEquip;
    public HeroShowManger equipManagement;
    public MagicData mMagicData;
    public UISprite levelBack;
    public UILabel levelText;
    public GameObject light;
    public GameObject CanFillSprite;//可填充小图片
    public UILabel CanFillNumber;//可填充数量
    public bool isArenaShow;
    public GameObject IsCanLp;//是否可以领悟
    public GameObject IsCanEvo;//是否可以进化
    public UISprite mSpriteBack;
    UserDataManager mUserData;
    int mIsOpenMagic; //兵书系统是否开放
    int mLimitLvMagic; //兵法系统开放等级
    int mUserLv; //玩家等级
    public void InitMagic(MagicData mMagicData)
    {
        // A magic id of 0 counts as empty, the same as null. The equipped icon comes from the
        // downloaded MagicEquipPro table by that id.
        if (mMagicData != null && mMagicData.tMagicProId != 0)
        {
            MagicEquipPro mMagicEquipPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mMagicEquipProList[mMagicData.tMagicProId];
            KitBagAtlasManager.Instance.SetSprite(Icon, mMagicEquipPro.tImg);
            levelBack.spriteName = "heise";
            levelText.text = "LV" + mMagicData.tLv;
            light.SetActive(false);
        }
        else
        {
            Icon.spriteName = string.Empty;
            levelBack.spriteName = string.Empty;
            levelText.text = string.Empty;
            IsCanLp.SetActive(false);
            IsCanEvo.SetActive(false);
            CanFillSprite.SetActive(false);
            // For an empty slot the light is switched on when any unused magic of this type
            // exists; when none exists, the light keeps its previous state.
            bool isHave = Singleton<UserDataManager>.Instance.mMagicDataManager.GetUnUsedMagicDataList(type).Count > 0;
            if (isHave)
            {
                light.SetActive(true);
            }

        }
    }
    /// <summary>
    /// 竞技场UI兵法显示
    /// </summary>
    /// <param name="mTroopSeatData"></param>
    public void Init( TroopSeatData mTroopSeatData,bool isArenaShow ) {
        // Hints are hidden after Init because Init may have turned the light on. The stored arena
        // flag later stops OnClick from opening the bag.
        Init( mTroopSeatData );
        this.isArenaShow = isArenaShow;
        IsCanLp.SetActive( false );
        IsCanEvo.SetActive( false );
        light.SetActive( false );
        CanFillSprite.gameObject.SetActive( false );
    }
    public void Init( TroopSeatData mTroopSeatData )
    {
        mUserData = UserDataManager.Instance;
        mIsOpenMagic = mUserData.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumMagicIsOpen);
        mLimitLvMagic = mUserData.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumMagicOpenLv);
        mUserLv = mUserData.mUserAttr.GetAttr(AttrType.ATTR_LV);
        // A switch value of 0, or a level below the limit, sets the background sprite and returns
        // early, leaving mMagicData and the icon untouched. For example, with a limit of 20 a
        // level-19 player stops here.
        if (mIsOpenMagic == 0 || mUserLv < mLimitLvMagic) {
            IsCanLp.SetActive(false);
            IsCanEvo.SetActive(false );
            light.SetActive(false);
            CanFillSprite.gameObject.SetActive(false);
            levelBack.gameObject.SetActive(false );
            mSpriteBack.spriteName = "zhuangbei07";
            return;
        }

        // Cleared before the null check so a slot without a seat is not treated as equipped by
        // OnClick.
        mMagicData = null;
        if (mTroopSeatData == null)
        {
            KitBagAtlasManager.Instance.SetSprite(Icon, "hongse");
            levelBack.spriteName = string.Empty;
            levelText.text = string.Empty;
            IsCanLp.SetActive(false);
            IsCanEvo.SetActive(false);
            CanFillSprite.SetActive(false);
            return;
        }
        mMagicData = mTroopSeatData.mTroopMagicData[type];
        InitMagic(mMagicData);
        tSeatId = mTroopSeatData.tSeatId;
        IsCanLp.SetActive(false);
        IsCanEvo.SetActive(false);
    }

    void OnClick()
    {
        // Reads values cached by Init, so Init must run before clicks are handled. The two tips
        // separate a disabled system from a level that is too low.
        if (mIsOpenMagic == 1) {
            if (mUserLv < mLimitLvMagic) {
                GlobalModule.Instance.ShowTextTips(string.Format( LabelDescManager.GetStr("MagicSystem_OpenLevel"), mLimitLvMagic ) );
                return;
            }

        } else {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("MagicSystem_NoOpen"));
            return;
        }
        if (isNotEquip)
        {
            return;
        }
        if (mMagicData != null && mMagicData.tMagicProId != 0)
        {
            GameObject go = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_MagicGoodsPanel);
            HeroShowManger.instance.mMagicGoodsDetail = go;
            MagicGoodsDetail MagicGoodsDetail = go.GetComponent<MagicGoodsDetail>();
            MagicGoodsDetail.Init(mMagicData);
        }
        else
        {
            if (isArenaShow)
            {
                return;
            }
            // Opens the bag only if it isn't already open, resets the hero view's scroll, then
            // fills the bag with magic of this type.
            BagTweenManager bag = equipManagement.gameObject.GetComponent<BagTweenManager>();
            if (!bag.Package.activeSelf)
            {
                bag.BagClick(null);
            }
            HeroShowManger.instance.scrollView.ResetPosition();
            equipManagement.InitPackage(type);
        }
    }

}
