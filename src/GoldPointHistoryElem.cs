/*
 * Fills one purchase-history row with the gold spent on a tier, the amount that tier gives at the
 * player's level, and an icon chosen by the tier's attribute id.
 */
using UnityEngine;

public class GoldPointHistoryElem : MonoBehaviour 
{
    public UILabel
        usedGoldNumLabel;
    public UISprite getTypeSprite;
    public UILabel
        getNumLabel;

	// Use this for initialization
	void Start () 
	{
	}

    public void Init(GoldExchangeNumPro numPro, GoldExchangeData exchangeData)
    {
        usedGoldNumLabel.text = numPro.tCostGold.ToString();
        // The amount uses the player's level at the time Init runs.
        getNumLabel.text = numPro.goldExchangePro.GetNum(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV),
                                                         numPro.tBuyNum).ToString();
        if (numPro.goldExchangePro.tUserAttrId == 3)
        {
            getTypeSprite.spriteName = "biaozi001";
        }
        else
        {
            getTypeSprite.spriteName = "biaozi03";
        }
        getTypeSprite.MakePixelPerfect();
    }
}
