/*
 * Drives a sell popup for one bag slot. Init copies the slot's unit price, icon, name and owned
 * count into the labels. The Add, Dif and Max buttons and typed input then adjust a chosen
 * quantity, and SetMoney multiplies it by the displayed price. The quantity is held both in num
 * and in NumText as "chosen/max", and the step handlers re-read it from the label before changing
 * it. Confirm sends a KIT_BAG_SEND packet. While enabled, the panel listens for that opcode and
 * either closes when the whole stack is sold or lowers the remaining maximum.
 */
using UnityEngine;
using System;

public class SellManager : MonoBehaviour 
{
    public UISprite sellPic;
    public UILabel sellName; 
    public UILabel pirce; 
    public UILabel money; 
    public UILabel NumText; 
    public UIButton DifBtn; 
    public UIButton AddBtn; 
    public UIButton MaxBtn; 
    public UIButton confirmBtn;  
    public UISprite backGroud;
	public UILabel ownNum;
    ISendCard send;
    BagSlot bagSlot;
    int maxNum;
    int num;
    public void Init(BagSlot slot)
    {
        // SetMoney reads the unit price back from this label, so it must hold a plain integer.
        pirce.text= (slot.iCard as ISendCard).GetPrice(1).ToString();
        maxNum = slot.num; 
        bagSlot = slot;
		send = slot.iCard as ISendCard;

        KitBagAtlasManager.Instance.SetSprite(sellPic, slot.icon.spriteName);
        sellPic.spriteName = slot.icon.spriteName;
        sellName.text = slot.slotName;

        // The count starts at one item, so a stack of 5 shows 1/5.
        num = 1;
        NumText.text = num + "/" +slot.num;
		ownNum.text = slot.num.ToString ();
        SetMoney();
    }

    void Start()
    {
        UIEventListener.Get(backGroud.gameObject).onClick = Close;
        UIEventListener.Get(AddBtn.gameObject).onClick = Add;
        UIEventListener.Get(DifBtn.gameObject).onClick = Dif;
        UIEventListener.Get(MaxBtn.gameObject).onClick = Max;
        UIEventListener.Get(confirmBtn.gameObject).onClick = Confirm;
    }

    void Confirm(GameObject go)
    {
		ICard c = send as ICard;
        if (num==0)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SellManager_Confirm_ShowTextTips"));
            return;
        }
		Singleton<SendPacket>.Instance.KIT_BAG_SEND(c, num);
    }

    void Max(GameObject go)
    {
        // Without a slash, the label is rebuilt from the stored slot, which resets the count to
        // one.
        if (NumText.text.Contains("/"))
        {
            string[] c = NumText.text.Split('/');
            NumText.text = c[1] + "/" + c[1];
            num = int.Parse(c[1]);
            SetMoney();
        }
        else
        {
            Init(bagSlot);
        }
    }

	void Dif(GameObject go)
    {
        string[] c = NumText.text.Split('/');
        // An unparseable count becomes 0, and the decrement is then skipped, so the count does not
        // drop below zero.
        if (!int.TryParse(c[0],out num))
        {
            num = 0;

        }
        if (num == 0)
        {
            return;
        }
        NumText.text = --num + "/" + maxNum;
        SetMoney();
    }

    void Add(GameObject go)
    {
        string[] c = NumText.text.Split('/');
        if (!int.TryParse(c[0], out num))
        {
            num = 0;

        }
        // The count stops at maxNum, so 5/5 stays 5/5.
        if (num == maxNum)
        {
            return;
        }
        NumText.text = ++num + "/" + maxNum;
        SetMoney();
    }

    void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio(1015);
        PopViewManager.ClosePopPanel(this.gameObject);

    }

    void SetMoney()
    {
        if (send == null)
        {
            Debuger.Log("send ==null");
        }
        // The total is price times count: a price of 30 with num 4 gives 120.
        money.text = (Int32.Parse(pirce.text)*num).ToString();
    }

	public void ValidateInput()
	{
		UIInput input = NumText.gameObject.GetComponent <UIInput>();
		// A plain number is taken as is. Otherwise the part before the slash is used, and the
		// result is then clamped to 0..maxNum.
		if(!int.TryParse(input.value,out num) && input.value.Contains("/"))
		{
			string[] c = NumText.text.Split('/');
			if (!int.TryParse(c[0],out num))
			{
				num = 0;
				
			}
		} 
		if (num>maxNum)
		{
			num=maxNum;
		}
		if (num<0)
		{
			num=0;
		}
		input.value = num +"/" +maxNum;
        SetMoney();
	}

    void OnEnable()
    {
        // Subscribing only while enabled keeps a hidden panel from reacting to sell replies.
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
            case Opcodes.KIT_BAG_SEND:
                SellSucess();
                break;
        }
    }

    void SellSucess()
    {
        GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("SellManager_SellSucess_ShowTextTips"));
        // Selling the whole stack closes the panel. Otherwise the remaining count shrinks: selling
        // 2 of 5 leaves 2/3.
        if (num == maxNum)
        {
            PopViewManager.ClosePopPanel(this.gameObject);
            BagManager.instance.MoveReserve();
        }
        else
        {
            maxNum 	-= num;
            if (num > maxNum)
            { 
                num = maxNum;
            }
            NumText.text = num + "/" + maxNum;
            SetMoney();
			ownNum.text = maxNum.ToString();
        }
    }
}
