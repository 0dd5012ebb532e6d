/*
 * Confirmation popup for composing a hero from chips. Init shows the chip icon, an
 * owned-over-needed text and the hero's sprites for one item. Confirm sends a use request for one
 * of that item. When the KIT_BAG_ITEM_USE reply arrives, the popup closes itself and opens
 * GetHeroPop for the same item.
 */
using UnityEngine;
/// <summary>
/// 武将合成
/// </summary>
public class HeroComposeManager : MonoBehaviour
{

    public UISprite itemPic;
    public UILabel itemText;

    public UISprite heroPic;
    public UISprite heroType;
    public UISprite heroKind;

    public UISprite back;
    public UIButton confirmBtn;
    public UILabel heroName;
    private ItemData itemData;
    public void Init(ItemData data)
    {
        itemData = data;
        this.itemPic.spriteName = data.mItemPro.tImg;
        // For 30 owned chips and 50 needed, the text reads "30/50 " followed by the item name.
        this.itemText.text = data.tNum+"/"+data.mItemPro.tNeedChipNum + " " + data.mItemPro.tName;
        HeroPro hePro = data.mItemPro.mHeroPro;
        KitBagAtlasManager.Instance.SetSprite(heroPic, hePro.tImgName);
        this.heroType.spriteName = hePro.RankerTypeName;
        this.heroKind.spriteName = hePro.tColorTypeImg;
        this.heroName.text = hePro.tName;
    }


    void Start()
    {
        UIEventListener.Get(this.back.gameObject).onClick = Close;
        UIEventListener.Get(this.confirmBtn.gameObject).onClick = Confirm;
    }

    void Confirm(GameObject go)
    {
        // Uses the itemData stored by Init, so Init must run before the confirm button is clicked.
        Singleton<SendPacket>.Instance.KIT_BAG_ITEM_USE(itemData.GetTableType(), itemData.GetId(), 1);
    }

    void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio(1015);
        PopViewManager.ClosePopPanel(this.gameObject);
    }
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// Listens only while enabled, and reacts to any KIT_BAG_ITEM_USE reply that arrives while the
    /// popup is open.
    /// </summary>
    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.KIT_BAG_ITEM_USE:
                PopViewManager.ClosePopPanel(this.gameObject);
				GameObject pop = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
				GetHeroManager gh = pop.GetComponent<GetHeroManager>();
				gh.Init(itemData);
                break;
        }
    }
}
