/*
 * Reward icon that shows a card's image on its own sprite, then runs ItemBase setup.
 */
using UnityEngine;

public class GoodPrefab : ItemBase {
	private ICard icard;

	public void Init(ICard data)
	{
		this.icard = data;
		KitBagAtlasManager.Instance.SetSprite(this.GetComponent<UISprite>(),icard.GetImg());
		base.InitBase(data);
	}
}
