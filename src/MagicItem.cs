/*
 * Grid cell for one magic equip config. Init sets the sprite and base item and shows canCompress
 * only when GetMagicEquipCompoundNum is above 0. A click passes the stored config to the manager's
 * SelectMagicItem.
 */
using UnityEngine;

public class MagicItem : ItemBase
{
    public UISprite mSprite; 
    private MagicEquipPro mMagicEquipPro;
    private MagicManager mMagicManager;
    public GameObject canCompress; //可合成的时候亮

    void Start()
    {
         // The click is wired once in Start, and Init can be called again to point the cell at
         // another config.
         UIEventListener.Get(gameObject).onClick = ClickBtn;
    }
    //初始化
    public void Init(MagicEquipPro mMagicEquipPro, MagicManager mMagicManager)
    {
        this.mMagicEquipPro = mMagicEquipPro;  
        this.mMagicManager = mMagicManager;
        KitBagAtlasManager.Instance.SetSprite(mSprite,this.mMagicEquipPro.tImg);
        InitBase(mMagicEquipPro); 
        canCompress.gameObject.SetActive(Singleton<UserDataManager>.Instance.mMagicDataManager.GetMagicEquipCompoundNum(mMagicEquipPro) > 0);
        
    }

    void ClickBtn(GameObject sender)
    {
         
        mMagicManager.SelectMagicItem(mMagicEquipPro);
    }
     
}
