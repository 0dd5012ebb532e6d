/*
 * Binds an equipment's first three socket entries, with the gem types tGemId1Type1 to
 * tGemId1Type3, to three Gem_Position widgets. It refreshes them when the server reports a gem
 * inlay or compose. The button closes the equipment panel, hides the hero show view and opens
 * GemCompose with nothing selected.
 */
using UnityEngine;

public class NewEquip_Gem : MonoBehaviour {

	public Gem_Position[] GemPosition;

	EquipData data;
	public GameObject btn;

	public EquipmentManager manager;

	void Start () {
		UIEventListener.Get(btn).onClick = Click;
	}

	void Click(GameObject go)
	{
		PopViewManager.ClosePopPanel(manager.gameObject);
		GemCompose gemCompose = PopViewManager.CreatePopPanel ("Lobby/GemCompose").GetComponent<GemCompose> ();
		gemCompose.InitSelect (null);
		HeroShowManger.instance.gameObject.SetActive(false);
	}

	public void Init(EquipData data)
	{
		this.data = data;
		// GemPosition and mEquipSlotDataList both need at least three entries.
		GemPosition [0].equipSlotData = data.mEquipSlotDataList [0];
		GemPosition [0].slotType = data.mEquipPro.tGemId1Type1;
		GemPosition [0].Init ();

		GemPosition [1].equipSlotData = data.mEquipSlotDataList [1];
		GemPosition [1].slotType = data.mEquipPro.tGemId1Type2;
		GemPosition [1].Init ();

		GemPosition [2].equipSlotData = data.mEquipSlotDataList [2];
		GemPosition [2].slotType = data.mEquipPro.tGemId1Type3;
		GemPosition [2].Init ();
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
		switch(opCode)
		{
		case Opcodes.EQUIP_ADD_GEM:
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("NewEquip_Gem_OnReceive_ShowTextTips"));
			// Re-runs Init with the data stored by the last Init, so Init must have run before
			// these replies arrive.
			Init(data);
			HeroShowManger.instance.InitHeroDetail();
			break;
		case Opcodes.KIT_BAG_GEM_COMPOSE:
			Init(data);
			break;
		}
	}
}
