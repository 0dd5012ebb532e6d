/*
 * Fills one reward cell from a RewardGoodPro: a count label such as "X5", the item image, and, for
 * hero cards only, a frame sprite and a star sprite.
 */
using UnityEngine;

public class GoodsScript : MonoBehaviour {
	public UISprite goodsSprite;
	public UILabel numLab;//数量
	public UIAtlas common;
	public UIAtlas heroAtlas;
	public UISprite BianKuang;
	public UISprite xingxing;
	internal void Init (RewardGoodPro item)
	{
        numLab.text = "X"+item.mRewardNum;//创建预制体该预制体中包含的奖励信息
        // The star is cleared first, so a non-hero cell shows no stars.
        if( xingxing != null)
        xingxing.spriteName = string.Empty;
		KitBagAtlasManager.Instance.SetSprite(goodsSprite,item.mCard.GetImg());
        if (item.mCard.GetTableType() == TableType.TABLE_TYPE_HERO)
        {
            BianKuang.gameObject.SetActive(true);
            BianKuang.spriteName = ((HeroPro)item.mCard).tColorTypeImg;
            if (xingxing != null)
            {
                // Star sprite name is "xing0" followed by the star level, for example level 3
                // gives "xing03".
                xingxing.spriteName = "xing0" + item.tStarLv;
            }
        }
    }
}
