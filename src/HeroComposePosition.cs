/*
 * One row in the chip compose list. Init shows the chip icon, the hero head, a color label and a
 * colored owned-over-needed count. Clicking ComposeBtn records this row's hero on the parent
 * ItemComposeHero and then sends a chip use request for this color.
 */
using UnityEngine;

public class HeroComposePosition : MonoBehaviour
{
    public UISprite ItemPic;

    public UILabel ComposeLaber;

    public UILabel Num;

    public HeroHead heroHead;

    public ItemComposeHero manager;

    private HeroChipPro heroChipPro;

    private ItemData itemData;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(ComposeBtn).onClick = BtnClick;
    }

    void BtnClick(GameObject go)
    {
        OnClick();
    }

    public GameObject ComposeBtn;

    internal void Init(HeroChipPro heroChipPro, ItemData itemData)
    {
        this.heroChipPro = heroChipPro;
        this.itemData = itemData;
        // Names the row object after the hero's color type as an integer.
        this.gameObject.name = ((int)heroChipPro.mHeroPro.tColorType).ToString();
        KitBagAtlasManager.Instance.SetSprite(ItemPic, itemData.mItemPro.GetImg());
        this.ItemPic.spriteName = itemData.mItemPro.GetImg();
        heroHead.Init(heroChipPro.mHeroPro);
        ComposeLaber.text = heroChipPro.mHeroPro.mHeroColorPro.tColorName + LabelDescManager.GetStr("HeroComposePosition_Init_ComposeLaber");
        // On the platform checked by isHG, the compose label is blanked.
        if (GlobalModule.Instance.mPlatDataManager.isHG())
        {
            ComposeLaber.text = string.Empty;
        }
        // Uses NGUI color markup: 8 owned of 10 gives "[FF0000]8[-]/10" in red, and 10 of 10 gives
        // green.
        string st = itemData.tNum < heroChipPro.mNeedChipNum ? "[FF0000]" : "[00FF00]";
        Num.text = st + itemData.tNum + "[-]/" + heroChipPro.mNeedChipNum;
    }

    void OnClick()
    {
		// Stores the hero before sending, so the parent can show that hero when the
		// KIT_BAG_CHIP_USE reply arrives.
		manager.getHero = heroChipPro.mHeroPro;
        Singleton<SendPacket>.Instance.KIT_BAG_CHIP_USE(itemData.mItemPro.tId, heroChipPro.mHeroColorTypeEnum);
    }
    
}
