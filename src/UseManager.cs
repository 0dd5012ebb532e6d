/*
 * Drives a use popup for one bag slot and chooses how many items to use, up to a limit fetched
 * from the kit bag data manager for the slot's card. Minus, Add and Max change number, and SetNum
 * shows it in the Num label. Confirm sends KIT_BAG_ITEM_USE with the card's table type, id and
 * number. While the panel is enabled, the matching reply closes it.
 */
using UnityEngine;

public class UseManager : MonoBehaviour 
{
    public UISprite Pic; 
    public UILabel Name; 
    public UILabel BagNum; 
    public UILabel Num; 
    public GameObject Minus; 
    public GameObject Add; 
    public GameObject Max; 
    public GameObject Confirm; 
    public GameObject Back; 
    /// <summary>
    /// The chosen quantity. Add caps it at maxNum and Minus floors it at 1.
    /// </summary>
    int number; 
    int maxNum; 
    BagSlot slot;

    void Start()
    {
        UIEventListener.Get(Minus).onClick = MinFunc;
        UIEventListener.Get(Add).onClick = AddFunc;
        UIEventListener.Get(Max).onClick = MaxFunc;
        UIEventListener.Get(Confirm).onClick = ConfirmFunc;
        UIEventListener.Get(Back).onClick = Close;
    }

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    void ConfirmFunc(GameObject go)
    {
        Singleton<SendPacket>.Instance.KIT_BAG_ITEM_USE(slot.iCard.GetTableType(),slot.iCard.GetId(),number);
    }

    void MaxFunc(GameObject go)
    {
        number = maxNum;
        SetNum();
    }

    void AddFunc(GameObject go)
    {
        number++;
        if (number >= maxNum)
        {
            number = maxNum;
        }
        SetNum();
    }

    void MinFunc(GameObject go)
    {
        number--;
        if (number <= 1)
        {
            number = 1;
        }
        SetNum();
    }

    public void Init(BagSlot slot)
    {
        this.slot = slot;
        BagNum.text = slot.num.ToString();
        KitBagAtlasManager.Instance.SetSprite(Pic, slot.icon.spriteName);
        Pic.spriteName = slot.icon.spriteName;
        Name.text = slot.slotName;
        number = 1;
		// The limit comes from the data manager rather than slot.num, so it can differ from the
		// owned count shown in BagNum.
		maxNum = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsUseMax (slot.iCard);
        SetNum();
    }

    void SetNum()
    {
        Num.text = number.ToString();
    }

    public void ValidateInput()
    {
        Debuger.LogError("validate");
        UIInput input = Num.gameObject.GetComponent<UIInput>();
        // Unparseable text falls back to 1, and the result is clamped to 1..maxNum. The maxNum
        // check runs last, so it wins when maxNum is below 1.
        if (!int.TryParse(input.value, out number))
        {
            number = 1;
        }
        if (number <= 1)
        {
            number = 1;
        }
        if (number >= maxNum)
        {
            number = maxNum;
        }
    }

    void OnEnable()
    {
        // Subscribing only while enabled keeps a hidden panel from reacting to use replies.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }  

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.KIT_BAG_ITEM_USE:
                Close(null);
                break;
        }
    }

}
