/*
 * Shows one rune slot's name, level and icon. A click asks the shared RuneIntroduce panel to show
 * details for this slot.
 */
using UnityEngine;

public class BagRune : MonoBehaviour {

	public RunesData mRune;
	public int heroOrBag;
	public UISprite runeSprite;
	public UILabel runeLabel;

	public RuneIntroduce runesIntroduce;
	public GameObject btn;

	public GameObject equiped;

	public void InitRune(RunesData mRune,RuneIntroduce runesIntroduce,UIScrollView scrollView,int heroOrBag)
	{
		this.mRune = mRune;
		this.runesIntroduce = runesIntroduce;
		this.heroOrBag = heroOrBag;
		// The label reads the rune name, then " LV" and the level, for example "Name LV3".
		runeLabel.text = mRune.mRunesPro.tRunesName + " LV" + mRune.tLv;
		KitBagAtlasManager.Instance.SetSprite(runeSprite,mRune.mRunesPro.tRunesImg);
	}

	public void RemoveRunes()
	{
		// Once cleared here, OnClick ignores clicks on this slot.
		mRune = null;
		runeSprite.spriteName = string.Empty;
		runeLabel.text = string.Empty;
	}

	public void OnClick()
	{
		if (mRune != null)
		{
			runesIntroduce.ShowIntroduce(this);
		}
	}
}
