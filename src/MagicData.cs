/*
 * Describes one owned magic item by table id, instance id, level, experience and a wear flag. Its
 * equip-table entry is looked up on every access rather than stored. The stat bonus is built by
 * summing one scaled bonus for each effect listed in that entry.
 */
using System.Collections.Generic;

public class MagicData {

    public int tMagicProId;

    public int tMagicId;

    public int tLv;

    public int tExp;

    public int tIsWear;

    public MagicData()
	{

	}

    public MagicEquipPro mMagicEquipPro
    {
        get
        {
            if (UserDataManager.Instance.downLoadDataManager.mMagicEquipProList.ContainsKey(tMagicProId))
            {
                return UserDataManager.Instance.downLoadDataManager.mMagicEquipProList[tMagicProId];
            }
            // A zero table id means an empty slot, so a missing entry is logged only for nonzero
            // ids.
            if (tMagicProId != 0)
            {
                Debuger.LogError(" get magicEquipPro error magicequipid : " + tMagicProId + " in magicData tid : " + tMagicId);
            }
            return null;
        }
    }

    public AdditionData GetAdditionData()
    {
		AdditionData tAdditionData = new AdditionData();

        // Empty slots and unknown ids give an empty bonus instead of null.
        if (tMagicProId <= 0)
        {
            return tAdditionData;
        }

        if (!UserDataManager.Instance.downLoadDataManager.mMagicEquipProList.ContainsKey(tMagicProId))
        {
            UnityEngine.Debug.LogError("MagicData MagicEquipPro not found, proId = " + tMagicProId);
            return tAdditionData;
        }

        MagicEquipPro mMagicEquipPro = UserDataManager.Instance.downLoadDataManager.mMagicEquipProList[tMagicProId];
        foreach (GemEffectPro mGemEffectPro in mMagicEquipPro.mEffectProList)
        {
            if (mGemEffectPro == null)
            {
                UnityEngine.Debug.LogError("MagicData GetAdditionData gemEffectPro not found, magicEquipProId = " + tMagicProId);
                continue;
            }

            AdditionData mAdditionData = new AdditionData(mGemEffectPro);
            // Each effect is scaled by this item's level and the effect's own growth rate before
            // it is added.
            mAdditionData.SetEquipCal(this.tLv, mGemEffectPro.tGrowUpRate);
            tAdditionData += mAdditionData;
        }
         
        return tAdditionData;
    }

    /// <summary>
    /// Searches only the player's own troop seats, comparing instance ids. Returns the hero of the
    /// first seat holding this item, or null when no seat holds it.
    /// </summary>
    public HeroData GetHeroData()
    {
        foreach (KeyValuePair<int, TroopSeatData> mData in UserDataManager.Instance.troopDataManager.mTroopSeatDataList)
        {
            foreach (KeyValuePair<MagicType, MagicData> mMagicData in mData.Value.mTroopMagicData)
            {
                if (mMagicData.Value.tMagicId == this.tMagicId)
                {
                    return mData.Value.mHeroData;
                }
            }
        }

        return null; 
    } 
}
