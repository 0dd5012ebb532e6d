/*
 * Stores a reward id and a received flag, read as two Int32 from the stream.
 */
using System.IO;

public class NewRewardDataManager
{
    public int tNewRewardId;
    public int tIsGetNewReward;

    public NewRewardDataManager()
    {

    }

    public void InitNewRewardMsg(BinaryReader br)
    {
        tNewRewardId = br.ReadInt32();
        tIsGetNewReward = br.ReadInt32();
    }
}
