/*
 * Shows one exchangeable rune and sends its purchase request: Start wires the buy button, InitItem
 * fills the widgets from a RunesPro, and a click sends that stored rune.
 */
using UnityEngine;

public class RuneShopItem : MonoBehaviour
{

    public UISprite runeSprite;

    public UILabel runeDescriptLabel;

    public GameObject buyBtn;

    public UILabel needChipLabel;

    public UILabel isCanBuyLabel;
    public UILabel nameLabel;

    //该item为哪个符文的
    public RunesPro runes;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(buyBtn).onClick = OnBuyBtn;
    }

    /// <summary>
    /// 设置item的基本信息
    /// </summary>
    /// <param name="runes"></param>
    public void InitItem(RunesPro runes)
    {
        this.runes = runes;
        KitBagAtlasManager.Instance.SetSprite(runeSprite,runes.tRunesImg);
        runeDescriptLabel.text = runes.GetDescStr(1);
        needChipLabel.text = runes.tDanSoulExchangeNeedNum.ToString();
        isCanBuyLabel.text = string.Format(LabelDescManager.GetStr("RuneShopItem_InitItem_OpenLv"), runes.tOpenLv.ToString());
        // The unlock-level label shows only while the league level is below tOpenLv, e.g. level 4
        // with tOpenLv 5 shows it and level 5 hides it.
        isCanBuyLabel.gameObject.SetActive(Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeague.tLv < runes.tOpenLv);
        nameLabel.text = runes.tRunesName;
    }
    /// <summary>
    /// 点击兑换后的处理
    /// </summary>
    /// <param name="buyBtn"></param>
    public void OnBuyBtn(GameObject buyBtn)
    {
        // Relies on InitItem having stored runes before the first click.
        Singleton<SendPacket>.Instance.RUNES_LEAGUE_BUY(runes);
    }
}
