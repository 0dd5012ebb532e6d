using UnityEngine;

/// <summary>
/// Lobby/ShowPanel: shows a hero the player gets, with its portrait, name and stars. The mode
/// says who opened it: 1 the lucky box result (a child of ChostScript, which goes on showing the
/// next reward when this closes), 2 the first pay reward, BuyOrSell.ScoreBuy the score box
/// exchange; the last two are popups and close as such.
/// </summary>
public class TipsShowScript : MonoBehaviour
{
    public UITexture heroTexture;
    public UILabel nameLabel;
    public UISprite starSprite;
    public GameObject closeBtn;

    private int mShowType;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
    }

    public void Init(ScoreBoxExchangePro scoreBoxPro, int showType)
    {
        Show(scoreBoxPro.mHeroPro, scoreBoxPro.tStarLv, showType);
    }

    public void Init(RewardGoodPro rewardGoodPro, int showType)
    {
        Show(rewardGoodPro.mCard as HeroPro, rewardGoodPro.tStarLv, showType);
    }

    /// <summary>
    /// The star sprite is "xing" and the star level in two digits, e.g. "xing03".
    /// </summary>
    private void Show(HeroPro heroPro, int starLv, int showType)
    {
        mShowType = showType;
        heroTexture.mainTexture = Resources.Load(ResourcesFloder.HeroTexFloder + heroPro.tImgName, typeof(Texture)) as Texture;
        nameLabel.text = heroPro.tName;
        starSprite.spriteName = "xing" + starLv.ToString("00");
    }

    void Close(GameObject sender)
    {
        if (mShowType == 1)
        {
            gameObject.SetActive(false);
            NGUITools.FindInParents<ChostScript>(gameObject).ShowGoods();
        }
        else
        {
            PopViewManager.ClosePopPanel(gameObject);
        }
    }
}
