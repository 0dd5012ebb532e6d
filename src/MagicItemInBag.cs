/*
 * Bag row for one owned magic item. Init looks up its config by tMagicProId, shows the hero using
 * it if there is one, and fills the level, coloured name, type, two effect lines and image. In
 * Normal mode the strengthen button opens the strengthen panel, or shows a max-level tip. In
 * Sthengthen mode the select button adds or removes the item as a consumable in MagicSthengthen,
 * depending on State, and State shows or hides the mask.
 */
using UnityEngine;
 

public class MagicItemInBag : MonoBehaviour 
{
    public enum MagicBagType
    {
        Normal = 0,
        Sthengthen= 1
    }

    public UILabel mMagicAtrrLab1;
    public UILabel mMagicAtrrLab2;
    public UISprite mMagicImg;
    public UILabel mMagicLevelLab;
    public UILabel mMagicNameLab;
    public UILabel mMagicTypeLab; 
    public UILabel mHeroUsedLab;

    public MagicBagType mMagicBagType;
    public GameObject mSthengthenBtn;
    public GameObject mMask;
    public GameObject mBtnSelect;

 
    private MagicEquipPro mMagicEquipPro;
    private MagicData mMagicData;
    
    private bool state;

    public void Init(MagicData mMagicData)
    {
        mMagicEquipPro =Singleton<UserDataManager>.Instance.downLoadDataManager.mMagicEquipProList[mMagicData.tMagicProId];
        this.mMagicData = mMagicData;
 
        if (mHeroUsedLab != null)
        {
            HeroData heroData = mMagicData.GetHeroData();
            // Cleared first, so a reused row does not keep an earlier hero's name.
            mHeroUsedLab.text = string.Empty;
            if (heroData != null)
            {
                mHeroUsedLab.text = string.Format(LabelDescManager.GetStr("MagicItemInBag_HeroUsedTips"), heroData.GetName());
            }
        }
        ShowMagicInfo( );
        switch (mMagicBagType)
        {
            case MagicBagType.Normal:
                //强化
                UIEventListener.Get(mSthengthenBtn).onClick = Sthengthen_OnClick;
                break;
            case MagicBagType.Sthengthen:
                UIEventListener.Get(mBtnSelect).onClick = Change_OnClick;
                // Each Init in Sthengthen mode hides the mask.
                mMask.SetActive(false);
                break;

        }

    }

    /// <summary>
    /// 状态
    /// </summary>
    public bool State
    {
        get { return state; }
        set
        {
            state = value;
            if (state)
            {
                mMask.SetActive(true);
            }
            else
            {
                mMask.SetActive(false);
            }
        }
    }

    public void Change_OnClick(GameObject sender)
    {
        // This method does not change State itself. It chooses between adding and removing, and
        // passes this row along with the item.
        if (!State)
        {
            MagicSthengthen.Instance.AddConsumeMagic(mMagicData, this);
        }
        else
        {
            MagicSthengthen.Instance.RemoveConsumeMagic(mMagicData, this);
        }
    }

    /// <summary>
    /// 显示勋章属性
    /// </summary>
    void ShowMagicInfo()
    {
        mMagicLevelLab.text = mMagicData.tLv.ToString();
        CommonColorTypePro mInfo = mMagicEquipPro.GetCommonColor();
        // The name is prefixed with the config's colour string.
        mMagicNameLab.text = mInfo.tRGBColor + mMagicEquipPro.tName;
        mMagicTypeLab.text = mMagicEquipPro.tTypeDesc;

        // Shows effect entries 0 and 1, both at the item's current level.
        mMagicAtrrLab1.text = mMagicEquipPro.GetEffectDesc(0,mMagicData.tLv);
        mMagicAtrrLab2.text = mMagicEquipPro.GetEffectDesc(1,mMagicData.tLv);

        KitBagAtlasManager.Instance.SetSprite(mMagicImg, mMagicEquipPro.tImg);
    }

    /// <summary>
    /// 强化
    /// </summary>
    void Sthengthen_OnClick(GameObject sender)
    {
        // Opens the strengthen panel only below MagicEquipPro.GetMaxLv(); an item at max level
        // gets a tip instead.
        if (mMagicData.tLv < MagicEquipPro.GetMaxLv())
        {
            GameObject mGo = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_MagicStrengthenPanel);
            mGo.GetComponent<MagicBag>().Init();//加载列表，在强化界面
            MagicSthengthen.Instance.Init(mMagicData);//加载强化界面
        }
        else
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("MagicItemInBag_MaxTips"));
        }

    }
}
