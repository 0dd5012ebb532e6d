/*
 * Shows a card's details in a popup that grows and slides into place. Init fills the sprite, name
 * and description, clears the price, and plays the scale and position tweens forward from the
 * popup's current local position to endPos. Hide plays both tweens in reverse. Awake must run
 * before Init, because Init uses the tween components that Awake caches.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour {

	public UISprite sprite;
	public UILabel nameLabel;
	public UILabel descLabel;
	public UILabel priceLabel;

	private TweenScale tweenScale;
	private TweenPosition tweenPos;

	private UIPanel mPanel;
    void Awake()
    {
        tweenScale = gameObject.GetComponent<TweenScale>();
		tweenPos = gameObject.GetComponent<TweenPosition> ();
		mPanel = GetComponent<UIPanel> ();
    }
    public void Init(global::ICard card, Vector3 endPos )
    {
        KitBagAtlasManager.Instance.SetSprite(sprite, card.GetImg());
        nameLabel.text = card.GetName();

		priceLabel.text = string.Empty;
		tweenPos.from = transform.localPosition;
		tweenPos.to = endPos;
		if (card.GetTableType () == TableType.TABLE_TYPE_NORMA_ITEM) {
			// A card of this table type that is an ItemPro gets a second description line
			// from tGetPath.
			ItemPro item = card as ItemPro;
			descLabel.text = item != null ? card.GetDesc ()+"\n"+item.tGetPath : card.GetDesc ();
		} else {
			descLabel.text = card.GetDesc();
		}

		// After a forward play, both tweens rewind so PlayForward replays the full animation.
		// After Hide, the direction is Reverse, so the tweens turn around from their current
		// point.
		if (tweenScale.direction == AnimationOrTween.Direction.Forward) {
						tweenScale.ResetToBeginning ();
						tweenPos.ResetToBeginning ();
				}
		tweenScale.PlayForward ();
		tweenPos.PlayForward ();

    }

    public void Hide()
    {
        tweenScale.PlayReverse();
		tweenPos.PlayReverse ();
    }

	void Update()
	{
		if (tweenScale.enabled) {			
			// While the scale tween runs, the growing popup is kept inside the panel's bounds.
			mPanel.ConstrainTargetToBounds (transform,true);
		}
	}
}
