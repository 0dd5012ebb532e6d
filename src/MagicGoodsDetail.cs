/*
 * Shows a magic item's detail popup in one of two modes. The MagicData overload is for an owned
 * item: it shows the unload and strengthen buttons, hides the close button and uses the item's
 * level. The MagicEquipPro overload shows the config only, with just the close button and level
 * fixed at 1. Both ShowMagicProInfo overloads fill the same labels. While the object is enabled,
 * an upgrade packet refreshes the labels from the stored item's id.
 */
using UnityEngine;

public class MagicGoodsDetail : MonoBehaviour
{
    public GameObject mUnloadBtn;
    public GameObject mSthengthenBtn;
    public GameObject mCloseBtn;
    public GameObject mQuitBtn;
    public UILabel mTypeLab;
    public UILabel mNameLab;
    public UILabel mLvLab;
    public UISprite mMagicImg;
    public UILabel mBaseAttrLab;
    public UILabel mSthengthenAttrLab;
    public UILabel mDescLab;

    private MagicType mType;
    private MagicData mMagicData;

    //初始化
    public void Init(MagicData mMagicData)
    {
        this.mMagicData = mMagicData;
        mUnloadBtn.SetActive(true);
        mSthengthenBtn.SetActive(true);
        mCloseBtn.SetActive(false);
        UIEventListener.Get(mUnloadBtn).onClick = UnLoad_OnClick;
        UIEventListener.Get(mSthengthenBtn).onClick = Sthengthen_OnClick;
        UIEventListener.Get(mQuitBtn).onClick = Close_OnClick;
        ShowMagicProInfo(mMagicData);
    }

    //只显示配置信息和关闭按钮
    public void Init(MagicEquipPro mMagicEquipPro)
    {
        mUnloadBtn.SetActive(false);
        mSthengthenBtn.SetActive(false);
        mCloseBtn.SetActive(true);
        UIEventListener.Get(mCloseBtn).onClick = Close_OnClick;
        UIEventListener.Get(mQuitBtn).onClick = Close_OnClick;
        ShowMagicProInfo(mMagicEquipPro);
    }

    //显示信息
    void ShowMagicProInfo(MagicEquipPro mMagicEquipPro)
    {
        mTypeLab.text = string.Format(LabelDescManager.GetStr("MagicEquipPro_TypeDesc"), mMagicEquipPro.tTypeDesc);
        mNameLab.text = mMagicEquipPro.tName;
        // The config-only view always shows level 1 and the level 1 descriptions.
        mLvLab.text = string.Format("LV:{0}", 1);
        mBaseAttrLab.text = mMagicEquipPro.GetEffectDesc(1);
        mSthengthenAttrLab.text = mMagicEquipPro.GetDescUpLvAdd(1);
        mDescLab.text = mMagicEquipPro.tDesc;
        KitBagAtlasManager.Instance.SetSprite(mMagicImg, mMagicEquipPro.tImg);
    }

    void ShowMagicProInfo(MagicData mMagicData)
    {
        MagicEquipPro mMagicEquipPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mMagicEquipProList[mMagicData.tMagicProId];
        mTypeLab.text = string.Format(LabelDescManager.GetStr("MagicEquipPro_TypeDesc"), mMagicEquipPro.tTypeDesc);
        mNameLab.text = mMagicEquipPro.tName;
        mLvLab.text = string.Format("LV:{0}", mMagicData.tLv);
        mBaseAttrLab.text = mMagicEquipPro.GetEffectDesc(mMagicData.tLv);
        mSthengthenAttrLab.text = mMagicEquipPro.GetDescUpLvAdd(mMagicData.tLv);
        mDescLab.text = mMagicEquipPro.tDesc;
        KitBagAtlasManager.Instance.SetSprite(mMagicImg, mMagicEquipPro.tImg);
        // Only the owned-item view resizes the image to the sprite's native pixel size.
        mMagicImg.MakePixelPerfect();
    }

    void UnLoad_OnClick(GameObject sender)
    {
        int mType = (int)Singleton<UserDataManager>.Instance.downLoadDataManager.mMagicEquipProList[mMagicData.tMagicProId].tType;
        // Sends the unwear packet with the seat id of the hero on show, the item type from config
        // and the item's id.
        Singleton<SendPacket>.Instance.KIT_BAG_MAGIC_UNWEAR(HeroShowManger.instance.seatData.tSeatId, mType, mMagicData.tMagicId);
    }

    void Sthengthen_OnClick(GameObject sender)
    {
        // Creates the strengthen panel, fills its bag list, and then loads this item into the
        // strengthen view.
        GameObject mGo = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_MagicStrengthenPanel);
        mGo.GetComponent<MagicBag>().Init();//加载列表，在强化界面
        MagicSthengthen.Instance.Init(mMagicData);//加载强化界面
    }

    void Close_OnClick(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }

    private void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    private void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(global::Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.KIT_BAG_MAGIC_UPGRADE:
                // Relies on mMagicData having been set by the MagicData overload of Init, and
                // re-reads the upgraded item by its tMagicId.
                ShowMagicProInfo(Singleton<UserDataManager>.Instance.mMagicDataManager.mMagicDataList[mMagicData.tMagicId]);
                break;
        }
    }
}
