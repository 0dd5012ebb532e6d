/*
 * Shows one chip's icon. The three-argument Init also shows the owned count (0 when the player has
 * no entry), stores the equip, chip and manager for later, sets up the base item and makes a click
 * open the plunder list. The two-argument Init only sets the sprite and adds no click handler.
 */
using UnityEngine;

public class MagicChipItem : ItemBase 
{
    public UILabel mMagicChipNum;
    public UISprite mMagicChipImg;
    private MagicEquipPro mMagicEquipPro;
    private MagicChipPro mMagicChipPro;
    private MagicManager mMagicManager;
     
    //初始化
    public void Init(MagicEquipPro mMagicEquipPro,MagicChipPro mMagicChipPro, MagicManager mMagicManager)
    { 
        KitBagAtlasManager.Instance.SetSprite(mMagicChipImg,mMagicChipPro.tImg);
        // A chip with no entry in mMagicChipDataList shows "0".
        if (Singleton<UserDataManager>.Instance.mMagicDataManager.mMagicChipDataList.ContainsKey(mMagicChipPro.tId))
        {
            mMagicChipNum.text = Singleton<UserDataManager>.Instance.mMagicDataManager.mMagicChipDataList[mMagicChipPro.tId].tNum.ToString();
        }
        else
        {
            mMagicChipNum.text = "0";
        }
        
        
        this.mMagicEquipPro = mMagicEquipPro;
        this.mMagicChipPro = mMagicChipPro;
        this.mMagicManager = mMagicManager;
        // Points the inherited base sprite at the chip image before InitBase runs with the chip's
        // config.
        mBaseSprite = mMagicChipImg;
        InitBase(mMagicChipPro);
        UIEventListener.Get(gameObject).onClick = Plunder_OnClick;
    }

    public void Init(MagicEquipPro mMagicEquipPro,MagicChipPro mMagicChipPro)
    {
        KitBagAtlasManager.Instance.SetSprite(mMagicChipImg,mMagicChipPro.tImg);
    }

    //掠夺界面
    void Plunder_OnClick(GameObject sender)
    {
        // Plunder only opens when the config flag equals exactly 1. Any other value shows the
        // closed tip.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager
                .GetIntProValue(IntProEnum.IntProEnumPlunderChipIsOpen) == 1)
        {
            int nextPlunderTime = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MAGIC_CHIP_PLUNDER_CD);
             // Converts the stored cooldown time into time remaining. If it is still positive, a
             // tip is shown, and its callback opens the plunder list. If it is zero or less, the
             // list opens at once.
             int leftTimes = TimeManager.GetFitureSyn(nextPlunderTime); 
            if (leftTimes>0)
            {
                
                GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("PlunderInManager_ProtectTips"), () =>
                { 
                    mMagicManager.ShowPluderList(mMagicEquipPro, mMagicChipPro);
                });
            }
            else
            {
                mMagicManager.ShowPluderList(mMagicEquipPro, mMagicChipPro);
            }
        } 
        else
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("ArenaInManager_PlunderChipIsClose"));
        }
    }

  
}
