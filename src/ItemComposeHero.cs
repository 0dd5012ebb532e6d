/*
 * Popup that lists one HeroComposePosition row for each entry of the chip's mChipCostList, which
 * is keyed by hero color, and makes itself each row's manager. When a KIT_BAG_CHIP_USE reply
 * arrives, it opens GetHeroPop with the hero the clicked row stored, closes itself and has the bag
 * panel rebuild.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemComposeHero : MonoBehaviour
{
    public GameObject prefab;
    public UISprite background;
    public UIGrid grid;
	public HeroPro getHero;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(background.gameObject).onClick = Close;
    }

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
	internal void Init(ItemData itemData)
    {
        Dictionary<HeroColorTypeEnum, HeroChipPro> HeroChipDictionary = itemData.mItemPro.mHeroNamePro.mChipCostList;
        // Rows are added as children of the grid but not repositioned here.
        foreach (var item in HeroChipDictionary)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
            HeroComposePosition heroComposePosition = go.GetComponent<HeroComposePosition>();
            heroComposePosition.Init(item.Value, itemData);
            heroComposePosition.manager = this;
        }
    }
	void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	
	void OnReceive(Opcodes opCode)
	{
		switch (opCode) {
		case Opcodes.KIT_BAG_CHIP_USE:
			GameObject pop = PopViewManager.CreatePopPanel("Lobby/GetHeroPop");
			GetHeroManager ghm = pop.GetComponent<GetHeroManager>();
			ghm.Init(getHero);
			PopViewManager.ClosePopPanel(this.gameObject);
			// Needs the bag panel to still be open, because BagManager.instance is cleared when
			// that panel closes or is destroyed.
			BagManager.instance.RefeshBag();
			break;
		}
	}
}
