/*
 * Lets the player type a code and send it as an exchange-card request, then reacts to the server's
 * reply. OnReceive is subscribed to PacketManager only while the object is enabled, so replies
 * that arrive while it is disabled are not handled here. Cancel and background clicks run the same
 * steps: clear the input, drop focus and hide the exchange panel.
 */
using UnityEngine;

public class ExchangeScript : MonoBehaviour
{
    public UIInput inputLab;
    public GameObject confirmBtn;
    public GameObject cancelBtn;
    public GameObject grayBagd;
    public GameObject ExchangePanel;

	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(confirmBtn).onClick = GetConfirm;
        UIEventListener.Get(cancelBtn).onClick = GetCancel;
        UIEventListener.Get(grayBagd).onClick = GetClose;
	}

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opcode)
    {
        switch (opcode)
        {
            case Opcodes.SET_EXCHANGE_CARD_USE_CMD:
                // The card description is shown only when the reply carries card data, with each
                // '|' turned into a line break; the input is cleared either way.
                if (UserDataManager.Instance.mSetDataManager.mGetExchangeCardUseMsg.mExchangeCardPro != null)
                {
                    GlobalModule.Instance.ShowTextTips(UserDataManager.Instance.mSetDataManager.mGetExchangeCardUseMsg.mExchangeCardPro.tDescForUser.Replace('|', '\n'));
                }
                inputLab.value = string.Empty;
                inputLab.isSelected = false;
                break;
        }
    }
    void Init()
    {
        
    }

    void GetConfirm(GameObject sender)
    {

        // NGUI symbol markup is stripped from the typed text before it is sent.
        string tempStr = NGUIText.StripSymbols(inputLab.value);
        SendPacket.Instance.SET_EXCHANGE_CARD_USE_CMD(tempStr);
    }

    void GetCancel(GameObject sender)
    {
        inputLab.value = string.Empty;
        inputLab.isSelected = false;
        ExchangePanel.SetActive(false);
    }

    void GetClose(GameObject sender)
    {
        inputLab.value = string.Empty;
        inputLab.isSelected = false;
        ExchangePanel.SetActive(false);
    }
}
