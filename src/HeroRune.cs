/*
 * Holds one rune seat's BagRune, background sprite and lock-level label.
 */
using UnityEngine;

public class HeroRune : MonoBehaviour {

	public BagRune mRune;
	public UISprite bgSprite;
	public UILabel openLvLabel;
	public bool isOpen;

	public void ShowRuneBg(string bgName)
	{
		bgSprite.spriteName = bgName;
	}
}
