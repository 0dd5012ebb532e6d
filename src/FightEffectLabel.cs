/*
 * Shows the troop's summed battle effect in a label. The value is set once in Start and recomputed
 * whenever the packet manager reports one of the seven listed troop, equipment, magic, hero or
 * star-soul opcodes. The handler is subscribed only while the object is enabled.
 */
using UnityEngine;

public class FightEffectLabel : MonoBehaviour {
	public UILabel text;
	void Start () {
		text.text = Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(true).ToString();
	}

	void OnEnable()
	{
		PacketManager.OnReceiveEvent += OnReceive;
	}
	
	void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}
	
	void OnReceive(Opcodes protocolID)
	{
		// Any other opcode falls through the switch and leaves the label as it is.
		switch(protocolID)
		{
		case Opcodes.TROOP_SEAT_CHANGE:
		case Opcodes.TROOP_HERO_CHANGE:
		case Opcodes.TROOP_CHANGE_EQUIP:
		case Opcodes.KIT_BAG_MAGIC_WEAR:
		case Opcodes.KIT_BAG_MAGIC_UNWEAR:
		case Opcodes.HERO_ADD:
		case Opcodes.STAR_SOUL_COMPOSE:
			Debuger.Log(Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(true).ToString ());
			text.text = Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(true).ToString ();
			break;
		}
	}
}
