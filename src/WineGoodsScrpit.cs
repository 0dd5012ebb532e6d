/*
 * Shows one reward from a box draw: its name with the amount, its icon, and a highlight sprite
 * chosen by item color. The frame and stars are shown only for heroes.
 */
using UnityEngine;
using BRANELOR.Rpc.Packets;

public class WineGoodsScrpit : MonoBehaviour {

	public UISprite light;
	public UILabel name;
	public UISprite img;
	public UIAtlas hero;
	public UISprite star;
	public UISprite frame;
	// Use this for initialization
	void Start () {
	
	}

	public void Init(RewardGoodPro goodPro)
	{
		// Name, then "X", then the count, e.g. "NameX10".
		name.text = goodPro.mCard.GetName() + "X" + goodPro.mRewardNum;

		// Heroes always get the same highlight sprite as purple items, plus a star sprite for
		// tStarLv.
		if(goodPro.mCard.GetTableType() == TableType.TABLE_TYPE_HERO) 
		{
			frame.alpha = 1;
			star.alpha = 1;
			
			this.light.gameObject.SetActive(true);
			this.light.spriteName = "zi";
			KitBagAtlasManager.Instance.SetSprite(img, goodPro.mCard.GetImg());
			star.spriteName = HeroData.GetStarImgName(goodPro.tStarLv);
			
		}
		else 
		{
			frame.alpha = 0;
			star.alpha = 0;
			KitBagAtlasManager.Instance.SetSprite(img, goodPro.mCard.GetImg());
			// Green, blue, purple and gold each pick a highlight sprite, and gray hides it. Any
			// other color leaves the highlight as it was last set.
			if(goodPro.mCard.GetCommonColor().tCommonColorTypeEnum == CommonColorTypeEnum.COMMON_COLOR_GREEN)
			{
				light.gameObject.SetActive(true);
				light.spriteName = "lv";
			}
			else if(goodPro.mCard.GetCommonColor().tCommonColorTypeEnum == CommonColorTypeEnum.COMMON_COLOR_BLUE)
			{
				light.gameObject.SetActive(true);
				light.spriteName = "lan";
			}
			else if(goodPro.mCard.GetCommonColor().tCommonColorTypeEnum == CommonColorTypeEnum.COMMON_COLOR_PURPLE)
			{
				light.gameObject.SetActive(true);
				light.spriteName = "zi";
			}
			else if(goodPro.mCard.GetCommonColor().tCommonColorTypeEnum == CommonColorTypeEnum.COMMON_COLOR_GOLD)
			{
				light.gameObject.SetActive(true);
				light.spriteName = "jin";
			}
            else if (goodPro.mCard.GetCommonColor().tCommonColorTypeEnum == CommonColorTypeEnum.OOMMON_COLOR_GRAY)
            {
                light.gameObject.SetActive(false);               
            }
		}
	}
	
}
