using UnityEngine;

/// <summary>
/// Confirm popup (Lobby/EnsureSpeedUpPop) to finish a building cooldown at once for gold
/// (FLOOR_BUILD_GOLD_SPEED).
/// </summary>
public class EnsureSpeedUpPop : MonoBehaviour
{
    public UILabel priceLabel;
    public GameObject ensureBtn;
    public GameObject cancelBtn;

    private int price;
    private int cdId;

    void Start()
    {
        UIEventListener.Get(ensureBtn).onClick = Ensure;
        UIEventListener.Get(cancelBtn).onClick = Close;
    }

    public void Init(int price, int cdId)
    {
        this.price = price;
        this.cdId = cdId;
        priceLabel.text = price.ToString();
    }

    /// <summary>
    /// With too little gold IsGoldEnough offers the recharge and nothing is sent.
    /// </summary>
    void Ensure(GameObject sender)
    {
        if (GlobalModule.Instance.IsGoldEnough(price))
        {
            Singleton<SendPacket>.Instance.FLOOR_BUILD_GOLD_SPEED(cdId);
        }
        Close(sender);
    }

    void Close(GameObject sender)
    {
        PopViewManager.CloseSecondPopPanel(gameObject);
    }
}
