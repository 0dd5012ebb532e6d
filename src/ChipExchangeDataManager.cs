/*
 * Rebuilds the chip exchange list from a binary packet: a count, then one integer pro id per
 * entry, each resolved against the downloaded secret shop table, whose object is stored in the
 * entry.
 */
using System.Collections.Generic;
using System.IO;

public class ChipExchangeDataManager
{
    public List<ChipExchangeData> mChipExchangeDataList = new List<ChipExchangeData>();

    public ChipExchangeDataManager()
    {
    }

    public void InitChipExchangeData(BinaryReader br)
    {
        //1.reset
        mChipExchangeDataList.Clear();

        //2.read
        int len = br.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            ChipExchangeData tChipExchangeData = new ChipExchangeData();
            int proId = br.ReadInt32();

            // Unknown ids are logged and dropped, so with 3 ids of which one is missing the list
            // ends with 2 entries, in packet order.
            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mSecretShopProList.ContainsKey(proId))
            {
                UnityEngine.Debug.LogError("InitChipExchangeData SecretShopPro not found, proId = " + proId);
            }
            else
            {
                tChipExchangeData.mSecretShopPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mSecretShopProList[proId];
                mChipExchangeDataList.Add(tChipExchangeData);
            }
        }
    }
}
