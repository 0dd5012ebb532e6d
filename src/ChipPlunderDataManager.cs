/*
 * Rebuilds the arena show list from a binary packet whose fields must be read in exact order,
 * since every read advances the same stream. Each entry carries an opponent's user data, a plunder
 * rate, up to two rewards built from table lookups, and a nested list of heroes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ChipPlunderDataManager
{
    public List<ArenaShowData> mArenaShowDataList = new List<ArenaShowData>();

    public ChipPlunderDataManager()
    {
    }

    public void InitArenaShowData(BinaryReader br)
    {
        //1.reset
        mArenaShowDataList.Clear();

        //2.read
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            ArenaShowData tArenaShowData = new ArenaShowData();
            // The entry is added before its fields are read, so a read failure partway through
            // leaves a partly filled entry in the list.
            mArenaShowDataList.Add(tArenaShowData);

            tArenaShowData.tUserId = br.ReadInt32();
            tArenaShowData.tNickName = Singleton<PacketManager>.Instance.GetString(br);
            tArenaShowData.tLv = br.ReadInt32();
            tArenaShowData.tBattleEffect = br.ReadInt32();
            tArenaShowData.tRoleType = br.ReadInt32();
            tArenaShowData.mChipPlunserRateEnum = (ChipPlunserRateEnum)br.ReadInt32();

            int tRewardGoodProId = br.ReadInt32();
            int tRewardGoodNum = br.ReadInt32();
            RewardGoodPro r = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_NORMA_ITEM, tRewardGoodProId, 1, true);
            if (r != null)
            {
                tArenaShowData.mRewardGoodList.Add(r);
            }
            // The silver reward uses attribute ATTR_SILVER with the packet count, while the item
            // reward above always uses a count of 1.
            RewardGoodPro r1 = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(TableType.TABLE_TYPE_ATTR, (int)AttrType.ATTR_SILVER, tRewardGoodNum, true);
            if (r1 != null)
            {
                tArenaShowData.mRewardGoodList.Add(r1);
            }

            // These three integers are read only to move the stream past them; dropping a read
            // would shift every later field.
            br.ReadInt32();
            br.ReadInt32();
            br.ReadInt32();

            //ArenaHero
            int lenHero = br.ReadInt32();
            for (int j = 0; j < lenHero; ++j)
            {
                ArenaHero t = new ArenaHero();
                tArenaShowData.mArenaHeroList.Add(t);

                t.mSeatId = br.ReadInt32();
                t.mHeroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroPro(br.ReadInt32());
                t.mHeroLv = br.ReadInt32();
                t.mStarLv = br.ReadInt32();

                // Each hero takes six 4-byte reads, so a hero count of 2 consumes 48 bytes after
                // the count itself.
                br.ReadInt32();
                br.ReadInt32();
            }
        }
    }
}
